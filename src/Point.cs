using UnityEngine;

[System.Serializable]
public class Point : MonoBehaviour
{
	/// <summary>
	/// Whether the points show. Enemy turns it off when the ship crashed into the enemy.
	/// </summary>
	public bool Enabled = true;
	
	/// <summary>
	/// The points of a kill.
	/// </summary>
	public int points = 100;
	
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	public virtual void  OnGUI()
	{
		// Shown under the score panel at the top right until Enemy's Destroy of the explosion ends it.
		if (Enabled)
			UnityEngine.GUI.Label(new UnityEngine.Rect(UnityEngine.Screen.width - 128, 64, 128, 32), "+" + points);
	}
}
