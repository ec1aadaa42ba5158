using UnityEngine;

[System.Serializable]
public class Bullet : MonoBehaviour
{
	/// <summary>
	/// The life time.
	/// </summary>
	public float lifeTime = 3;
	
	/// <summary>
	/// The enemy cost.
	/// </summary>
	public int enemyCost = 100;
	
	/// <summary>
	/// The parent behaviour.
	/// </summary>
	private PlayerBehaviour parentBehaviour;
	
	//  Use this for initialization
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void  Start()
	{
		// Turns lifeTime from a duration into an expiry time: 3 seconds fired at time 10 expires
		// at 13.
		lifeTime += UnityEngine.Time.time;
		parentBehaviour = (PlayerBehaviour) (UnityEngine.GameObject.Find("Player").GetComponent(typeof(PlayerBehaviour)));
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
		// Each hit pays enemyCost into both the sub-level score and the run total, even when the
		// enemy survives the hit.
		if (collision.collider.tag == "Enemy")
		{
			parentBehaviour.score += enemyCost;
			parentBehaviour.totalScore += enemyCost;
			UnityEngine.Object.Destroy(gameObject);
		}
	}
}
