/*
 * Runs the game as text: with no argument or "menu" it opens the menu scene, and any other
 * argument is stored as selectedLevel before the game scene opens. Each input line then steps
 * frames and prints what was drawn, queues a key or click for the next frame, or lists gizmos.
 */
using System;
using System.Globalization;
using UnityEngine;

// The host's part: builds the first scene, runs the frame loop and hands in the player's input.
bool menu = args.Length == 0 || args[0] == "menu";
if (!menu) {
	PlayerPrefs.SetInt("selectedLevel", int.Parse(args[0]));
}
Scenes.Load(Scenes.names[menu ? 0 : 1]);
string line;
while ((line = Console.ReadLine()) != null) {
	string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
	if (word.Length > 1 && word[0] == "wait") {
		// Steps frames of Time.deltaTime until the seconds are covered, so at 0.02 a frame "wait
		// 1" runs about 50 frames.
		for (float t = 0; t < float.Parse(word[1], CultureInfo.InvariantCulture); t += Time.deltaTime) {
			// Step reports a LoadLevel only after it has cleared the scene, so the named scene is
			// rebuilt here, and a name Scenes cannot build ends the run.
			if (Engine.Step() && !Scenes.Load(Application.loadedLevelName)) {
				Console.WriteLine(Application.loadedLevelName + " is not built here: the run ends");
				return;
			}
			if (Engine.quit) {
				return;
			}
		}
		// A plain text render: the GUI, then what moves in the scene.
		Engine.drawn.ForEach(d => Console.WriteLine("  " + d));
		foreach (Animation a in UnityEngine.Object.FindObjectsOfType(typeof(Animation))) {
			Console.WriteLine("  " + a.gameObject.name + " at " + a.transform.position + " " + a.playing);
		}
		// Every active Rigidbody counts as a bullet, and the bullet template is out of the scene,
		// so only its clones count.
		int bullets = UnityEngine.Object.FindObjectsOfType(typeof(Rigidbody)).Length;
		if (GameObject.Find("Player") != null) {
			Console.WriteLine("  " + bullets + " bullets in flight, enemy fire " + (GameObject.Find("EnemyFire") != null ? "on" : "off"));
		}
	} else if (word.Length > 1 && word[0] == "key" && Enum.TryParse(word[1], out KeyCode key)) {
		Engine.Press(key);
	} else if (word.Length > 2 && word[0] == "click") {
		Engine.Click(float.Parse(word[1], CultureInfo.InvariantCulture), float.Parse(word[2], CultureInfo.InvariantCulture));
	} else if (line.Trim() == "gizmos") {
		Engine.DrawGizmos();
		Engine.gizmos.ForEach(g => Console.WriteLine("  " + g));
	} else {
		Console.WriteLine("commands: wait SECONDS, key Escape, click X Y, gizmos");
	}
}
