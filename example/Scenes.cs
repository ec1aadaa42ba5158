// The scenes of the game, built from the scripts of src/ in build order: Splash (0), Level (1) and
// Menu (2). Art and sounds are named blank placeholders.
using UnityEngine;

public static class Scenes
{
	/// <summary>Registers the scenes with the engine stand-in, which loads Splash.</summary>
	public static void Register() => Engine.Register(("Splash", Splash), ("Level", Level), ("Menu", Menu));

	/// <summary>
	/// A placeholder holds only its name; GUI.DrawTexture and Engine.Read print it, which is how
	/// art shows on the screen text.
	/// </summary>
	private static Texture2D Art(string name) => new Texture2D { name = name };

	private static void Splash()
	{
		GameObject splash = new GameObject("Splash");
		GUITexture texture = splash.AddComponent<GUITexture>();
		texture.texture = Art("splash");
		splash.AddComponent<SplashScreen>().splashTexture = texture;
	}

	private static void Menu()
	{
		GameObject help = new GameObject("Help");
		help.AddComponent<GUITexture>().texture = Art("instructions");
		// Inactive objects are skipped by the engine's Live, Find and Start, so both panels draw
		// nothing and their scripts do not start until something sets them active.
		help.active = false;
		GameObject score = new GameObject("Score");
		score.AddComponent<Score>();
		score.active = false;
		// Find only returns active objects, so the inactive panels are handed to the menu through
		// fields.
		GUI_MainMenu menu = new GameObject("MainMenu").AddComponent<GUI_MainMenu>();
		menu.Title = Art("Title");
		menu.Menu = Art("Menu");
		menu.helpGui = help;
		menu.scoreGui = score;
	}

	private static void Level()
	{
		// One clip object is shared: the camera plays it, and GameLogic gets the same clip as
		// normalMusic.
		AudioClip normalMusic = new AudioClip { name = "normalMusic" };
		GameObject camera = new GameObject("Main Camera");
		camera.AddComponent<Camera>();
		AudioSource music = camera.AddComponent<AudioSource>();
		music.clip = normalMusic;
		music.volume = 0.5f;
		// Play only sets isPlaying; Engine.Read reports the music of the first live Camera's
		// AudioSource, here "music normalMusic".
		music.Play();

		Texture2D star = Art("star");
		// The player's radius is 0.5, so an enemy of radius 1 touches it within 1.5 units, and a
		// bonus of radius 0.5 within 1.
		GameObject player = Body("Player", "Player", 0.5f).gameObject;
		player.AddComponent<AudioSource>().clip = new AudioClip { name = "pickup" };
		PlayerBehaviour ship = player.AddComponent<PlayerBehaviour>();
		ship.guiStars = star;
		ship.LifePanel = Art("LifePanel");
		ship.ScorePanel = Art("ScorePanel");
		// The guns are children of the player, so they move and go inactive with it; each has its
		// own bullet prefab, half a unit to one side and 1.5 ahead.
		Gun("Gun", -0.5f, Shot<Bullet>(), player);
		Gun("Gun1", 0.5f, Shot<Bullet1>(), player);
		foreach (string name in new[] { "FinishText", "LifeText", "ScoreText" })
			new GameObject(name).AddComponent<GUIText>();
		// Find works here because the three GUIText objects were just created, active, in the
		// current scene.
		ship.scoreText = GameObject.Find("ScoreText");

		// The explosion leaves the scene before its Point is added; a prefab still holds
		// components, and Instantiate clones them all.
		GameObject explosion = Engine.Prefab(new GameObject("Explosion"));
		explosion.AddComponent<Point>();
		// The prefab order fixes the indexes tests pass to Spawn: 0 Asteroid, 1 Fighter, 2
		// Cruiser, with life 1, 3 and 5.
		GameObject enemies = Emitter("EnemyEmitter", 0, 2.5f,
			EnemyPrefab("Asteroid", 1, 0, explosion), EnemyPrefab("Fighter", 3, 0.05f, explosion), EnemyPrefab("Cruiser", 5, 0.03f, explosion));
		Emitter("BonusEmitter", 5, 12, Prefab(Body("Life", "Life", 0.5f)), Prefab(Body("Weapon", "Weapon", 0.5f)));

		GameLogic logic = new GameObject("GameLogic").AddComponent<GameLogic>();
		logic.player = player;
		logic.enemyEmiter = enemies;
		logic.normalMusic = normalMusic;
		logic.WinMusic = new AudioClip { name = "WinMusic" };
		logic.guiStars = star;

		GameObject boundary = new GameObject("Boundary");
		// The trigger sphere spans z -100 to -20; having no Rigidbody, it is only reported
		// touching objects that have one, such as an asteroid of radius 1 at z -30 (distance 30,
		// reach 41).
		boundary.transform.position = new Vector3(0, 0, -60);
		Collider wall = boundary.AddComponent<Collider>();
		wall.radius = 40;
		wall.isTrigger = true;
		boundary.AddComponent<DestroyOnEntry>();
	}

	private static Rigidbody Body(string name, string tag, float radius)
	{
		// The Rigidbody is what lets the engine's Physics move the body and test it for contact.
		GameObject body = new GameObject(name) { tag = tag };
		body.AddComponent<Collider>().radius = radius;
		return body.AddComponent<Rigidbody>();
	}

	private static Rigidbody Prefab(Rigidbody body)
	{
		// Removed from Engine.objects, it never updates, collides or is found; it lives only as
		// the original that Instantiate copies.
		Engine.Prefab(body.gameObject);
		return body;
	}

	private static Rigidbody Shot<T>() where T : MonoBehaviour, new()
	{
		// Named after its script type, so clones are found as "Bullet(Clone)" and
		// "Bullet1(Clone)".
		Rigidbody bullet = Prefab(Body(typeof(T).Name, "bullet", 0.2f));
		bullet.gameObject.AddComponent<T>();
		return bullet;
	}

	/// <summary>A child of the player a little in front of it.</summary>
	private static void Gun(string name, float x, Rigidbody bullet, GameObject player)
	{
		GameObject gun = new GameObject(name);
		gun.transform.parent = player.transform;
		gun.transform.localPosition = new Vector3(x, 0, 1.5f);
		gun.AddComponent<AudioSource>().clip = new AudioClip { name = "shot" };
		gun.AddComponent<Shooting>().bullet = bullet;
	}

	/// <summary>An enemy that only flies, or one that also wanders at speed within a box in front of the ship.</summary>
	private static Rigidbody EnemyPrefab(string name, int life, float speed, GameObject explosion)
	{
		Rigidbody body = Prefab(Body(name, "Enemy", 1));
		Enemy enemy = body.gameObject.AddComponent<Enemy>();
		enemy.life = life;
		enemy.currentDetonator = explosion;
		// With speed 0 the Asteroid keeps Enemy's own values for both fields.
		if (speed > 0)
		{
			enemy.movementLimits = new Vector3(4, 4, 15);
			enemy.movementSpeed = speed;
		}
		return body;
	}

	/// <summary>Far ahead on z; EmmitEnemy picks x and y for each spawn.</summary>
	private static GameObject Emitter(string name, float x, float fireRate, params Rigidbody[] prefabs)
	{
		GameObject emitter = new GameObject(name);
		emitter.transform.position = new Vector3(x, 0, 60);
		EmmitEnemy emit = emitter.AddComponent<EmmitEnemy>();
		emit.enemy = prefabs;
		emit.fireRate = fireRate;
		return emitter;
	}
}
