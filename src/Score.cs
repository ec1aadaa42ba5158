/*
 * Loads the stored best score once on Start and draws it in a centered box whose button
 * deactivates this object.
 */
using System;
using UnityEngine;

[Serializable]
public class Score : MonoBehaviour
{
	public GUISkin PointSkin;
	
	private int score;
	
	public virtual void Start() 
	{
		score = PlayerPrefs.GetInt("TALDANIA_PlayerScore");
	}
	
	public virtual void Update() 
	{
		if (Input.GetKey("d")) 
		{
			// Removes only the stored key; the shown score keeps its loaded value.
			PlayerPrefs.DeleteKey("TALDANIA_PlayerScore");
		}
	}
	
	public virtual void OnGUI()
	{
		GUI.Box(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 50, 200, 100), "МАКСИМАЛЬНЫЙ СЧЕТ:");
		GUI.skin = PointSkin;
		GUI.Label(new Rect(Screen.width / 2 - 100, Screen.height / 2 - 50, 200, 100), score.ToString());
		if (GUI.Button(new Rect(Screen.width / 2 - 100, Screen.height / 2 + 25, 200, 25), "ЗАКРЫТЬ")) 
		{
			gameObject.SetActiveRecursively(false);
		}
	}
}
