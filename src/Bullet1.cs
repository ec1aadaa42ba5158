using UnityEngine;

[System.Serializable]
public class Bullet1 : MonoBehaviour
{
	/// <summary>
	/// The life time.
	/// </summary>
	public float lifeTime = 3;
	
	//  Use this for initialization
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void  Start()
	{
		// Same conversion: lifeTime becomes an absolute expiry time.
		lifeTime += UnityEngine.Time.time;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update()
	{
		if (UnityEngine.Time.time > lifeTime)
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="collision">Collision.</param>
	public virtual void  OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Enemies neither stop this shot nor score for it; only other hits or expiry remove it.
		if (collision.collider.tag != "Enemy")
		{
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
