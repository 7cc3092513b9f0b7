/*
 * Builds each scene in code. Load picks a builder by level name, and each builder calls Begin to
 * wipe the old scene and record the loaded level, then creates objects and fills in the scripts'
 * fields. Templates for cloning are taken out of the scene with Engine.Prefab, so only their
 * clones update and collide. Art, clips and skins are bare objects that carry just a name for the
 * GUI record.
 */
using System.Linq;
using UnityEngine;

// The host's scene builders: each builds its scene in code, as the engine would load the scene file.
public static class Scenes {
	public static readonly string[] names = { "mainMenu", "game" };

	// False for a scene that is not built here.
	public static bool Load(string name) {
		if (name == names[0]) {
			Menu();
		} else if (name == names[1]) {
			Game();
		} else {
			return false;
		}
		return true;
	}

	static void Begin(int index) {
		// Clear comes first so that nothing from the old scene, neither objects nor pending
		// invokes, outlives the switch, and setting levels lets Application.LoadLevel(1) resolve
		// to "game".
		Engine.Clear();
		Engine.levels = names;
		Application.loadedLevel = index;
		Application.loadedLevelName = names[index];
	}

	// Blank placeholders for art, clips and skins, known by name.
	static T Named<T>(string name) where T : Object, new() {
		T placeholder = new T();
		placeholder.name = name;
		return placeholder;
	}

	static GUIStyle Style(string name) {
		GUIStyle style = new GUIStyle();
		style.name = name;
		return style;
	}

	static GUISkin Skin(params string[] styles) {
		GUISkin skin = Named<GUISkin>("Skin");
		// Styles keep the order of the arguments, so customStyles[0] is "Play" in the menu skin
		// and customStyles[1] is "EnergyFront" in the health bar's.
		skin.customStyles = styles.Select(Style).ToArray();
		return skin;
	}

	static GameObject Make(string name, Vector3 position, Transform parent = null) {
		GameObject go = new GameObject(name);
		go.transform.parent = parent;
		go.transform.position = position;
		return go;
	}

	public static void Menu() {
		Begin(0);
		FirstSceneScript menu = new GameObject("Menu").AddComponent<FirstSceneScript>();
		menu.skin = Skin("Play", "MoreGames", "Unused", "Yes", "No", "Settings");
		menu.backgroung = Named<Texture>("Background");
		menu.btnExit = Named<Texture>("ExitDialog");
	}

	public static void Game() {
		Begin(1);
		GameObject player = Make("Player", Vector3.zero);
		player.tag = "Player";
		// A bullet's collider has radius 0.2, so it triggers against the player once their centres
		// are within 1 + 0.2 = 1.2 units.
		player.AddComponent<Collider>().radius = 1;

		// The soldier faces the player from beyond its attack range, inside its activation range.
		GameObject enemy = Make("Enemy", new Vector3(0, 0, 35));
		// A 180-degree turn about y points the enemy's forward along -z, toward the player at the
		// origin 35 units away.
		enemy.transform.rotation = Quaternion.Euler(0, 180, 0);
		enemy.AddComponent<Collider>().radius = 1;
		enemy.AddComponent<Animation>();
		Status status = enemy.AddComponent<Status>();
		EnemyController soldier = enemy.AddComponent<EnemyController>();
		soldier.status = status;
		soldier.runTowrdsPlayer = true;
		// Every bit is set, so a Linecast given this value tests colliders on all layers.
		soldier.mask.value = -1;
		soldier.idleAnim = Named<AnimationClip>("idle");
		soldier.attackAnim = Named<AnimationClip>("fire");
		soldier.reloadAnim = Named<AnimationClip>("reload");
		soldier.runAnim = Named<AnimationClip>("run");
		soldier.seePlayerFrom = Make("Eyes", new Vector3(0, 0.5f, 35), enemy.transform).transform;
		soldier.bulletPosition = Make("Muzzle", new Vector3(0, 0.5f, 34.5f), enemy.transform).transform;
		// Out of the scene, the bullet template neither updates nor collides, and the parts added
		// next reach play only through Instantiate, which copies them onto each clone.
		GameObject bullet = Engine.Prefab(Make("Bullet", Vector3.zero));
		bullet.AddComponent<Rigidbody>();
		bullet.AddComponent<Collider>().radius = 0.2f;
		bullet.AddComponent<HitToPlayer>();
		soldier.bullet = bullet.transform;
		EnemyFireControl fire = enemy.AddComponent<EnemyFireControl>();
		fire.status = status;
		fire.enemyFire = Make("EnemyFire", new Vector3(0, 0.5f, 34.5f), enemy.transform);

		GeneratePoints generator = new GameObject("DeerGenerator").AddComponent<GeneratePoints>();
		// Five points in a row at z = 20 with x = 10 * i - 20, running from -20 for i = 0 to 20
		// for i = 4.
		generator.generatingPoints = Enumerable.Range(0, 5).Select(i => Make("GeneratingPoint" + i, new Vector3(10 * i - 20, 0, 20), generator.transform).transform).ToArray();
		// Two rows of three: row r lies at z = 25 + 10 * r with x = -15, 0 and 15, so
		// PatrolPoint12 is at (15, 0, 35).
		generator.patrolPoints = Enumerable.Range(0, 2).Select(r => new GeneratePoints.PatrolPoints {
			points = Enumerable.Range(0, 3).Select(i => Make("PatrolPoint" + r + i, new Vector3(15 * i - 15, 0, 25 + 10 * r), generator.transform).transform).ToArray()
		}).ToArray();
		generator.walkAnimationList = new[] { Named<AnimationClip>("walk"), Named<AnimationClip>("trot") };
		generator.runAnimationList = new[] { Named<AnimationClip>("gallop") };
		GameObject deer = Engine.Prefab(new GameObject("Deer"));
		deer.tag = "stag";
		deer.AddComponent<PatrolBehavior>();
		deer.AddComponent<Animation>();
		generator.generateObject = deer;
		generator.secondGenerateObject = Make("SecondHerd", new Vector3(0, 0, 40));
		generator.secondGenerateObject.SetActive(false);

		GeneratePerachuteEnemies parachutes = new GameObject("ParachuteEnemies").AddComponent<GeneratePerachuteEnemies>();
		for (int i = 1; i <= 12; i++) {
			GameObject parachute = Make("ParachuteEnemy" + i, new Vector3(3 * i - 20, 30, 30));
			parachute.AddComponent<Animation>();
			parachute.SetActive(false);
			// Each of the twelve objects goes by reflection into the public field enemy1 to
			// enemy12, hanging at y = 30 from x = -17 to x = 16, all inactive.
			typeof(GeneratePerachuteEnemies).GetField("enemy" + i).SetValue(parachutes, parachute);
		}

		GameObject hud = new GameObject("HUD");
		hud.AddComponent<AudioSource>();
		HealthBar bar = hud.AddComponent<HealthBar>();
		bar.sking = Skin("EnergyBack", "EnergyFront");
		bar.EnergyLowsound = new GameObject("EnergyLowSound");
		bar.EnergyLowsound.AddComponent<AudioSource>();
		hud.AddComponent<GameController>().playerHited = Named<Texture2D>("PlayerHit");
		GameObject clock = new GameObject("Clock");
		clock.AddComponent<GUIText>();
		Timer timer = clock.AddComponent<Timer>();
		timer.style = Style("TimeLabel");
		timer.style.normal.textColor = new Color(1, 1, 1, 1);
		GameObject pause = new GameObject("PauseMenu");
		pause.AddComponent<AudioSource>();
		restart menu = pause.AddComponent<restart>();
		menu.soundStyle = Style("Sound");
		menu.restartStyle = Style("Restart");
		menu.bgbox = Named<Texture>("PauseBox");
		menu.a = Named<Texture>("RestartLevel");
		menu.resume = Named<Texture>("Resume");
		menu.mainmenu = Named<Texture>("MainMenu");
		new GameObject("Ambience").AddComponent<AudioSource>().Play();

		GameObject route = Make("Route", new Vector3(50, 0, -10));
		route.AddComponent<arrowWP>();
		for (int i = 0; i < 4; i++) {
			// i / 2 picks the column and (i + 1) / 2 % 2 the row, giving (60, 0, 0), (60, 0, 10),
			// (70, 0, 10) and (70, 0, 0), the corners of a square in child order.
			Make("Waypoint" + i, new Vector3(60 + 10 * (i / 2), 0, 10 * ((i + 1) / 2 % 2)), route.transform);
		}
		followWayPoint follower = Make("Follower", new Vector3(45, 0, -5)).AddComponent<followWayPoint>();
		follower.spawnPoints = route.transform;
		follower.hiz = 5;
		Make("Arrow", new Vector3(50, 0, -30)).AddComponent<arrowWayPoint>().spawnPoints = route.transform;
	}
}
