// One short test for each job of shared/JOBS.md, through the start program's scenes and typed
// commands, then the rules that the jobs rest on.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test drives the one static engine, whose scene, Time, Screen, Input and PlayerPrefs file
/// last from test to test; the assembly attribute above runs them one at a time, and each test
/// begins by loading a scene.
/// </summary>
public class JobTests
{
	/// <summary>Starts the program's scenes and loads one, ready for its first frame.</summary>
	private static void Load(string scene)
	{
		// Register loads Splash; Engine.Load then builds the wanted scene at once. timeScale is
		// reset because a test that paused leaves it at 0.
		Scenes.Register();
		Engine.Load(scene);
		Time.timeScale = 1;
	}

	/// <summary>Loads the scene and runs its first frame.</summary>
	private static void Play(string scene)
	{
		Load(scene);
		// Any wait of 0 still runs one frame, Math.Max(1, Round(0 / 0.02)), so the scene's scripts
		// get Start, Update and OnGUI once.
		Commands.Run("wait 0");
	}

	private static T Get<T>(string name) => Of<T>(GameObject.Find(name));

	/// <summary>
	/// T is unconstrained, so the Component is cast through object.
	/// </summary>
	private static T Of<T>(GameObject owner) => (T)(object)owner.GetComponent(typeof(T));

	private static PlayerBehaviour Ship => Get<PlayerBehaviour>("Player");

	/// <summary>A clone of one of the emitter's prefabs, at rest at a spot.</summary>
	private static GameObject Spawn(int prefab, Vector3 at, string emitter = "EnemyEmitter") =>
		((Rigidbody)UnityEngine.Object.Instantiate(Get<EmmitEnemy>(emitter).enemy[prefab], at, Quaternion.identity)).gameObject;

	/// <summary>A clone of the gun's bullet, at rest at a spot.</summary>
	private static GameObject Shot(string gun, Vector3 at) =>
		((Rigidbody)UnityEngine.Object.Instantiate(Get<Shooting>(gun).bullet, at, Quaternion.identity)).gameObject;

	/// <summary>
	/// Read ends each line with Environment.NewLine; splitting on '\n' may leave a '\r' at the end
	/// of a line, which StartsWith ignores.
	/// </summary>
	private static int Count(string screen, string start) => screen.Split('\n').Count(line => line.StartsWith(start));

	[Fact]
	public void SplashFadesInHoldsFadesOutAndLoadsTheMenu()
	{
		Scenes.Register();
		GUITexture splash = Get<GUITexture>("Splash");
		// 0.5 s is 25 frames of 0.02 s, and 2 s is 100 more, so the menu must be loading by 4.5 s
		// of play.
		Assert.Contains("alpha 0.50", Commands.Run("wait 0.5"));
		Assert.Equal(Screen.width, splash.pixelInset.width);
		Commands.Run("wait 2");
		Assert.InRange(splash.color.a, 0.95f, 1.05f);
		Assert.StartsWith("== Menu", Commands.Run("wait 2"));
	}

	[Theory]
	[InlineData("Splash")]
	[InlineData("Menu")]
	[InlineData("Level")]
	public void AltEnterFlipsFullScreen(string scene)
	{
		// Load, not Play, so each key command's single frame is also the scene's first one.
		Load(scene);
		bool before = Screen.fullScreen;
		// Keys joined with + are held together for one frame; Return alone must leave the screen
		// as it was, and each Alt variant flips it.
		Commands.Run("key Return");
		Assert.Equal(before, Screen.fullScreen);
		Commands.Run("key LeftAlt+Return");
		Assert.NotEqual(before, Screen.fullScreen);
		Commands.Run("key RightAlt+Return");
		Assert.Equal(before, Screen.fullScreen);
	}

	[Fact]
	public void MenuTogglesHelpAndScorePanelsShowsTheCursorAndStartsTheLevel()
	{
		Load("Menu");
		// Set before the first frame, so a true value afterwards comes from what the menu's
		// scripts did on that frame.
		Screen.showCursor = false;
		Commands.Run("wait 0");
		Assert.True(Screen.showCursor);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		// Click only finds a button drawn on the last frame, which is why wait 0 runs first; it
		// then runs the click frame and one more to show the result.
		Commands.Run("click Инструкции");
		string both = Commands.Run("click Счет");
		Assert.Contains("guitexture instructions", both);
		Assert.Contains("МАКСИМАЛЬНЫЙ СЧЕТ", both);
		Assert.DoesNotContain("guitexture instructions", Commands.Run("click Инструкции"));
		Assert.Contains("button \"...ЗАГРУЗКА...\"", Commands.Run("click СТАРТ"));
		// Step loads the pending scene before anything else, so the next frame already belongs to
		// Level.
		Assert.StartsWith("== Level", Commands.Run("wait 0"));
	}

	[Fact]
	public void QuitEndsTheRunThoughPlayUrlCannotStart()
	{
		Play("Menu");
		// MonoBehaviour.Send writes any exception of a script to Console.Error, so an empty
		// capture means no handler threw; the writer is restored before the asserts, which could
		// otherwise throw past it.
		TextWriter standardError = Console.Error;
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		Commands.Run("click ВЫХОД");
		Console.SetError(standardError);
		Assert.True(Engine.quitting);
		Assert.Empty(errors.ToString());
	}

	[Fact]
	public void ALostGamesScoreShowsInTheBestScorePanelUntilDDeletesIt()
	{
		Play("Level");
		// With one life left and 700 points, an asteroid of radius 1 at the origin overlaps the
		// ship (reach 1.5) on the next frame and ends the game.
		Ship.life = 1;
		Ship.totalScore = 700;
		Spawn(0, Vector3.zero);
		Commands.Run("wait 0");
		Assert.Contains("Набрано очков:700", Get<GUIText>("FinishText").text);
		// PlayerPrefs lives in a file in the working directory, so the score survives the scene
		// change.
		Play("Menu");
		Assert.Contains("label \"700\"", Commands.Run("click Счет"));
		Commands.Run("key d");
		// GetInt gives 0 for a key that is no longer there.
		Assert.Equal(0, PlayerPrefs.GetInt("TALDANIA_PlayerScore"));
		Assert.DoesNotContain("МАКСИМАЛЬНЫЙ СЧЕТ", Commands.Run("click ЗАКРЫТЬ"));
	}

	[Fact]
	public void MouseSlidesAndRollsTheShipAndMovesItAlongZWithTheCursorLocked()
	{
		Load("Level");
		// The mouse moves by 0.5 and 0.2 for one frame, the scene's first.
		Commands.Run("mouse 0.5 0.2");
		Transform ship = GameObject.Find("Player").transform;
		Assert.Equal(0.5f, ship.position.x, 3);
		Assert.Equal(0.2f, ship.position.z, 3);
		Assert.True(ship.position.y > 0 && ship.rotation.z > 0);
		Assert.True(Screen.lockCursor);
	}

	[Fact]
	public void EscapePausesAndThePauseButtonsResumeRestartOrLeave()
	{
		Load("Level");
		// With timeScale 0, deltaTime is 0, so velocities move nothing and the fighter stays at z
		// 30 through the wait.
		Commands.Run("key escape");
		Assert.Equal(0, Time.timeScale);
		GameObject fighter = Spawn(1, new Vector3(0, 0, 30));
		Commands.Run("wait 1");
		Assert.Equal(new Vector3(0, 0, 30), fighter.transform.position);
		Commands.Run("click ПРОДОЛЖИТЬ");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(new Vector3(0, 0, 30), fighter.transform.position);
		GameObject ship = GameObject.Find("Player");
		Commands.Run("key escape");
		// Click skips its second frame when a scene is pending, so the screen still says loading
		// Level.
		Assert.Contains("loading Level", Commands.Run("click ЗАНОВО"));
		// That frame builds Level again, so Find returns a new Player object.
		Commands.Run("wait 0");
		Assert.NotSame(ship, GameObject.Find("Player"));
		Commands.Run("key escape");
		Assert.Contains("loading Menu", Commands.Run("click ГЛАВНОЕ МЕНЮ"));
		Assert.Equal(1, Time.timeScale);
	}

	[Fact]
	public void AnEnemyCostsALifeAndAWeaponLevelAndPickupsAddThem()
	{
		Play("Level");
		GameObject enemy = Spawn(0, Vector3.zero);
		Commands.Run("wait 0");
		// One hit takes the ship from 10 lives to 9 and its weapon level from 0 to -1.
		Assert.Equal((9, -1), (Ship.life, Ship.weaponLevel));
		Assert.Equal("9", Get<GUIText>("LifeText").text);
		// The implicit bool of Object is false once the object was removed at the end of a frame.
		Assert.False(enemy);
		Assert.False(Ship.audio.isPlaying);
		// Bonus prefab 0 is Life and 1 is Weapon; both touch the ship at the origin on one frame.
		GameObject life = Spawn(0, Vector3.zero, "BonusEmitter");
		Spawn(1, Vector3.zero, "BonusEmitter");
		Commands.Run("wait 0");
		Assert.Equal((10, 0), (Ship.life, Ship.weaponLevel));
		Assert.True(Ship.audio.isPlaying);
		Assert.False(life);
	}

	[Fact]
	public void TheHudShowsTheLifeBarTheScoreAndAStarAWeaponLevel()
	{
		Play("Level");
		Ship.weaponLevel = 2;
		Ship.score = 300;
		string screen = Commands.Run("wait 0");
		// The empty button at (40, 13, 150, 20) is the life bar.
		Assert.Contains("button \"\" (40, 13, 150, 20)", screen);
		Assert.Contains("label \"x 10\"", screen);
		Assert.Contains("texture ScorePanel", screen);
		Assert.Contains("text ScoreText: 300", screen);
		// Two star textures for weapon level 2.
		Assert.Equal(2, Count(screen, "gui texture star"));
	}

	[Fact]
	public void Fire1ShootsBothGunsForwardWithASound()
	{
		Load("Level");
		Commands.Run("key Fire1");
		Assert.Equal(new Vector3(0, 0, 10), Get<Rigidbody>("Bullet(Clone)").velocity);
		Assert.NotNull(GameObject.Find("Bullet1(Clone)"));
		Assert.True(GameObject.Find("Gun").audio.isPlaying);
	}

	[Fact]
	public void EachWeaponLevelCutsTheFireDelay()
	{
		Load("Level");
		// One second is 50 frames of held Fire1; level 0 leaves two Bullet clones and level 3
		// five. Play runs the first frame before weaponLevel is set.
		Assert.Equal(2, Count(Commands.Run("key Fire1 1"), "body Bullet(Clone)"));
		Play("Level");
		Ship.weaponLevel = 3;
		Assert.Equal(5, Count(Commands.Run("key Fire1 1"), "body Bullet(Clone)"));
	}

	[Fact]
	public void ABulletScoresAnEnemyHitAndGoesAndBulletsExpire()
	{
		Play("Level");
		GameObject cruiser = Spawn(2, new Vector3(0, 3, 20));
		// Bullet radius 0.2 and cruiser radius 1 give a reach of 1.2; the bullet is 1 away and
		// hits, the stray at y -3 is over 6 away and misses, and a cruiser of life 5 survives one
		// hit.
		GameObject bullet = Shot("Gun", new Vector3(0, 3, 19));
		GameObject stray = Shot("Gun1", new Vector3(0, -3, 19));
		Commands.Run("wait 0");
		Assert.Equal((100, 100), (Ship.score, Ship.totalScore));
		Assert.False(bullet);
		Assert.True(cruiser);
		// 150 frames; the stray's lifetime must end within them.
		Commands.Run("wait 3");
		Assert.False(stray);
	}

	[Fact]
	public void Bullet1PassesThroughEnemiesScoringNothingAndAnythingElseRemovesIt()
	{
		Play("Level");
		Spawn(2, new Vector3(0, 3, 20));
		GameObject bullet = Shot("Gun1", new Vector3(0, 3, 19));
		Commands.Run("wait 0");
		Assert.True(bullet);
		Assert.Equal(0, Ship.score);
		// The Life bonus at z 20 is 0.5 from the bullet at 19.5, under their reach of 0.7.
		Spawn(0, new Vector3(0, -3, 20), "BonusEmitter");
		bullet.transform.position = new Vector3(0, -3, 19.5f);
		Commands.Run("wait 0");
		Assert.False(bullet);
	}

	[Fact]
	public void TheEmitterSendsEnemiesAtTheShipAndStepsUpTheirSpeedAndRate()
	{
		Load("Level");
		EmmitEnemy emitter = Get<EmmitEnemy>("EnemyEmitter");
		// With only the asteroid prefab left, the first spawn is always an Asteroid clone.
		emitter.enemy = emitter.enemy.Take(1).ToArray();
		emitter.IncComplexityTime = 1;
		Commands.Run("wait 0");
		Rigidbody asteroid = Get<Rigidbody>("Asteroid(Clone)");
		Assert.Equal(new Vector3(0, 0, -10), asteroid.velocity);
		Assert.InRange(asteroid.transform.position.z, 59, 60);
		Assert.InRange(asteroid.transform.localScale.x, 1, 1.2f);
		Commands.Run("wait 1.1");
		// After 1.1 s with IncComplexityTime 1, the rate has halved from 2.5 and the speed is 14.
		Assert.Equal(1.25f, emitter.fireRate);
		Assert.Equal(14, emitter.enemySpeed, 3);
	}

	[Fact]
	public void AnEnemyWandersWithinItsLimitsAndExplodesWhenItsLifeRunsOut()
	{
		Play("Level");
		GameObject fighter = Spawn(1, new Vector3(0, 0, 10));
		// Shortened so the wait of 0.6 s below outlasts the explosion.
		Of<Enemy>(fighter).explosionLife = 0.5f;
		Commands.Run("wait 2");
		Vector3 at = fighter.transform.position;
		Assert.Equal(15, at.z);
		Assert.True(Math.Abs(at.x) < 4.1f && Math.Abs(at.y) < 4.1f && at.x != 0);
		for (int hit = 0; hit < 3; hit++)
		{
			// Each shot sits on the fighter (distance 0); three hits use up its life of 3.
			Shot("Gun", fighter.transform.position);
			Commands.Run("wait 0");
		}
		Assert.False(fighter);
		Assert.NotNull(GameObject.Find("Explosion(Clone)"));
		Commands.Run("wait 0.6");
		Assert.Null(GameObject.Find("Explosion(Clone)"));
	}

	[Fact]
	public void AnEnemySurvivesAHitWhileLifeIsLeftAndACrashKillsItWithNoPoints()
	{
		Play("Level");
		GameObject asteroid = Spawn(0, new Vector3(0, 0, 3));
		Of<Enemy>(asteroid).life = 3;
		Shot("Gun", new Vector3(0, 0, 3));
		Commands.Run("wait 0");
		Assert.Equal(2, Of<Enemy>(asteroid).life);
		// Moved onto the ship, so the next frames count as a crash, not a shot.
		asteroid.transform.position = Vector3.zero;
		string screen = Commands.Run("wait 0.1");
		Assert.False(asteroid);
		Assert.False(Get<Point>("Explosion(Clone)").Enabled);
		Assert.DoesNotContain("label \"+", screen);
	}

	[Fact]
	public void AKillShowsItsPointsUnderTheScorePanel()
	{
		Play("Level");
		Spawn(0, new Vector3(0, 3, 20));
		Shot("Gun", new Vector3(0, 3, 20));
		// 1024 - 128 = 896: the label's x is the screen width less the label's width; 0.1 s is 5
		// frames.
		Assert.Contains("label \"+100\" (896, 64, 128, 32)", Commands.Run("wait 0.1"));
	}

	[Fact]
	public void ALevelShowsTheHintThenWinsStarsAndStartsTheNextSubLevel()
	{
		Load("Level");
		Get<GameLogic>("GameLogic").levelTime = 4;
		// wait 1 runs 50 frames of the 4-second level.
		string playing = Commands.Run("wait 1");
		Assert.Contains("Собери 300 очков чтобы получить 3 звезды!", playing);
		Assert.Contains("gui slider 1.0 from 0 to 4", playing);
		Assert.DoesNotContain("Собери", Commands.Run("wait 2.5"));
		(Ship.score, Ship.totalScore) = (300, 300);
		// Play reaches 4.5 s, past levelTime 4, with the 300 points that earn three stars.
		string won = Commands.Run("wait 1");
		Assert.Contains("ПОБЕДА!", won);
		Assert.Contains("music WinMusic", won);
		Assert.Equal(3, Count(won, "gui texture star"));
		Assert.Null(GameObject.Find("EnemyEmitter"));
		Assert.True(GameObject.Find("Player").transform.position.y < 0);
		Assert.Equal(300, PlayerPrefs.GetInt("TALDANIA_PlayerScore"));
		string next = Commands.Run("click СЛЕДУЮЩИЙ");
		Assert.Contains("music normalMusic", next);
		Assert.Contains("body Player (0.00, 0.00, 0.00)", next);
		Assert.Equal((false, 0), (Ship.Win, Ship.score));
		Assert.NotNull(GameObject.Find("EnemyEmitter"));
	}

	[Fact]
	public void AfterTheLastSubLevelTheNextSceneLoads()
	{
		Load("Level");
		GameLogic logic = Get<GameLogic>("GameLogic");
		(logic.levelTime, logic.subLevelsQuantity) = (1, 0);
		Commands.Run("wait 1.1");
		Assert.Contains("loading Menu", Commands.Run("click СЛЕДУЮЩИЙ"));
	}

	[Fact]
	public void DeathRemovesTheShipAndOutranksAnEndedLevel()
	{
		Load("Level");
		Get<GameLogic>("GameLogic").levelTime = 1;
		Commands.Run("wait 0");
		Ship.life = 1;
		// The asteroid at the origin takes the ship's last life before the 1-second level ends.
		Spawn(0, Vector3.zero);
		string dead = Commands.Run("wait 1.5");
		Assert.Null(GameObject.Find("Player"));
		Assert.DoesNotContain("СЛЕДУЮЩИЙ", dead);
		Assert.Contains("button \"ГЛАВНОЕ МЕНЮ\"", dead);
		Assert.Contains("loading Level", Commands.Run("click ЗАНОВО"));
	}

	[Fact]
	public void TheBoundaryDestroysWhatEntersIt()
	{
		Play("Level");
		// The boundary sits at z -60 with radius 40; the asteroid at z -30 is 30 away, under their
		// reach of 41.
		GameObject asteroid = Spawn(0, new Vector3(0, 0, -30));
		Commands.Run("wait 0");
		Assert.False(asteroid);
	}

	[Fact]
	public void AStepPastTheLimitsIsUndoneWhole()
	{
		Load("Level");
		// Moves of 5 and 1 in one frame take the ship past its limits, so both position and
		// rotation must stay at their start.
		Commands.Run("mouse 5 1");
		Transform ship = GameObject.Find("Player").transform;
		Assert.Equal(Vector3.zero, ship.position);
		Assert.Equal(Quaternion.identity, ship.rotation);
	}
}
