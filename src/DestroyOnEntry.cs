using UnityEngine;

[System.Serializable]
public class DestroyOnEntry : MonoBehaviour
{
	/// <summary>
	/// Raises the trigger enter event.
	/// </summary>
	/// <param name="collision">Collision.</param>
	public virtual void  OnTriggerEnter(UnityEngine.Collider collision)
	{
		// Removes anything entering the trigger, regardless of tag.
		UnityEngine.Object.Destroy(collision.gameObject);
	}
}
