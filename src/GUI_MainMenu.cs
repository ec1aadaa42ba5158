/*
 * Draws the main menu: a title, a menu panel and four stacked buttons that start the "Level"
 * scene, toggle the help and score objects, or quit. Every frame it keeps the cursor visible, and
 * Alt+Enter toggles fullscreen. On quit it tries to start a process for "play.url" and ignores any
 * failure.
 */
using UnityEngine;

[System.Serializable]
public class GUI_MainMenu : MonoBehaviour
{
	/// <summary>
	/// The start caption.
	/// </summary>
	private string startCaption;
	
	/// <summary>
	/// The title.
	/// </summary>
	public UnityEngine.Texture Title;
	
	/// <summary>
	/// The menu.
	/// </summary>
	public UnityEngine.Texture Menu;
	
	public UnityEngine.GameObject helpGui;
	
	public UnityEngine.GameObject scoreGui;
	
	private bool allowQuitting;

	public virtual void  OnApplicationQuit()
	{
		// The process start is wrapped so a missing file or launch error cannot interrupt
		// quitting.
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
		// The caption lives in a field so the start button can switch to loading text once
		// pressed.
		startCaption = "СТАРТ";
		// NeverSleep keeps the display from dimming while the menu is open.
		UnityEngine.Screen.sleepTimeout = UnityEngine.SleepTimeout.NeverSleep;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update()
	{
		UnityEngine.Screen.lockCursor = false;
		UnityEngine.Screen.showCursor = true;
		
		// GetKey reports held keys, so the toggle repeats on each frame both keys stay down.
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Return))
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftAlt) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightAlt))
				UnityEngine.Screen.fullScreen = !UnityEngine.Screen.fullScreen;
	}
	
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	public virtual void  OnGUI()
	{
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 220, 0, 440, 90), Title, UnityEngine.ScaleMode.ScaleToFit, true);
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 256, UnityEngine.Screen.height / 2 - 100, 256, 256), Menu, UnityEngine.ScaleMode.ScaleToFit, true);
		
		// The buttons sit 52 pixels apart, at screen-centre offsets -80, -28, +24 and +76, inside
		// the 256-pixel panel on the right edge.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 240, UnityEngine.Screen.height / 2 - 80, 227, 50), startCaption))
		{
			startCaption = "...ЗАГРУЗКА...";
			UnityEngine.Application.LoadLevel("Level");
		}
		
		// SetActiveRecursively switches the object together with all its children.
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 240, UnityEngine.Screen.height / 2 - 28, 227, 50), "Инструкции"))
			if (helpGui.active)
				helpGui.SetActiveRecursively(false);
			else
				helpGui.SetActiveRecursively(true);
		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 240, UnityEngine.Screen.height / 2 + 24, 227, 50), "Счет"))
			if (scoreGui.active)
				scoreGui.SetActiveRecursively(false);
			else
				scoreGui.SetActiveRecursively(true);
		
		if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width - 240, UnityEngine.Screen.height / 2 + 76, 227, 50), "ВЫХОД"))
			UnityEngine.Application.Quit();
	}
}
