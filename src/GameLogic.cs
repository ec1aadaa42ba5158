/*
 * Runs the level timer and the end-of-level screens, using PlayerBehaviour's life, score, Win
 * flag, finish text and start position. When the player's life falls below 1 it hides the player
 * and offers restart or menu. When the timer runs out it plays the win music, stops the enemy
 * emitter and drains the score into stars. Its "next" button then restarts the timer in the same
 * scene while sublevels remain, and after that loads the next scene. During play it draws a
 * progress slider and shows a three-star hint in the first seconds.
 */
using UnityEngine;

[System.Serializable]
public class GameLogic : MonoBehaviour
{
	/// <summary>
	/// The player.
	/// </summary>
	public UnityEngine.GameObject player;
	
	/// <summary>
	/// The player behaviour.
	/// </summary>
	public PlayerBehaviour playerBehaviour;
	
	/// <summary>
	/// The enemy emiter.
	/// </summary>
	public UnityEngine.GameObject enemyEmiter;
	
	/// <summary>
	/// The normal music clip.
	/// </summary>
	public AudioClip normalMusic;
	
	/// <summary>
	/// The win music clip.
	/// </summary>
	public AudioClip WinMusic;
	
	/// <summary>
	/// The duration of the level.
	/// </summary>
	public float levelTime = 60;
	
	/// <summary>
	/// The star cost.
	/// </summary>
	public int starCost = 100;

	/// <summary>
	/// The level of the game.
	/// </summary>
	private int currLevel = 1;

	/// <summary>
	/// The quantity of subLevels.
	/// </summary>
	public int subLevelsQuantity = 3;
	
	/// <summary>
	/// The star texture.
	/// </summary>
	public UnityEngine.Texture guiStars;
	
	/// <summary>
	/// The time of decincrement of the score.
	/// </summary>
	private float scoreDecTime;
	
	/// <summary>
	/// The decreased score.
	/// </summary>
	private int decreasedScore;
	
	/// <summary>
	/// The time of end of the level.
	/// </summary>
	private float endLevelTime;
	
	private bool allowQuitting;

	/// <summary>
	/// Tries to start a process for "play.url" with "../" as argument, and ignores any failure.
	/// </summary>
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
		playerBehaviour = ((PlayerBehaviour) player.GetComponent(typeof(PlayerBehaviour)));
		// endLevelTime starts at 0, so this yields now plus levelTime, e.g. time 5 and levelTime
		// 60 give 65.
		endLevelTime+= levelTime + UnityEngine.Time.time;
		scoreDecTime = UnityEngine.Time.time;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update()
	{
		if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.Return))
			if (UnityEngine.Input.GetKey(UnityEngine.KeyCode.LeftAlt) || UnityEngine.Input.GetKey(UnityEngine.KeyCode.RightAlt))
				UnityEngine.Screen.fullScreen = !UnityEngine.Screen.fullScreen;
	}
	
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	public void  OnGUI()
	{
		// Death is checked before the timer, so a dead player never reaches the win screen.
		if (playerBehaviour.life < 1)
		{
			UnityEngine.Screen.lockCursor = false;
			UnityEngine.Screen.showCursor = true;
			// The player is deactivated and moved far behind the play area to z -100.
			player.active = false;
			UnityEngine.Vector3 position = player.transform.position;
			position.z = -100;
			player.transform.position = position;
			
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 + 10, 230, 60), "ЗАНОВО"))
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
			
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 + 75, 230, 60), "ГЛАВНОЕ МЕНЮ"))
				UnityEngine.Application.LoadLevel("Menu");
		}
		else
			if (UnityEngine.Time.time > endLevelTime)
			{
			    // Switching the clip only when it differs keeps Play from restarting the music on
			    // every OnGUI call.
			    if (Camera.main.gameObject.audio.clip != WinMusic)
				{
					Camera.main.gameObject.audio.clip = WinMusic;
					Camera.main.gameObject.audio.Play();
					Camera.main.gameObject.audio.volume = 1;
				}
				
				playerBehaviour.Win = true;
				enemyEmiter.active = false;
				
				// Time.time is fixed within a frame, so this drains at most 100 points per frame.
				// A score of 350 goes 250, 150, 50, -50, leaving decreasedScore at 400.
				if (UnityEngine.Time.time > scoreDecTime)
				{
					if (playerBehaviour.score > 0)
					{
						playerBehaviour.score -= 100;
						decreasedScore += 100;
					}
					
					scoreDecTime = UnityEngine.Time.time + 0.003f;
				}
				
				// Star k appears once decreasedScore reaches starCost*k*currLevel. With starCost
				// 100 and level 2 the thresholds are 200, 400 and 600. The stars sit at centre
				// offsets -75, -25 and +25.
				for (int star = 1; star < 4; star++)
					if (decreasedScore >= starCost * star * currLevel)
						UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 125 + star * 50, UnityEngine.Screen.height / 2 - 40, 45, 45), guiStars, UnityEngine.ScaleMode.ScaleToFit);
				
				// With subLevelsQuantity 3, three presses restart the timer in this scene and the
				// fourth loads the next scene index.
				if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 + 10, 230, 60), "СЛЕДУЮЩИЙ"))
					if (subLevelsQuantity > 0)
					{
						enemyEmiter.active = true;
						// The player returns to the start position PlayerBehaviour saved in its
						// Start.
						player.transform.position = playerBehaviour.oldPosition;
						currLevel++;
						endLevelTime = UnityEngine.Time.time + levelTime;
						playerBehaviour.Win = false;
						playerBehaviour.finishText.guiText.text = string.Empty;
						playerBehaviour.score = 0;
						
						if (Camera.main.gameObject.audio.clip != normalMusic)
						{
							Camera.main.gameObject.audio.clip = normalMusic;
							Camera.main.gameObject.audio.Play();
							Camera.main.gameObject.audio.volume = 0.5f;
						}

						subLevelsQuantity--;						
					}
					else
						UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel+1);
					
				if(UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 + 75, 230, 60), "ГЛАВНОЕ МЕНЮ"))
					UnityEngine.Application.LoadLevel("Menu");
			}
			else
			{
				// The slider's return value is ignored, so it only displays the elapsed time:
				// levelTime at the top end, 0 at the bottom.
				UnityEngine.GUI.VerticalSlider(new UnityEngine.Rect(UnityEngine.Screen.width - 10, UnityEngine.Screen.height / 2, 5, UnityEngine.Screen.height / 2), levelTime - (endLevelTime - UnityEngine.Time.time), levelTime, 0);
				
				// For the first 3 seconds the finish text shows the three-star target, e.g.
				// 100*3*1 = 300 points on level 1.
				if(levelTime - (endLevelTime - UnityEngine.Time.time) <= 3)
					playerBehaviour.finishText.guiText.text = "Собери " + (starCost * 3 * currLevel) + " очков чтобы получить 3 звезды!";
				else
					playerBehaviour.finishText.guiText.text = string.Empty;
			}
	}
}
