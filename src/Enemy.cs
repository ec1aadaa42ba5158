/*
 * Moves an enemy in a random zigzag inside a box, counts down its life on hits and spawns a timed
 * explosion when it dies. Update re-rolls the direction whenever a bound is reached.
 * OnCollisionEnter takes one life per hit from a "Player" or "bullet" tagged collider, and
 * destroys the enemy at once on player contact. life starts from the Inspector value; FireEnemy in
 * EmmitEnemy may raise it for larger spawned enemies.
 */
using UnityEngine;

[System.Serializable]
public class Enemy : MonoBehaviour
{
	/// <summary>
	/// The current detonator.
	/// </summary>
	public UnityEngine.GameObject currentDetonator;

	/// <summary>
	/// The explosion life.
	/// </summary>
	public float explosionLife = 10;
	
	/// <summary>
	/// The detail level.
	/// </summary>
	public float detailLevel = 1;
	
	/// <summary>
	/// The life.
	/// </summary>
	public int life = 1;
	
	/// <summary>
	/// The movement limits.
	/// </summary>
	public UnityEngine.Vector3 movementLimits;
	
	/// <summary>
	/// The movement speed.
	/// </summary>
	public float movementSpeed;
	
	/// <summary>
	/// The init direction.
	/// </summary>
	private int initDirection;
	
	//  Use this for initialization
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void  Start()
	{
		// Integer Random.Range excludes its upper bound, so this yields 1, 2 or 3. Values 1 and 3
		// both pick the decreasing direction, so that direction is chosen two times in three.
		initDirection = UnityEngine.Random.Range(1, 4);
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update()
	{
		// Movement needs a positive speed and non-zero limits. The timeScale check stops it while
		// the game is paused, because Update still runs at timeScale 0.
		if (movementSpeed > 0)
			if (movementLimits != UnityEngine.Vector3.zero)
				if (UnityEngine.Time.timeScale != 0)
				{
					// Any position in front of movementLimits.z is snapped back onto that plane.
					if (!(this.transform.position.z >= movementLimits.z))
					{
						UnityEngine.Vector3 position = this.transform.position;
						position.z = movementLimits.z;
						this.transform.position = position;
					}
					
					// Each step is movementSpeed units per frame. Reaching a bound only re-rolls
					// the direction, so the enemy stays on the bound until a roll points it back
					// inward.
					if (initDirection == 1 || initDirection == 3)
						if (!(this.transform.position.x <= - movementLimits.x))
						{
							UnityEngine.Vector3 position = this.transform.position;
							position.x -= movementSpeed;
							this.transform.position = position;
						}
						else
							initDirection = UnityEngine.Random.Range(1, 4);
						
					if (initDirection == 2 || initDirection == 4)
						if (!(this.transform.position.x >= movementLimits.x))
						{
							UnityEngine.Vector3 position = this.transform.position;
							position.x += movementSpeed;
							this.transform.position = position;
						}
						else
							initDirection = UnityEngine.Random.Range(1, 4);
					
					// The y checks read initDirection after the x checks, so an x re-roll in this
					// frame already steers the y step.
					if (initDirection == 1 || initDirection == 3)
						if (!(this.transform.position.y <= - movementLimits.y))
						{
							UnityEngine.Vector3 position = this.transform.position;
							position.y -= movementSpeed;
							this.transform.position = position;
						}
						else
							initDirection = UnityEngine.Random.Range(1, 4);
						
					if (initDirection == 2 || initDirection == 4)
						if (!(this.transform.position.y >= movementLimits.y))
						{
							UnityEngine.Vector3 position = this.transform.position;
							position.y += movementSpeed;
							this.transform.position = position;
						}
						else
							initDirection = UnityEngine.Random.Range(1, 4);
				}
	}
	
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="collision">Collision.</param>
	public virtual void  OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Only player and bullet contacts cost life. With life 3, a bullet leaves 2 and the enemy
		// survives.
		if (collision.collider.tag == "Player" || collision.collider.tag == "bullet")
			life--;
		
		// Player contact destroys the enemy whatever life remains.
		if (life < 1 || collision.collider.tag == "Player")
		{
			SpawnExplosion(collision.collider.tag == "Player");
			UnityEngine.Object.Destroy(gameObject);
		}
	}
	
	/// <summary>
	/// Spawns the explosion.
	/// </summary>
	public virtual void  SpawnExplosion(bool PlayerHit)
	{
		UnityEngine.GameObject explosion = ((UnityEngine.GameObject) UnityEngine.Object.Instantiate(currentDetonator, this.transform.position, UnityEngine.Quaternion.identity));
		
		// On a player hit the detonator prefab must carry a Point component. Otherwise
		// GetComponent gives null and setting Enabled throws.
		if (PlayerHit)
			((Point) explosion.GetComponent(typeof(Point))).Enabled = false;
		
		UnityEngine.Object.Destroy(explosion, explosionLife);
	}
}
