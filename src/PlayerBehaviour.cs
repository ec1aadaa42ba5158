using System;
using UnityEngine;

[System.Serializable]
public class PlayerBehaviour : MonoBehaviour
{
	/// <summary>
	/// The horizontal speed.
	/// </summary>
	public float horizontalSpeed = 1;
	
	/// <summary>
	/// The xlimit.
	/// </summary>
	public float Xlimit = 4;
	
	/// <summary>
	/// The ylimit.
	/// </summary>
	public float Ylimit = 4;
	
	/// <summary>
	/// The max life.
	/// </summary>
	public int maxLife = 10;
	
	/// <summary>
	/// The score.
	/// </summary>
	public int score;
	
	/// <summary>
	/// The score as stars.
	/// </summary>
	public UnityEngine.Texture guiStars;

	/// <summary>
	/// The levels of weapon.
	/// </summary>
	public int weaponLevel;

	/// <summary>
	/// The total score.
	/// </summary>
	public int totalScore;
	
	/// <summary>
	/// The old position.
	/// </summary>
	public UnityEngine.Vector3 oldPosition;
	
	/// <summary>
	/// The life.
	/// </summary>
	public int life;
	
	/// <summary>
	/// The win.
	/// </summary>
	public bool Win;
	
	/// <summary>
	/// The finish text.
	/// </summary>
	public UnityEngine.GameObject finishText;
	
	/// <summary>
	/// The score text.
	/// </summary>
	public UnityEngine.GameObject scoreText;
	
	/// <summary>
	/// The life panel.
	/// </summary>
	public UnityEngine.Texture LifePanel;

	/// <summary>
	/// The score panel.
	/// </summary>
	public UnityEngine.Texture ScorePanel;
	
	//  Use this for initialization
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	public virtual void  Start()
	{
		// Looked up by name, replacing any inspector value, so an object named FinishText must
		// exist.
		finishText = UnityEngine.GameObject.Find("FinishText");
		life = maxLife;
		// GameLogic moves the player back here when the next sub-level starts.
		oldPosition = this.transform.position;
		Win = false;
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	public virtual void  Update()
	{
		// Unlocked every frame and locked again below only while playing, so pause, win and defeat
		// all free the cursor.
		UnityEngine.Screen.lockCursor = false;
		UnityEngine.Screen.showCursor = true;
		
		if (!Win)
		{
			// Escape toggles pause through timeScale and is ignored after a win.
			if (UnityEngine.Input.GetKeyDown("escape"))
				if (UnityEngine.Time.timeScale != 0)
				{
					UnityEngine.Time.timeScale = 0;
					finishText.guiText.text = string.Empty;
				}
				else
				{
					UnityEngine.Time.timeScale = 1;
					finishText.guiText.text = string.Empty;
				}
			
			if (UnityEngine.Time.timeScale != 0)
			{
				UnityEngine.Screen.lockCursor = true;
				UnityEngine.Screen.showCursor = false;
				UnityEngine.Vector3 position = this.transform.position;
				float horizontalStep;
				// Mouse X slides the ship sideways and rolls it round the world z axis by the same
				// amount; Mouse Y moves it along local z.
				horizontalStep = horizontalSpeed * UnityEngine.Input.GetAxis("Mouse X");
				this.transform.Translate(horizontalStep, 0, horizontalSpeed * UnityEngine.Input.GetAxis("Mouse Y"));
				
				// Any step that leaves x within ±Xlimit or y between -Ylimit/20 and 1.3*Ylimit is
				// undone whole, with no roll: limits of 4 give y from -0.2 to 5.2.
				if (this.transform.position.x >= Xlimit || this.transform.position.x <= - Xlimit || this.transform.position.y >= Ylimit * 1.3f || this.transform.position.y <= - Ylimit / 20)
					this.transform.position = position;
				else
				    this.transform.RotateAround(UnityEngine.Vector3.zero, UnityEngine.Vector3.forward, horizontalStep);
			}
		}
		else
		{
			finishText.guiText.text = "ПОБЕДА!\n \n ";
			// After a win the ship flies down and forward at a frame-rate-independent speed, and
			// totalScore is saved every frame.
			this.transform.Translate(0, - 10 * UnityEngine.Time.deltaTime, horizontalSpeed * 2 * UnityEngine.Time.deltaTime);
			UnityEngine.PlayerPrefs.SetInt("TALDANIA_PlayerScore", totalScore);
		}
		
		scoreText.guiText.text = System.Convert.ToString(score);
	}
	
	/// <summary>
	/// Raises the collision enter event.
	/// </summary>
	/// <param name="collision">Collision.</param>
	public virtual void  OnCollisionEnter(UnityEngine.Collision collision)
	{
		// Enemy hits cost a life and a weapon level only before a win. weaponLevel can drop below
		// 0, in which case no icons are drawn.
		if (!Win)
			if (collision.collider.tag == "Enemy")
			{
				life--;
				weaponLevel--;
				UnityEngine.GameObject.Find("LifeText").guiText.text = System.Convert.ToString(life);
			}
		
		if (collision.collider.tag == "Life")
		{
			life++;
			UnityEngine.GameObject.Find("LifeText").guiText.text = System.Convert.ToString(life);
			audio.Play();
		}
		
		if (collision.collider.tag == "Weapon")
		{
			weaponLevel ++;
			audio.Play();
		}
		
		if(life < 1)
		{
			finishText.guiText.text = "ПРОИГРЫШ! \nНабрано очков:" + System.Convert.ToString(totalScore);
			UnityEngine.PlayerPrefs.SetInt("TALDANIA_PlayerScore", totalScore);
		}
		
		// Whatever was hit is destroyed, pickup or enemy alike.
		UnityEngine.Object.Destroy(collision.collider.gameObject);
	}
	
	/// <summary>
	/// Raises the GU event.
	/// </summary>
	public virtual void  OnGUI()
	{
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(- 5, 0, 128, 64), LifePanel, UnityEngine.ScaleMode.ScaleToFit, true);
		// The life bar is 15 px wide per life: 10 lives give 150 px.
		UnityEngine.GUI.Button(new UnityEngine.Rect(40, 13, life * 15, 20), string.Empty);
		UnityEngine.GUI.Label(new UnityEngine.Rect(40, 13, 128, 64), "x " + life);
		UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(UnityEngine.Screen.width - 128, 0, 128, 64), ScorePanel, UnityEngine.ScaleMode.ScaleToFit, true);
		
		if (UnityEngine.Time.timeScale == 0)
		{
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 - 55, 230, 60), "ПРОДОЛЖИТЬ"))
				UnityEngine.Time.timeScale = 1;
			
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 + 10, 230, 60), "ЗАНОВО"))
			{
				// timeScale persists across scene loads, so it is reset before reloading.
				UnityEngine.Time.timeScale = 1;
				UnityEngine.Application.LoadLevel(UnityEngine.Application.loadedLevel);
			}
			
			if (UnityEngine.GUI.Button(new UnityEngine.Rect(UnityEngine.Screen.width / 2 - 115, UnityEngine.Screen.height / 2 + 75, 230, 60), "ГЛАВНОЕ МЕНЮ"))
			{
				UnityEngine.Time.timeScale = 1;
				UnityEngine.Application.LoadLevel("Menu");
			}
		}
		
		for (int i = 0; i < weaponLevel; i++)
			UnityEngine.GUI.DrawTexture(new UnityEngine.Rect(40 + i * 24, 50, 20, 20), guiStars, UnityEngine.ScaleMode.ScaleToFit);
	}
}
