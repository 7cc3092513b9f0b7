/*
 * Drives the game's scenes frame by frame through the static Engine and checks what a player would
 * see: menus and ads, deer spawning, the countdown, pausing and sound, the energy bar, the
 * soldier's firing, waypoint movers, gizmos and level unlocking. Each test builds a scene with
 * Scenes, advances it with Engine.Step, Run or RunUntil, injects clicks or key presses, and then
 * reads logged draw calls, Global and PlayerPrefs values or component fields. The constructor
 * resets the shared static values before every test.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, through the example's scenes, then the rules that the jobs rest on.
// The engine's state is static: each test starts from an empty scene and the game's first state.
public class JobTests {
	/// <summary>
	/// Resets every static value a test here can change, so no result depends on the order the
	/// tests ran in; a restart.isPause left true, for example, would keep the next test's soldier
	/// idle.
	/// </summary>
	public JobTests() {
		Engine.Clear();
		Engine.log.Clear();
		Engine.quit = false;
		Global.attack = Global.isSucess = Global.attackOnPlayer = Global.selectGuns = Global.perachute = Global.adbuddzibool = false;
		Global.enemyCounter = 0;
		restart.isPause = false;
		HealthBar.curHealth = 100;
		GameController.hitedTime = -2;
		PlayerPrefs.DeleteAll();
	}

	/// <summary>
	/// Steps until the summed deltaTime reaches seconds, so any positive value steps at least once
	/// and may end up to a frame past it; timing checks therefore use margins such as 6.1 or 1.9
	/// seconds.
	/// </summary>
	static void Run(float seconds) {
		for (float t = 0; t < seconds; t += Time.deltaTime) {
			Engine.Step();
		}
	}

	/// <summary>
	/// Tests done before each step and stops at the first frame it holds, leaving the scene there;
	/// if seconds run out first, the final assert fails the test.
	/// </summary>
	static void RunUntil(Func<bool> done, float seconds) {
		for (float t = 0; t < seconds && !done(); t += Time.deltaTime) {
			Engine.Step();
		}
		Assert.True(done());
	}

	static T Find<T>(string name) where T : Component { return GameObject.Find(name).GetComponent<T>(); }

	static GameObject[] Deer() { return GameObject.FindGameObjectsWithTag("stag"); }

	/// <summary>
	/// The extra step lets the zero-delay destructions take effect before the next count or level
	/// check.
	/// </summary>
	static void ClearDeer() {
		foreach (GameObject deer in Deer()) {
			UnityEngine.Object.Destroy(deer, 0);
		}
		Engine.Step();
	}

	/// <summary>
	/// Matches by prefix, so a test can check a draw call without its trailing arguments.
	/// </summary>
	static bool Drawn(string start) { return Engine.drawn.Any(d => d.StartsWith(start)); }

	[Fact]
	public void MainMenuShowsAnAdAndItsButtonsWork() {
		// Clicks are screen coordinates: the two lower buttons each log an OpenURL, the top one
		// loads level 1, and Step returns true on the frame a level loads.
		Scenes.Menu();
		int ads = StartAppWrapper.shown;
		Engine.Step();
		Assert.Equal(ads + 1, StartAppWrapper.shown);
		Engine.Click(150, 380);
		Engine.Step();
		Engine.Click(150, 470);
		Engine.Step();
		Assert.Equal(2, Engine.log.Count(l => l.StartsWith("OpenURL https://play.google.com/")));
		Engine.Click(150, 280);
		Assert.True(Engine.Step());
		Assert.Equal(1, Application.loadedLevel);
	}

	[Fact]
	public void EscapeShowsAnAdAndTheExitDialog() {
		Scenes.Menu();
		Engine.Step();
		int ads = StartAppWrapper.shown;
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.Equal(ads + 1, StartAppWrapper.shown);
		// While the exit dialog is drawn the menu's Play button is not; the click at 700,400
		// dismisses it and the one at 120,400 quits.
		Assert.True(Drawn("DrawTexture ExitDialog"));
		Assert.False(Drawn("Button Play"));
		Engine.Click(700, 400);
		Engine.Step();
		Engine.Step();
		Assert.True(Drawn("Button Play"));
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Engine.Click(120, 400);
		Engine.Step();
		Assert.True(Engine.quit);
	}

	[Fact]
	public void DeerComeEverySevenSecondsAndWalkTheirRoute() {
		Scenes.Game();
		Engine.Step();
		// The first deer spawns on the first step; one second later it is about one unit nearer
		// its first patrol point, compared to one decimal place.
		GameObject deer = Assert.Single(Deer());
		Vector3 start = deer.transform.position;
		Assert.Contains(start.x, new[] { -20f, -10f });
		PatrolBehavior walk = deer.GetComponent<PatrolBehavior>();
		Vector3 target = walk.patrolPoints[0].position;
		Run(1);
		Assert.Contains(deer.GetComponent<Animation>().playing, new[] { "walk", "trot" });
		Assert.Equal(Vector3.Distance(start, target) - 1, Vector3.Distance(deer.transform.position, target), 1);
		// With the first second this makes 7.1 seconds, just past the seven-second gap before the
		// second deer.
		Run(6.1f);
		Assert.Equal(2, Deer().Length);
	}

	[Fact]
	public void TimerCountsDownTurnsRedAndEndsInGameOverWhileDeerRemain() {
		Scenes.Game();
		Engine.Step();
		// One frame in, the clock already shows 29 in white.
		Assert.True(Drawn("Label Time Left: 29 RGBA(1, 1, 1, 1)"));
		Run(24.5f);
		Assert.Equal(Color.red, Find<Timer>("Clock").style.normal.textColor);
		bool shown = false, hidden = false;
		// Sixty frames near the end must include frames with and without the label, so the text
		// blinks.
		for (int i = 0; i < 60; i++) {
			Engine.Step();
			shown |= Drawn("Label Time Left");
			hidden |= !Drawn("Label Time Left");
		}
		Assert.True(shown && hidden);
		// About 31.5 seconds have passed in all, past the 30-second limit, and deer are still
		// there.
		Run(6);
		Assert.Equal("GameOverScene", Application.loadedLevelName);
	}

	[Fact]
	public void EscapePausesTheGameUntilAMenuButton() {
		Scenes.Game();
		Run(1);
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Assert.True(restart.isPause);
		Transform enemy = GameObject.Find("Enemy").transform;
		Vector3 at = enemy.position;
		// Eight paused seconds would bring another deer if spawning ran; the soldier also keeps
		// its place and idles.
		Run(8);
		Assert.Single(Deer());
		Assert.Equal(at, enemy.position);
		Assert.Equal("idle", enemy.animation.playing);
		Assert.True(Drawn("DrawTexture PauseBox"));
		// Resume sits at 400,350; restart at 620,430 reloads "game" and clears the pause, and
		// 250,430 loads "mainMenu".
		Engine.Click(400, 350);
		Engine.Step();
		Assert.False(restart.isPause);
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Engine.Click(620, 430);
		Assert.True(Engine.Step());
		Assert.Equal("game", Application.loadedLevelName);
		Assert.False(restart.isPause);
		Scenes.Game();
		Engine.Press(KeyCode.Escape);
		Engine.Step();
		Engine.Click(250, 430);
		Assert.True(Engine.Step());
		Assert.Equal("mainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void SoundButtonStopsAndPlaysEveryAudioSourceAndRestartReloads() {
		Scenes.Game();
		Engine.Step();
		AudioSource music = Find<AudioSource>("PauseMenu");
		Assert.True(music.loop && music.isPlaying);
		// The sources are taken before the first click, so the same set is checked when sound goes
		// off and back on.
		AudioSource[] sources = UnityEngine.Object.FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
		Engine.Click(870, 110);
		Engine.Step();
		Assert.DoesNotContain(sources, s => s.isPlaying);
		Engine.Click(870, 110);
		Engine.Step();
		Assert.All(sources, s => Assert.True(s.isPlaying));
		Engine.Click(770, 110);
		Assert.True(Engine.Step());
		Assert.Equal("game", Application.loadedLevelName);
	}

	[Fact]
	public void EnergyBarDrainsUnderAttackAndEndsTheGameBelowZero() {
		Scenes.Game();
		Engine.Step();
		HealthBar bar = Find<HealthBar>("HUD");
		Assert.True(Drawn("Box EnergyFront (0, 0, 200, 32)"));
		Global.attackOnPlayer = true;
		Engine.Step();
		// With no level selected each step under attack drains 0.05 from the 200-long bar.
		Assert.Equal(199.95f, bar.healthBarLength, 3);
		// After the next drain the length is 189.96, where the low-energy sound is expected.
		bar.healthBarLength = 190.01f;
		Engine.Step();
		Assert.True(Find<AudioSource>("EnergyLowSound").isPlaying);
		int ads = AdBuddizBinding.shown;
		// 0.01 minus 0.05 goes below zero: health becomes 0, Global.attack is set and one more ad
		// is shown.
		bar.healthBarLength = 0.01f;
		Engine.Step();
		Assert.Equal(0, HealthBar.curHealth);
		Assert.True(Global.attack);
		Assert.Equal(ads + 1, AdBuddizBinding.shown);
	}

	[Fact]
	public void SoldierRunsInAndFiresAtThePlayer() {
		Scenes.Game();
		GameObject enemy = GameObject.Find("Enemy");
		Animation clip = enemy.GetComponent<Animation>();
		Engine.Step();
		Assert.Equal("run", clip.playing);
		RunUntil(() => clip.playing == "fire", 5);
		// The soldier stops running at about z 30, matching the red gizmo sphere's radius of 30;
		// the blue one has 40.
		Assert.InRange(enemy.transform.position.z, 29.9f, 30.05f);
		Assert.Single(UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)));
		Engine.DrawGizmos();
		Assert.Contains(Engine.gizmos, g => g.StartsWith("DrawWireSphere RGBA(0, 0, 1, 1)") && g.EndsWith(" 40"));
		Assert.Contains(Engine.gizmos, g => g.StartsWith("DrawWireSphere RGBA(1, 0, 0, 1)") && g.EndsWith(" 30"));
	}

	[Fact]
	public void AnEnemyBulletThatReachesThePlayerShowsTheHit() {
		Scenes.Game();
		RunUntil(() => Global.attackOnPlayer, 5);
		// hitedTime records the frame of the hit.
		Assert.Equal(Time.time, GameController.hitedTime);
		Assert.True(Drawn("DrawTexture PlayerHit"));
	}

	[Fact]
	public void EnemyFireIsOnOnlyWhileThePlayerIsUnderAttack() {
		Scenes.Game();
		GameObject fire = GameObject.Find("EnemyFire");
		Engine.Step();
		Assert.False(fire.activeSelf);
		Global.attackOnPlayer = true;
		Engine.Step();
		Assert.True(fire.activeSelf);
		// Pause and Global.attack each turn the fire effect off even while attackOnPlayer stays
		// true.
		restart.isPause = true;
		Engine.Step();
		Assert.False(fire.activeSelf);
		restart.isPause = false;
		Global.attack = true;
		Engine.Step();
		Assert.False(fire.activeSelf);
	}

	[Theory]
	[InlineData(2, 4)]
	[InlineData(3, 12)]
	public void ParachuteEnemiesComeOnceThePlayerIsUnderAttack(int level, int count) {
		PlayerPrefs.SetInt("selectedLevel", level);
		Scenes.Game();
		Engine.Step();
		Global.attackOnPlayer = true;
		// Level 2 drops 4 parachute enemies and level 3 all 12 within 4.1 seconds of the attack
		// starting.
		Run(4.1f);
		Assert.Equal(count, Enumerable.Range(1, 12).Count(i => GameObject.Find("ParachuteEnemy" + i) != null));
		Assert.True(Global.perachute);
	}

	[Fact]
	public void FollowerStepsToEachWaypointInTurnAndWraps() {
		Scenes.Game();
		Transform follower = GameObject.Find("Follower").transform;
		Transform[] route = GameObject.Find("Route").transform.GetComponentsInChildren<Transform>();
		Vector3 start = follower.position;
		Engine.Step();
		// The follower moves 0.2 units per step straight toward the first waypoint.
		Assert.Equal(0.2f, Vector3.Distance(start, follower.position), 3);
		Assert.Equal(0.2f, Vector3.Distance(start, route[0].position) - Vector3.Distance(follower.position, route[0].position), 3);
		for (int i = 0; i < route.Length; i++) {
			follower.position = route[i].position;
			Engine.Step();
			Engine.Step();
			// The modulo wraps the last waypoint back to the first, so the route loops.
			Vector3 next = route[(i + 1) % route.Length].position;
			Assert.Equal(1, Vector3.Dot(follower.forward, (next - follower.position).normalized), 3);
		}
	}

	[Fact]
	public void ArrowTurnsToItsWaypointTakesTheNextWithinTenUnitsAndStays() {
		Scenes.Game();
		Transform arrow = GameObject.Find("Arrow").transform;
		Engine.Step();
		Assert.Equal(1, arrow.forward.z, 3);
		arrow.position = new Vector3(50, 0, -15);
		Engine.Step();
		Engine.Step();
		// The arrow only turns: two steps later its position is unchanged and it faces (60, 0, 0).
		Assert.Equal(new Vector3(50, 0, -15), arrow.position);
		Assert.Equal(1, Vector3.Dot(arrow.forward, (new Vector3(60, 0, 0) - arrow.position).normalized), 3);
	}

	[Fact]
	public void RouteGizmosMarkEachPointAndJoinItToThePointBefore() {
		Scenes.Game();
		Engine.DrawGizmos();
		Assert.Equal(4, Engine.gizmos.Count(g => g.StartsWith("DrawSphere RGBA(0, 1, 0, 1)")));
		Assert.Contains("DrawSphere RGBA(0, 1, 0, 1) (70.0, 0.0, 0.0) 1", Engine.gizmos);
		// The yellow line joins each point, here (60, 0, 10), to the one before it, here (60, 0,
		// 0).
		Assert.Contains("DrawLine RGBA(1, 0.92, 0.016, 1) (60.0, 0.0, 10.0) (60.0, 0.0, 0.0)", Engine.gizmos);
	}

	[Theory]
	[InlineData(1, 6, 2)]
	[InlineData(2, 8, 2)]
	[InlineData(3, 10, 3)]
	[InlineData(4, 12, 2)]
	[InlineData(5, 12, 4)]
	[InlineData(6, 12, 2)]
	[InlineData(7, 14, 4)]
	[InlineData(8, 16, 2)]
	[InlineData(9, 18, 5)]
	[InlineData(10, 20, 2)]
	public void EachLevelHasItsDeerCountAndGeneratingPoints(int level, int count, int points) {
		PlayerPrefs.SetInt("selectedLevel", level);
		Scenes.Game();
		GeneratePoints generator = Find<GeneratePoints>("DeerGenerator");
		// With walkSpeed 0 each deer stays where it spawned, and the repeating invoke spawns one
		// per frame, so 2 × count frames are enough.
		generator.walkSpeed = 0;
		Engine.Step();
		generator.InvokeRepeating("WalkOnAtATime", 0, Time.deltaTime);
		Run(2 * count * Time.deltaTime);
		Assert.Equal(count, Deer().Length);
		// Spawn x runs from -20 in steps of 10, so 2 points give -20 and -10 and 5 points reach
		// 20.
		Assert.All(Deer(), d => Assert.InRange(d.transform.position.x, -20, 10 * points - 30));
		Assert.Equal(level == 9, generator.secondGenerateObject.activeSelf);
	}

	[Theory]
	[InlineData(2, 0.1f)]
	[InlineData(3, 0.1f)]
	[InlineData(4, 0.05f)]
	public void TheDrainDependsOnTheLevel(int level, float drain) {
		PlayerPrefs.SetInt("selectedLevel", level);
		Scenes.Game();
		Engine.Step();
		Global.attackOnPlayer = true;
		Engine.Step();
		// Levels 2 and 3 drain 0.1 per step and level 4 drains 0.05.
		Assert.Equal(200 - drain, Find<HealthBar>("HUD").healthBarLength, 3);
	}

	[Theory]
	[InlineData(2, 2, 3)]
	[InlineData(1, 3, 3)]
	public void ALevelWonWithTimeLeftUnlocksTheNextOnlyFromTheHighest(int selected, int unlocked, int after) {
		PlayerPrefs.SetInt("selectedLevel", selected);
		PlayerPrefs.SetInt("unlockLevel", unlocked);
		Scenes.Game();
		Engine.Step();
		// Clearing every deer with time left wins the level on the next step.
		ClearDeer();
		Assert.True(Engine.Step());
		Assert.Equal("SuccessScene", Application.loadedLevelName);
		// Winning level 2 with 2 unlocked raises unlockLevel to 3; winning level 1 with 3 unlocked
		// leaves it at 3.
		Assert.Equal(after, PlayerPrefs.GetInt("unlockLevel", 1));
	}

	[Fact]
	public void WithoutDeerTheLevelSucceedsInTheEnergyBarAndAtTheTimersEnd() {
		Scenes.Game();
		Engine.Step();
		ClearDeer();
		HealthBar bar = Find<HealthBar>("HUD");
		// A negative length sets neither flag even with no deer; a length of 100 sets
		// Global.isSucess alone.
		bar.healthBarLength = -1;
		bar.AddjustCurrentHealth(2);
		Assert.False(Global.attack || Global.isSucess);
		bar.healthBarLength = 100;
		bar.AddjustCurrentHealth(2);
		Assert.True(Global.isSucess);
		Assert.False(Global.attack);
		// A target time of 0.01 runs out within one step, so the success scene loads through the
		// clock as well.
		Find<Timer>("Clock").targetTime = 0.01f;
		Assert.True(Engine.Step());
		Assert.Equal("SuccessScene", Application.loadedLevelName);
	}

	[Fact]
	public void TheSoldierRestsAfterFifteenShotsAndReloadsFromItsStock() {
		Scenes.Game();
		EnemyController soldier = Find<EnemyController>("Enemy");
		soldier.transform.position = new Vector3(0, 0, 20);
		// The soldier fires from a full magazine of 30 down to 15, then holds for 1.9 seconds
		// before firing again within 3.2.
		RunUntil(() => soldier.currentBulletsInMagazine == 15, 10);
		Run(1.9f);
		Assert.Equal(15, soldier.currentBulletsInMagazine);
		Run(3.2f);
		Assert.True(soldier.currentBulletsInMagazine < 15);
		soldier.currentBulletsInMagazine = 0;
		soldier.totalBullets = 10;
		// With the magazine empty it takes the last 10 from totalBullets, plays "reload", and 1.9
		// seconds later holds 10.
		RunUntil(() => soldier.totalBullets == 0, 6);
		Assert.Equal("reload", soldier.animation.playing);
		Run(1.9f);
		Assert.Equal(10, soldier.currentBulletsInMagazine);
	}

	[Fact]
	public void TheSoldierFiresOnlyWhenItsMaskSeesThePlayer() {
		Scenes.Game();
		EnemyController soldier = Find<EnemyController>("Enemy");
		soldier.transform.position = new Vector3(0, 0, 20);
		GameObject wall = new GameObject("Wall");
		wall.transform.position = new Vector3(0, 0, 10);
		// The wall at z 10 stands between the soldier at z 20 and its target, so the magazine
		// stays full.
		wall.AddComponent<Collider>().radius = 2;
		Run(1);
		Assert.Equal(30, soldier.currentBulletsInMagazine);
		wall.layer = 8;
		// Clearing bit 8 from the mask lets the soldier see past the wall on layer 8, so firing
		// starts.
		soldier.mask.value = ~(1 << 8);
		Run(1);
		Assert.True(soldier.currentBulletsInMagazine < 30);
	}

	[Fact]
	public void TheSoldierIdlesOutOfRangeOrWhenThePlayerIsDeadAndDoesNothingDead() {
		Scenes.Game();
		GameObject enemy = GameObject.Find("Enemy");
		Animation clip = enemy.GetComponent<Animation>();
		// At z 41 the player is out of range, so the soldier idles in place.
		enemy.transform.position = new Vector3(0, 0, 41);
		Run(1);
		Assert.Equal("idle", clip.playing);
		Assert.Equal(41, enemy.transform.position.z);
		enemy.transform.position = new Vector3(0, 0, 35);
		HealthBar.curHealth = 0;
		Run(1);
		Assert.Equal("idle", clip.playing);
		HealthBar.curHealth = 100;
		enemy.GetComponent<Status>().hp = 0;
		// Clearing playing shows that a soldier with hp 0 starts no animation at all, and it also
		// stays at z 35.
		clip.playing = null;
		Run(1);
		Assert.Null(clip.playing);
		Assert.Equal(35, enemy.transform.position.z);
	}
}
