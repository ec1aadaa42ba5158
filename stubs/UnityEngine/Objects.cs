// A plain stand-in for the Unity engine: objects, their components, and the placeholders that
// stand for art and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		public string name;

		internal virtual bool destroyed => false;

		/// <summary>False for null and for what was destroyed.</summary>
		public static implicit operator bool(Object o) => o != null && !o.destroyed;

		/// <summary>Clones the original's GameObject with its components and their field values, active, into
		/// the scene, and returns the clone's component of the original's type.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			GameObject copy = new GameObject(source.name + "(Clone)") { tag = source.tag };
			copy.components.Clear();
			foreach (Component component in source.components)
			{
				Component clone = (Component)component.MemberwiseClone();
				clone.gameObject = copy;
				if (clone is MonoBehaviour behaviour)
					behaviour.started = false;
				copy.components.Add(clone);
			}
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return original is GameObject ? copy : copy.GetComponent(original.GetType());
		}

		/// <summary>Removes the GameObject at the end of the frame, or once seconds of game time have passed.</summary>
		public static void Destroy(Object obj, float seconds = 0) => Engine.doomed.Add(((GameObject)obj, Time.time + seconds));
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool removed;
		private bool activeSelf = true;
		public string tag = "Untagged";

		/// <summary>A new object in the current scene; the start program takes prefabs out of it.</summary>
		public GameObject(string name)
		{
			this.name = name;
			components.Add(new Transform { gameObject = this });
			Engine.objects.Add(this);
		}

		internal override bool destroyed => removed;

		public Transform transform => (Transform)components[0];
		public AudioSource audio => (AudioSource)GetComponent(typeof(AudioSource));
		public GUIText guiText => (GUIText)GetComponent(typeof(GUIText));

		/// <summary>Set: this object alone. Get: false once it, or a parent, is inactive or destroyed.</summary>
		public bool active
		{
			get => activeSelf && !removed && (transform.parent == null || transform.parent.gameObject.active);
			set => activeSelf = value;
		}

		public void SetActiveRecursively(bool state)
		{
			activeSelf = state;
			foreach (GameObject child in Engine.objects.Where(o => o.transform.parent == transform).ToList())
				child.SetActiveRecursively(state);
		}

		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.active && o.name == name);

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public T AddComponent<T>() where T : Component, new()
		{
			T component = new T { gameObject = this };
			components.Add(component);
			return component;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		internal override bool destroyed => gameObject.removed;

		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => (Rigidbody)GetComponent(typeof(Rigidbody));
		public AudioSource audio => gameObject.audio;
		public GUIText guiText => gameObject.guiText;
		public string tag => gameObject.tag;

		public Component GetComponent(Type type) => gameObject.GetComponent(type);
	}

	public class MonoBehaviour : Component
	{
		internal bool started;

		/// <summary>Calls the method of that name, if the script has one. Like Unity, an exception is
		/// reported and play goes on.</summary>
		internal void Send(string message, object argument = null)
		{
			MethodInfo method = GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
			try
			{
				method?.Invoke(this, argument == null ? null : new[] { argument });
			}
			catch (TargetInvocationException e)
			{
				Console.Error.WriteLine(GetType().Name + "." + message + ": " + e.InnerException.Message);
			}
		}
	}

	public class Transform : Component
	{
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * Vector3.forward;

		/// <summary>Moves in the object's own axes.</summary>
		public void Translate(float x, float y, float z) => position += rotation * new Vector3(x, y, z);

		public void RotateAround(Vector3 point, Vector3 axis, float angle)
		{
			Quaternion turn = Quaternion.AngleAxis(angle, axis);
			position = point + turn * (position - point);
			rotation = turn * rotation;
		}
	}

	/// <summary>Moves its object by velocity every frame and spins it by what AddTorque gave; no gravity.</summary>
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		internal Vector3 angularVelocity;

		public void AddTorque(Vector3 torque) => angularVelocity += torque;
	}

	/// <summary>A sphere of radius, scaled with its object.</summary>
	public class Collider : Component
	{
		public float radius = 0.5f;
		public bool isTrigger;
	}

	public class Collision
	{
		public Collider collider;
	}

	public class Camera : Component
	{
		public static Camera main => Engine.Live<Camera>().FirstOrDefault();
	}

	public class AudioSource : Component
	{
		public AudioClip clip;
		public float volume = 1;
		public bool isPlaying;

		public void Play() => isPlaying = true;
	}

	public class GUIText : Component
	{
		public string text;
	}

	public class GUITexture : Component
	{
		public Texture texture;
		public Rect pixelInset;
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	/// <summary>Art and sound are named blank placeholders.</summary>
	public class Texture : Object { }

	public class Texture2D : Texture { }

	public class AudioClip : Object { }

	public class GUISkin : Object { }
}
