// Stand-in for the Unity engine, not Unity: the value types, Random, Time and Screen that the game's
// scripts use, in their plainest form. The stand-in is 2-D: rotations turn about z.
namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
	}

	public struct Vector3 {
		public float x, y, z;
		public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 right => new Vector3(1, 0, 0);
		public static Vector3 up => new Vector3(0, 1, 0);
		public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
	}

	public struct Quaternion {
		public float x, y, z, w;
	}

	public struct Rect {
		public float x, y, width, height;
		public Rect(float x, float y, float width, float height) { this.x = x; this.y = y; this.width = width; this.height = height; }
	}

	public static class Random {
		static readonly System.Random source = new System.Random();
		/// <summary>An integer from min up to max, max excluded.</summary>
		public static int Range(int min, int max) => source.Next(min, max);
	}

	public static class Time {
		/// <summary>Every frame is one fixed physics step.</summary>
		public static float deltaTime => 0.02f;
	}

	public static class Screen {
		public static int width = 1024, height = 768;
	}
}
