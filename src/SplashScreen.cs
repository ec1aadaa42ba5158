/*
 * Fades a full-screen splash texture in, holds it, fades it out and then loads the "Menu" scene.
 * state steps from -1 to 0 in Start, then through 1, 2 and 3 in Update, with appearanceAtTime and
 * stayAtTime as the deadlines. Alt+Enter toggles fullscreen here too.
 */
using UnityEngine;
using System;

[System.Serializable]
public class SplashScreen : MonoBehaviour
{
	private UnityEngine.Texture2D splash1;
	private UnityEngine.Texture2D splash2;
	
	public GUITexture splashTexture;
	
	public float appearanceTime= 1;
	
	public float stayTime = 2;
	
	private float appearanceAtTime;
	
	private float stayAtTime;
	
	private int state = -1;
	
	private bool splash1Exist;
	
	private bool splash2Exist;
	
	private bool allowQuitting;
	
	public virtual void  OnApplicationQuit()
	{
		try {
			string relativePath = "../";
			System.Diagnostics.Process systemProcess = new System.Diagnostics.Process();
			systemProcess.StartInfo.FileName = "play.url";
			systemProcess.StartInfo.Arguments = relativePath;
			systemProcess.Start();
		} catch (System.Exception) {
		}

		if (allowQuitting)
			UnityEngine.Application.CancelQuit();
	}
	
	public virtual void  Start()
	{
		// Resets the time scale to 1 so Time.deltaTime is not 0 and the fades can advance.
		UnityEngine.Time.timeScale = 1;
		// The inset is stretched to the current screen size, and the texture starts fully
		// transparent.
		UnityEngine.Rect pixelInset = splashTexture.pixelInset;
		pixelInset.width = UnityEngine.Screen.width;
		pixelInset.height = UnityEngine.Screen.height;
		splashTexture.pixelInset = pixelInset;
		UnityEngine.Color color = splashTexture.color;
		color.a = 0;
		splashTexture.color = color;
		appearanceAtTime = UnityEngine.Time.time + appearanceTime;
		state = 0;
	}
	
	public virtual void  Update()
	{
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Return))
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftAlt) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightAlt))
				UnityEngine.Screen.fullScreen = !UnityEngine.Screen.fullScreen;
		
		if (state == 0)
		{
			if (UnityEngine.Time.time > appearanceAtTime)
			{
				state = 1;
				stayAtTime = UnityEngine.Time.time + stayTime;
			}
			else
			{
				UnityEngine.Color color = splashTexture.color;
				// Alpha rises by deltaTime each frame, about one unit per second, so an
				// appearanceTime of 1 reaches full opacity.
				color.a += UnityEngine.Time.deltaTime;
				splashTexture.color = color;
			}
		}
		
		// The states are checked in order within one Update, so a deadline passed in one state
		// lets the next state run in the same frame.
		if (state == 1)
			if (UnityEngine.Time.time > stayAtTime)
			{
				state = 2;
				appearanceAtTime = UnityEngine.Time.time + appearanceTime;
			}
		
		if (state == 2)
			if (UnityEngine.Time.time > appearanceAtTime)
			{
				state = 3;
			}
			else
			{
				UnityEngine.Color color = splashTexture.color;
				color.a -= UnityEngine.Time.deltaTime;
				splashTexture.color = color;
			}
		
		if (state == 3)
		{
			// LoadLevel is called again on every frame that stays in state 3, until the scene
			// changes.
			UnityEngine.Application.LoadLevel("Menu");
		}
	}
}
