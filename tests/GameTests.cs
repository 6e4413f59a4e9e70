using System;
using System.Linq;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one running scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests {
	// The bottom-left corner seen by a camera at the origin, of orthographic size 10, on 1024 x 768.
	const float left = -40f / 3, bottom = -10;

	/// <summary>
	/// Xunit makes a new instance for each test, so this runs before every one. LoadLevel(0) drops
	/// the objects and repeating invokes that the last test left behind. GUI.typed, GUI.clicked and
	/// Input.released need no reset here, because each frame clears them at its end.
	/// </summary>
	public GameTests() {
		Application.LoadLevel(0);
		PlayerPrefs.DeleteAll();
		Input.held.Clear();
		Input.axes.Clear();
	}

	static GameObject View(string tag) {
		GameObject view = new GameObject(tag);
		view.AddComponent<Camera>().orthographicSize = 10;
		view.transform.position = new Vector3(0, 0, -10);
		return view;
	}

	static void Cameras() {
		View("MainCamera");
		View("DudesonCamera");
	}

	/// <summary>
	/// A collider is a box sized by localScale, so these bodies are 1 x 1 m. With prefab set, the
	/// body stays out of the scene until it is instantiated.
	/// </summary>
	static GameObject Body(string tag, float x, float y, bool prefab = false) {
		GameObject body = new GameObject(tag, prefab);
		body.transform.position = new Vector3(x, y, 0);
		body.AddComponent<Rigidbody>();
		body.AddComponent<Collider>();
		return body;
	}

	static Material Paint(string name) => new Material { name = name };

	/// <summary>
	/// This dudeson goes straight into the running scene, so tests can move it by hand without
	/// firing the cannon. White is its starting paint; the tests look for silver, gold, red and
	/// blue to see a change.
	/// </summary>
	static DudesonController Dudeson(float x, float y) {
		GameObject ball = Body("Dudeson", x, y);
		ball.AddComponent<Renderer>().material = Paint("white");
		DudesonController dudeson = ball.AddComponent<DudesonController>();
		dudeson.positionMaterials = new[] { Paint("silver"), Paint("gold") };
		dudeson.collisionMaterials = new[] { Paint("red"), Paint("blue") };
		return dudeson;
	}

	static void Frames(int count) {
		for (int i = 0; i < count; i++) Scene.Frame();
	}

	/// <summary>
	/// Reads keys score0 to score4. A missing key reads as 0.
	/// </summary>
	static int[] Scores() => Enumerable.Range(0, 5).Select(i => PlayerPrefs.GetInt("score" + i)).ToArray();

	[Theory]
	[InlineData("Easy", 1)]
	[InlineData("Medium", 2)]
	[InlineData("Hard", 3)]
	public void MenuGreetsAndEachButtonLoadsItsLevel(string button, int level) {
		View("MainCamera").AddComponent<MainMenuController>();
		Scene.Frame();
		// drawn[0] is the greeting. The field and the three buttons follow it in draw order.
		Assert.StartsWith("Welcome to ", GUI.drawn[0]);
		Assert.Equal(new[] { "Enter Username", "Easy", "Medium", "Hard" }, GUI.drawn.Skip(1));
		GUI.clicked = button;
		Scene.Frame();
		// The click counts for this one frame only, and loading the level only sets loadedLevel.
		Assert.Equal(level, Application.loadedLevel);
	}

	[Fact]
	public void MenuCutsALongNameTo25AndStoresItForTheLevel() {
		View("MainCamera").AddComponent<MainMenuController>();
		// Thirty characters are typed, and only the first 25 are stored.
		GUI.typed = new string('a', 30);
		Scene.Frame();
		Assert.Equal(new string('a', 25), PlayerPrefs.GetString("Player"));
	}

	[Fact]
	public void BarrelStartsAt10Point1AndTurnsWithTheVerticalAxis() {
		Transform barrel = new GameObject().transform;
		barrel.gameObject.AddComponent<CannonBarrelRotatorController>();
		Scene.Frame();
		// This first frame runs Start and one Update while the axis is still 0.
		Assert.Equal(10.1f, barrel.localEulerAngles.z, 3);
		Input.axes["Vertical"] = 1;
		Scene.Frame();
		// 15 degrees a second, 0.3 a frame
		Assert.Equal(10.4f, barrel.localEulerAngles.z, 3);
	}

	[Fact]
	public void AimIsKeptBetween2And70() {
		Transform barrel = new GameObject().transform;
		barrel.gameObject.AddComponent<CannonBarrelRotatorController>();
		Input.axes["Vertical"] = 1;
		// At 0.3 degrees a frame, 300 frames turn 90 degrees, which is more than the whole span,
		// so each bound is surely reached.
		Frames(300);
		Assert.Equal(70, barrel.localEulerAngles.z, 3);
		Input.axes["Vertical"] = -1;
		Frames(300);
		Assert.Equal(2, barrel.localEulerAngles.z, 3);
	}

	/// <summary>
	/// A barrel at (1, 2) turned 30 degrees, loaded with a 1000 kg prefab dudeson.
	/// </summary>
	static CannonBarrelController Cannon() {
		Cameras();
		GameObject barrel = new GameObject();
		barrel.transform.position = new Vector3(1, 2, 0);
		barrel.transform.Rotate(0, 0, 30);
		CannonBarrelController cannon = barrel.AddComponent<CannonBarrelController>();
		cannon.dudeson = Body("Dudeson", 0, 0, prefab: true).rigidbody;
		cannon.dudeson.mass = 1000;
		return cannon;
	}

	/// <summary>
	/// Space is held for that many frames and then let go, so the next frame no longer sees it.
	/// </summary>
	static void Charge(int frames) {
		Input.held.Add("space");
		Frames(frames);
		Input.held.Clear();
	}

	static void Release() {
		Input.released.Add("space");
		Scene.Frame();
	}

	[Fact]
	public void HeldSpaceChargesAndReleaseFiresOneDudesonAlongTheBarrel() {
		Cannon();
		Charge(50);
		// Fifty frames make 1 s of charge, shown as 33%, which puts the full charge at 3 s.
		Assert.Equal("Force: 33%", GUI.drawn[0]);
		Release();
		GameObject ball = GameObject.FindGameObjectWithTag("Dudeson");
		// The shot starts at the barrel's position. The exact values show that no physics step has
		// run on the copy yet, so gravity has not touched its velocity.
		Assert.Equal(1, ball.transform.position.x);
		Assert.Equal(2, ball.transform.position.y);
		// 1 s of charge: 100000 along the barrel on 1000 kg, for one 0.02 s step
		Assert.Equal(2 * Math.Cos(Math.PI / 6), ball.rigidbody.velocity.x, 3);
		Assert.Equal(2 * Math.Sin(Math.PI / 6), ball.rigidbody.velocity.y, 3);
	}

	[Fact]
	public void ChargeFallsBackAfter3SecondsAndDropsTo0WhenSpaceIsNotHeld() {
		Cannon();
		// Two hundred frames are 4 s. Full charge comes at 3 s, then the charge falls back by 1 s:
		// 2/3 shows as 67%.
		Charge(200);
		Assert.Equal("Force: 67%", GUI.drawn[0]);
		// One frame without space drops the charge to 0. One held frame then adds only 0.02 s,
		// which still shows as 0%.
		Scene.Frame();
		Charge(1);
		Assert.Equal("Force: 0%", GUI.drawn[0]);
	}

	[Fact]
	public void CannonFiresOnlyOnce() {
		Cannon();
		Charge(10);
		Release();
		// The first shot is removed, so a second shot would be the only Dudeson the find could
		// see.
		UnityEngine.Object.Destroy(GameObject.FindGameObjectWithTag("Dudeson"));
		Charge(10);
		Release();
		Assert.Null(GameObject.FindGameObjectWithTag("Dudeson"));
	}

	[Fact]
	public void FlightIsFollowedMeasuredAndMarkedByTheFloor() {
		Cameras();
		// The floor's top edge is at -9 + 2 / 2 = -8.
		GameObject floor = Body("Floor", 0, -9);
		floor.rigidbody.isKinematic = true;
		floor.transform.localScale = new Vector3(1000, 2, 1);
		DudesonController ball = Dudeson(0, -5);
		// Kinematic, so Step never moves the ball, and the test places it by hand.
		ball.rigidbody.isKinematic = true;
		Scene.Frame();
		Assert.Null(GameObject.FindGameObjectWithTag("MainCamera"));
		// This label's screen place is kept so the test can check it stays put while the camera
		// follows.
		Rect label = GUI.places[0];
		ball.transform.position = new Vector3(12.5f, -7, 0);
		Scene.Frame();
		Vector3 eye = GameObject.FindGameObjectWithTag("DudesonCamera").transform.position;
		Assert.Equal((12.5f, 0.5f), (eye.x, eye.y));
		Assert.Equal("Distance travelled: 12m", GUI.drawn[0]);
		Assert.Equal(label, GUI.places[0]);
		// The ball's bottom edge at -8.5 now overlaps the floor's top at -8, so OnCollisionEnter
		// reaches both objects this frame.
		ball.transform.position = new Vector3(12.5f, -8, 0);
		Scene.Frame();
		Assert.Equal(-0.1f, ball.collider.material.bounciness, 5);
		Assert.Equal(0.85f, ball.rigidbody.angularDrag, 5);
		Assert.Contains(ball.renderer.material, ball.collisionMaterials);
	}

	[Fact]
	public void PositionMaterialsComeAt20And50MetresEvenWhenAStepPassesThem() {
		Cameras();
		DudesonController ball = Dudeson(0, 0);
		ball.rigidbody.isKinematic = true;
		Scene.Frame();
		ball.transform.position.x = 19.5f;
		Scene.Frame();
		Assert.Equal("white", ball.renderer.material.name);
		ball.transform.position.x = 20.5f;
		Scene.Frame();
		Assert.Equal("silver", ball.renderer.material.name);
		ball.transform.position.x = 49.5f;
		Scene.Frame();
		// A jump from 49.5 to 51.5 passes 50 in a single step. Gold must still come.
		ball.transform.position.x = 51.5f;
		Scene.Frame();
		Assert.Equal("gold", ball.renderer.material.name);
	}

	[Fact]
	public void DudesonAndObstacleStopEachOther() {
		Cameras();
		// The boxes touch once the centres are less than 1 m apart. At 100 m/s the ball moves 2 m
		// a frame: at x 2 the gap is 1.5 m, and at x 4 it is 0.5 m, so the overlap comes on the
		// second frame. Both bodies fall alike, so their heights stay level.
		GameObject obstacle = Body("Obstacle", 3.5f, 0);
		obstacle.AddComponent<ObstaclesController>();
		DudesonController ball = Dudeson(0, 0);
		ball.rigidbody.velocity = new Vector3(100, 0, 0);
		Frames(3);
		Assert.True(ball.rigidbody.isKinematic);
		Assert.True(obstacle.rigidbody.isKinematic);
	}

	[Fact]
	public void CollisionsWithOtherTagsAreIgnored() {
		Cameras();
		DudesonController ball = Dudeson(0, 0);
		// Each untagged body overlaps one of the tagged ones: the one at 0 sits on the ball and
		// the one at 100 sits on the obstacle. The ball and the obstacle are 100 m apart and never
		// meet.
		GameObject obstacle = Body("Obstacle", 100, 0);
		obstacle.AddComponent<ObstaclesController>();
		Body("Untagged", 0, 0).rigidbody.isKinematic = true;
		Body("Untagged", 100, 0).rigidbody.isKinematic = true;
		Scene.Frame();
		Assert.False(ball.rigidbody.isKinematic);
		Assert.Equal(0, ball.collider.material.bounciness);
		Assert.Equal("white", ball.renderer.material.name);
		Assert.False(obstacle.rigidbody.isKinematic);
	}

	[Fact]
	public void ClosingTheLevelMergesTheDistanceIntoTheTopFiveInDescendingOrder() {
		Cameras();
		// The saved scores run 10 up to 50 under score0 to score4. The result must be the top five
		// in descending order, with 25 merged in and 10 dropped.
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("score" + i, 10 * (i + 1));
		DudesonController ball = Dudeson(0, 0);
		ball.rigidbody.isKinematic = true;
		Scene.Frame();
		ball.transform.position.x = 25.5f;
		Scene.Frame();
		// LoadLevel sends OnBecameInvisible to every rendered object before it clears the scene,
		// and the white dudeson has a renderer, so the merge happens during this call.
		Application.LoadLevel(4);
		Assert.Equal(new[] { 50, 40, 30, 25, 20 }, Scores());
	}

	[Fact]
	public void HighScoresShowTheSavedScores() {
		for (int i = 0; i < 5; i++) PlayerPrefs.SetInt("score" + i, 50 - 10 * i);
		View("MainCamera").AddComponent<HighScoresController>();
		Scene.Frame();
		Assert.Equal(new[] { "1. 50m", "2. 40m", "3. 30m", "4. 20m", "5. 10m" }, GUI.drawn);
	}

	[Fact]
	public void HighScoresWriteZerosWhenNoneAreSavedAndShowThemOnTheNextPass() {
		View("MainCamera").AddComponent<HighScoresController>();
		// The first pass only writes zeros and draws nothing. The second pass reads them back and
		// shows them.
		Scene.Frame();
		Assert.Empty(GUI.drawn);
		Assert.True(PlayerPrefs.HasKey("score4"));
		Assert.Equal(new int[5], Scores());
		Scene.Frame();
		Assert.Equal(new[] { "1. 0m", "2. 0m", "3. 0m", "4. 0m", "5. 0m" }, GUI.drawn);
	}

	[Fact]
	public void GeneratorSpawnsObstaclesAheadAndCountsThem() {
		Cameras();
		ObstaclesGenerator generator = new GameObject().AddComponent<ObstaclesGenerator>();
		GameObject prefab = Body("Obstacle", 0, 0, prefab: true);
		prefab.AddComponent<ObstaclesController>();
		generator.obstacle = prefab.rigidbody;
		while (GameObject.FindGameObjectWithTag("Obstacle") == null) Scene.Frame();
		Vector3 place = GameObject.FindGameObjectWithTag("Obstacle").transform.position;
		// The first obstacle lands 41 to 60 m right of the view's left edge, 3 m above its bottom,
		// with a small margin for float error.
		Assert.InRange(place.x, left + 41 - 0.001f, left + 60 + 0.001f);
		Assert.Equal(bottom + 3, place.y, 3);
		Assert.Equal("Number of obstacles: 1", GUI.drawn[0]);
		Rect label = GUI.places[0];
		// The camera moves far away, yet the counter stays at the same pixels.
		GameObject.FindGameObjectWithTag("DudesonCamera").transform.position = new Vector3(100, 20, -10);
		Scene.Frame();
		Assert.Equal(label, GUI.places[0]);
		// 100 s more: 1000 chances of one in five, 200 expected, 12.6 either way
		Frames(5000);
		Assert.InRange(int.Parse(GUI.drawn[0].Split(": ")[1]), 150, 250);
	}

	[Fact]
	public void FirstSlabStopsTheDudesonAndTheSecondLetsItGoAndEachHitBouncesASlabOnce() {
		Cameras();
		GameObject first = Body("FirstSlab", 0, 0), second = Body("Untagged", 0, 0);
		first.AddComponent<FirstSlabController>();
		second.AddComponent<SecondSlabController>();
		first.rigidbody.isKinematic = second.rigidbody.isKinematic = true;
		Scene.Frame();
		Vector3 a = first.transform.position, b = second.transform.position;
		// Start places both slabs relative to the view's bottom-left corner, 10 m apart and at z
		// 1.
		Assert.Equal((left + 20, bottom + 6, 1f), (a.x, a.y, a.z));
		Assert.Equal((left + 30, bottom + 6, 1f), (b.x, b.y, b.z));
		first.rigidbody.isKinematic = second.rigidbody.isKinematic = false;
		first.rigidbody.mass = second.rigidbody.mass = 90000;
		// The ball starts on the first slab so that the two overlap in the next step.
		DudesonController ball = Dudeson(a.x, a.y);
		Scene.Frame();
		Assert.True(ball.rigidbody.isKinematic);
		// The first slab now sits on the second. The ball is 10 m away and touches neither, yet
		// the frame lets it go.
		first.transform.position = b;
		Scene.Frame();
		Assert.False(ball.rigidbody.isKinematic);
		// one push of 2 m/s up each, less what gravity took since
		Scene.Frame();
		// Each slab's upward velocity is 2 m/s less 0.196 m/s for every gravity step since, so a
		// value between 1 and 2 shows exactly one push.
		Assert.InRange(first.rigidbody.velocity.y, 1, 2);
		Assert.InRange(second.rigidbody.velocity.y, 1, 2);
	}

	[Fact]
	public void SceneryIsPlacedAtTheBottomLeftCorner() {
		Cameras();
		GameObject background = new GameObject(), floor = new GameObject(), cannon = new GameObject();
		background.AddComponent<Renderer>().material = Paint("sky");
		background.AddComponent<BackgroundController>();
		floor.AddComponent<Renderer>().material = Paint("grass");
		floor.AddComponent<FloorController>();
		cannon.AddComponent<CannonController>();
		Scene.Frame();
		Vector3 place = background.transform.position;
		Vector2 tiles = background.transform.renderer.material.mainTextureScale;
		// Start moves the background to the corner and sets its tiling. The floor sits 1 m higher,
		// and the cannon sits 5 m in each way, scaled to 6 x 6.
		Assert.Equal((left, bottom, 2250f, 4500f), (place.x, place.y, tiles.x, tiles.y));
		place = floor.transform.position;
		tiles = floor.transform.renderer.material.mainTextureScale;
		Assert.Equal((left, bottom + 1, 6000f, 2f / 15), (place.x, place.y, tiles.x, tiles.y));
		place = cannon.transform.position;
		Vector3 size = cannon.transform.localScale;
		Assert.Equal((left + 5, bottom + 5, 6f, 6f), (place.x, place.y, size.x, size.y));
	}
}
