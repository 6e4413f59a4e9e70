// Stand-in for the Unity engine, not Unity: input, GUI, saved preferences, level loading and the frame
// loop, with the public state that the host (the example or a test) sets and reads.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine {
	/// <summary>Keys and axes as the host sets them; released keys last one frame.</summary>
	public static class Input {
		public static readonly HashSet<string> held = new HashSet<string>(), released = new HashSet<string>();
		public static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
		public static bool GetKey(string name) => held.Contains(name);
		public static bool GetKeyUp(string name) => released.Contains(name);
		public static float GetAxis(string name) => axes.TryGetValue(name, out float value) ? value : 0;
	}

	/// <summary>Draws into <see cref="drawn"/>, the texts that the last OnGUI pass put on screen, and
	/// <see cref="places"/>, where each went in screen pixels. The host sets the text typed into a field
	/// and the button clicked, for one frame.</summary>
	public static class GUI {
		public static GUISkin skin;
		public static string typed, clicked;
		public static readonly List<string> drawn = new List<string>();
		public static readonly List<Rect> places = new List<Rect>();

		static void Draw(Rect position, string text) {
			drawn.Add(text);
			places.Add(position);
		}

		public static void Label(Rect position, string text) => Draw(position, text);

		public static string TextField(Rect position, string text, int maxLength) {
			text = typed ?? text;
			if (text.Length > maxLength) text = text.Substring(0, maxLength);
			Draw(position, text);
			return text;
		}

		public static bool Button(Rect position, string text) {
			Draw(position, text);
			return clicked == text;
		}
	}

	/// <summary>Kept in memory.</summary>
	public static class PlayerPrefs {
		static readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public static int GetInt(string key) => values.TryGetValue(key, out object value) ? (int)value : 0;
		public static void SetInt(string key, int value) => values[key] = value;
		public static string GetString(string key) => values.TryGetValue(key, out object value) ? (string)value : "";
		public static void SetString(string key, string value) => values[key] = value;
		public static bool HasKey(string key) => values.ContainsKey(key);
		public static void DeleteAll() => values.Clear();
	}

	public static class Application {
		/// <summary>The level asked for last, for the host to build.</summary>
		public static int loadedLevel;

		/// <summary>Closes the running scene: what has a renderer leaves the view, then every object goes.</summary>
		public static void LoadLevel(int index) {
			foreach (GameObject shown in Scene.objects.Where(o => o.active && o.GetComponent<Renderer>() != null).ToList())
				shown.Send("OnBecameInvisible");
			Scene.objects.Clear();
			Scene.invokes.Clear();
			loadedLevel = index;
		}
	}

	/// <summary>The running scene and its frame loop.</summary>
	public static class Scene {
		internal class Invoke {
			public MonoBehaviour target;
			public string method;
			public double due;
			public float rate;
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Invoke> invokes = new List<Invoke>();
		internal static double time;
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

		/// <summary>Runs one frame: Start for new behaviours, FixedUpdate, a physics step, Update, due
		/// repeating invokes, then OnGUI.</summary>
		public static void Frame() {
			foreach (MonoBehaviour behaviour in Live().SelectMany(o => o.components.OfType<MonoBehaviour>()).Where(b => !b.started).ToList()) {
				behaviour.started = true;
				behaviour.Receive("Start");
			}
			Send("FixedUpdate");
			Step();
			Send("Update");
			foreach (Invoke call in invokes.ToList()) {
				// Due by the middle of this frame, so float steps never slip a call to the next one.
				if (call.due > time + Time.deltaTime / 2 || !Running(call.target.gameObject)) continue;
				call.due += call.rate;
				call.target.Receive(call.method);
			}
			GUI.drawn.Clear();
			GUI.places.Clear();
			Send("OnGUI");
			Input.released.Clear();
			GUI.typed = GUI.clicked = null;
			time += Time.deltaTime;
		}

		static List<GameObject> Live() => objects.Where(o => o.active).ToList();

		/// <summary>Still active and in the scene, after what the calls so far in this frame did.</summary>
		static bool Running(GameObject o) => o.active && objects.Contains(o);

		static void Send(string message) {
			foreach (GameObject o in Live())
				if (Running(o)) o.Send(message);
		}

		/// <summary>Bodies that are not kinematic fall and move; boxes that begin to overlap collide,
		/// with no bounce.</summary>
		static void Step() {
			float step = Time.deltaTime;
			foreach (Rigidbody body in Live().Select(o => o.rigidbody).Where(b => b != null && !b.isKinematic)) {
				body.velocity.y -= 9.81f * step;
				Transform place = body.transform;
				place.position.x += body.velocity.x * step;
				place.position.y += body.velocity.y * step;
				place.position.z += body.velocity.z * step;
			}
			List<Collider> colliders = Live().Select(o => o.GetComponent<Collider>()).Where(c => c != null).ToList();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < colliders.Count; i++)
				for (int j = i + 1; j < colliders.Count; j++) {
					Collider a = colliders[i], b = colliders[j];
					if (!a.Overlaps(b)) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					a.gameObject.Send("OnCollisionEnter", new Collision { gameObject = b.gameObject });
					b.gameObject.Send("OnCollisionEnter", new Collision { gameObject = a.gameObject });
				}
			touching = now;
		}
	}
}
