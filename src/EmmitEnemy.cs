using UnityEngine;

[System.Serializable]
public class EmmitEnemy : MonoBehaviour
{
	/// <summary>
	/// The enemy.
	/// </summary>
	public UnityEngine.Rigidbody[] enemy;
	
	/// <summary>
	/// The enemy speed.
	/// </summary>
	public float enemySpeed = 10;
	
	/// <summary>
	/// The fire rate.
	/// </summary>
	public float fireRate = 2.5f;
	
	/// <summary>
	/// The EN gen range.
	/// </summary>
	public float EnGenRange = 10;
	
	/// <summary>
	/// The inc complexity time.
	/// </summary>
	public int IncComplexityTime = 30;
	
	/// <summary>
	/// The complexity increment.
	/// </summary>
	public float complexityIncrement = 2;
	
	/// <summary>
	/// The next fire.
	/// </summary>
	private float nextFire;
	
	/// <summary>
	/// The index of the curently enemy.
	/// </summary>
	private int currEnemyIndex;
	
	/// <summary>
	/// The start RND value.
	/// </summary>
	private int startRNDValue;
	
	//  Use this for initialization

	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void  Start()
	{
		// Both become absolute. The next step is due at start time plus 30, and the random lower
		// bound is about -30, so early picks mostly clamp to enemy[0].
		IncComplexityTime = ((int) (UnityEngine.Time.time + IncComplexityTime));
		startRNDValue = -IncComplexityTime;
	}
	
	/// <summary>
	/// Fires the enemy.
	/// </summary>
	public virtual void  FireEnemy()
	{
		UnityEngine.Rigidbody currentEnemy;
		UnityEngine.Vector3 position = this.transform.localPosition;
		position.x = (UnityEngine.Random.insideUnitCircle * EnGenRange).x;
		position.y = (UnityEngine.Random.insideUnitCircle * EnGenRange / 2).y;
		this.transform.localPosition = position;
		// This is a float range. With 3 prefabs and increment 2 it spans -30 to 5, and anything
		// below 1 yields index 0. enemy must not be empty.
		currEnemyIndex = ((int) UnityEngine.Random.Range(startRNDValue, enemy.Length + complexityIncrement));
		
		if (currEnemyIndex < 0)
			currEnemyIndex = 0;
		
		if (currEnemyIndex > (enemy.Length - 1))
			currEnemyIndex = (enemy.Length - 1);
		
		currentEnemy = ((UnityEngine.Rigidbody) UnityEngine.Object.Instantiate(enemy[currEnemyIndex], this.transform.position, this.transform.rotation));
		currentEnemy.velocity = this.transform.forward * - enemySpeed;
		currentEnemy.rigidbody.AddTorque(UnityEngine.Vector3.up * enemySpeed * UnityEngine.Random.Range(- 100f, 100f));
		// Adds up to enemySpeed*complexityIncrement/100 to the size, 0.2 at the defaults. Life
		// gains that times the increment, truncated, so 0.4 adds nothing yet.
		float sizeIncrease = UnityEngine.Random.Range(0, enemySpeed / (100 / complexityIncrement));
		currentEnemy.transform.localScale = currentEnemy.transform.localScale + new UnityEngine.Vector3(sizeIncrease, sizeIncrease, sizeIncrease);
		if (currentEnemy.GetComponent(typeof(Enemy)))
			((Enemy) currentEnemy.GetComponent(typeof(Enemy))).life = ((int) (((Enemy) currentEnemy.GetComponent(typeof(Enemy))).life + (sizeIncrease * complexityIncrement)));
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update()
	{
		if (UnityEngine.Time.time > IncComplexityTime)
		{
			// Each step with increment 2 halves the fire interval (2.5, 1.25, ...) and makes
			// enemies 1.4 times faster.
			fireRate /= complexityIncrement;
			enemySpeed *= complexityIncrement * 0.7f;
			
			if (startRNDValue <= 0 - complexityIncrement)
				startRNDValue += ((int) complexityIncrement);
			else
				startRNDValue = 0;
			
			// The previous absolute time is added, so with the default the steps fall near 30, 60
			// and 120 s.
			IncComplexityTime = ((int) (UnityEngine.Time.time + IncComplexityTime));
		}
		
		if (UnityEngine.Time.time > nextFire)
		{
			nextFire = UnityEngine.Time.time + fireRate;
			FireEnemy();
		}
	}
}
