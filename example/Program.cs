// The host's part, as Unity would play the game: builds the menu, level and high-scores scenes in code
// with the stand-in in stubs/, sets the player's input from the arguments, runs frames and prints what
// the screen shows.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

static class Program {
	static int frames;

	/// <summary>
	/// Arguments are a name, a level button, then one pair of seconds for each round: UP for
	/// aiming, SPACE for charging. Each round plays the menu, the level and the high scores in
	/// turn. It returns 2 on bad usage or an unknown level. float.Parse throws on text that is not
	/// a number.
	/// </summary>
	static int Main(string[] args) {
		// Name and level plus at least one pair: for example, "Ann Easy 1.5 1" is four arguments
		// and makes one round.
		if (args.Length < 4 || args.Length % 2 != 0) {
			Console.Error.WriteLine("usage: NAME Easy|Medium|Hard UP SPACE [UP SPACE ...]");
			return 2;
		}
		for (int round = 2; round < args.Length; round += 2) {
			float up = float.Parse(args[round], CultureInfo.InvariantCulture), space = float.Parse(args[round + 1], CultureInfo.InvariantCulture);
			Console.WriteLine($"== Round {round / 2}");
			// This clears the last round's scene and sets loadedLevel to 0. The test on
			// loadedLevel below relies on that to see whether a click loaded a level.
			Application.LoadLevel(0);
			View("MainCamera").AddComponent<MainMenuController>();
			GUI.typed = args[0];
			GUI.clicked = args[1];
			Scene.Frame();
			Show("menu");
			if (Application.loadedLevel == 0) {
				Console.Error.WriteLine($"no level is called {args[1]}");
				return 2;
			}
			// The same layout is built whichever level was chosen.
			Level();
			frames = 0;
			// The sign sets the axis direction and the magnitude sets the time. For example, -0.5
			// holds Vertical at -1 for 25 frames.
			Input.axes["Vertical"] = Math.Sign(up);
			Play(Math.Abs(up));
			Input.axes.Clear();
			Input.held.Add("space");
			Play(space);
			Input.held.Clear();
			// Frame clears released after one frame, so the release counts once. The remaining
			// frames let the flight play out.
			Input.released.Add("space");
			Play(10);
			// Loading a level first sends OnBecameInvisible to rendered objects. The tests show
			// that this is when the distance is merged into the saved scores.
			Application.LoadLevel(4);
			View("MainCamera").AddComponent<HighScoresController>();
			Scene.Frame();
			Show("high scores");
		}
		return 0;
	}

	static void Play(float seconds) {
		// At 0.02 s a frame, 1.5 s makes 75 frames.
		for (int frame = 0; frame < Math.Round(seconds / Time.deltaTime); frame++) {
			Scene.Frame();
			// frames is reset once per round, so aiming, charging and flight share one clock, with
			// a line printed every 50 frames, that is, every second.
			if (++frames % 50 == 0) Show($"{frames / 50}s");
		}
	}

	static void Show(string when) {
		GameObject ball = GameObject.FindGameObjectWithTag("Dudeson");
		// The dudeson is a prefab kept out of the scene, so the search finds nothing until the
		// cannon has copied it in. Its material name shows its colour changes.
		string where = ball == null ? "" : $" | dudeson at ({ball.transform.position.x:0.0}, {ball.transform.position.y:0.0}), {ball.transform.renderer.material.name}";
		Console.WriteLine($"{when}: {string.Join(" | ", GUI.drawn)}{where}");
	}

	static GameObject View(string tag) {
		// At z -10, with orthographic size 10, the view is 20 m high and, on 1024 x 768, 26.7 m
		// wide.
		GameObject view = Thing(tag, 1, 1, null);
		view.transform.position = new Vector3(0, 0, -10);
		view.AddComponent<Camera>().orthographicSize = 10;
		return view;
	}

	static GameObject Thing(string tag, float width, float height, string paint, bool prefab = false) {
		GameObject thing = new GameObject(tag, prefab);
		thing.transform.localScale = new Vector3(width, height, 1);
		// With no paint, the object has no renderer, so LoadLevel sends it no OnBecameInvisible.
		if (paint != null) thing.AddComponent<Renderer>().material = new Material { name = paint };
		return thing;
	}

	static GameObject Body(string tag, float width, float height, string paint, bool prefab = false) {
		GameObject body = Thing(tag, width, height, paint, prefab);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		return body;
	}

	static Material[] Paints(params string[] names) => names.Select(name => new Material { name = name }).ToArray();

	/// <summary>The same layout for the three levels, on a view 26.7 m wide with its bottom-left corner
	/// at (-13.3, -10).</summary>
	static void Level() {
		View("MainCamera");
		View("DudesonCamera");
		Thing("Untagged", 1, 1, "sky").AddComponent<BackgroundController>();
		Body("Floor", 1, 2, "grass").AddComponent<FloorController>();
		Thing("Untagged", 1, 1, "iron").AddComponent<CannonController>();
		GameObject barrel = Thing("Untagged", 3, 1, "iron");
		barrel.transform.position = new Vector3(-8.3f, -4.5f, 0);
		barrel.AddComponent<CannonBarrelRotatorController>();
		GameObject ball = Body("Dudeson", 1, 1, "white", prefab: true);
		ball.rigidbody.mass = 1000;
		DudesonController dudeson = ball.AddComponent<DudesonController>();
		dudeson.positionMaterials = Paints("silver", "gold");
		dudeson.collisionMaterials = Paints("red", "blue");
		barrel.AddComponent<CannonBarrelController>().dudeson = ball.rigidbody;
		GameObject first = Body("FirstSlab", 4, 1, "wood"), second = Body("Untagged", 4, 1, "wood");
		first.AddComponent<FirstSlabController>();
		second.AddComponent<SecondSlabController>();
		// Kinematic bodies are skipped by the physics step, so the slabs stay where they are put
		// until this changes.
		first.rigidbody.isKinematic = second.rigidbody.isKinematic = true;
		GameObject obstacle = Body("Obstacle", 1, 2, "rock", prefab: true);
		obstacle.AddComponent<ObstaclesController>();
		Thing("Untagged", 1, 1, null).AddComponent<ObstaclesGenerator>().obstacle = obstacle.rigidbody;
	}
}
