// Stand-in for the Unity engine, not Unity: game objects and the components that the game's scripts
// use, in their plainest form. Positions are world positions; a parent does not move its children.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public class Object {
		/// <summary>Copies the original's game object and components into the running scene and returns
		/// the copy's matching component.</summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			GameObject source = ((Component)original).gameObject;
			GameObject copy = new GameObject(source.tag);
			copy.components.Clear();
			foreach (Component part in source.components) copy.Attach(part.Copy());
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			return copy.components[source.components.IndexOf((Component)original)];
		}

		public static void Destroy(Object target) => Scene.objects.Remove(target as GameObject);
	}

	public class GameObject : Object {
		public string tag;
		public bool active = true;
		internal readonly List<Component> components = new List<Component>();

		/// <summary>A new game object joins the running scene, unless it is a prefab.</summary>
		public GameObject(string tag = "Untagged", bool prefab = false) {
			this.tag = tag;
			AddComponent<Transform>();
			if (!prefab) Scene.objects.Add(this);
		}

		public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

		internal Component Attach(Component part) {
			part.gameObject = this;
			components.Add(part);
			return part;
		}

		public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
		public Transform transform => (Transform)components[0];
		public Rigidbody rigidbody => GetComponent<Rigidbody>();
		public Camera camera => GetComponent<Camera>();

		/// <summary>The first active scene object with that tag, else null.</summary>
		public static GameObject FindGameObjectWithTag(string tag) => Scene.objects.FirstOrDefault(o => o.active && o.tag == tag);

		/// <summary>Calls the message on each started behaviour of this object.</summary>
		internal void Send(string message, params object[] args) {
			foreach (MonoBehaviour behaviour in components.OfType<MonoBehaviour>().ToList())
				if (behaviour.started) behaviour.Receive(message, args);
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public Renderer renderer => gameObject.GetComponent<Renderer>();
		public Collider collider => gameObject.GetComponent<Collider>();
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
		internal virtual Component Copy() => (Component)MemberwiseClone();
	}

	public class Transform : Component {
		public Vector3 position;
		public Vector3 localScale = new Vector3(1, 1, 1);
		public Transform parent;
		Quaternion turn = new Quaternion { w = 1 };

		/// <summary>Normalised when set, as Unity does.</summary>
		public Quaternion rotation {
			get => turn;
			set {
				float length = (float)Math.Sqrt(value.x * value.x + value.y * value.y + value.z * value.z + value.w * value.w);
				turn = new Quaternion { x = value.x / length, y = value.y / length, z = value.z / length, w = value.w / length };
			}
		}

		/// <summary>The turn about z, from 0 up to 360 degrees.</summary>
		public Vector3 localEulerAngles {
			get => new Vector3(0, 0, (float)((Math.Atan2(turn.z, turn.w) * 360 / Math.PI + 360) % 360));
			set => rotation = new Quaternion { z = (float)Math.Sin(value.z * Math.PI / 360), w = (float)Math.Cos(value.z * Math.PI / 360) };
		}

		public void Rotate(float x, float y, float z) {
			Vector3 angles = localEulerAngles;
			angles.z += z;
			localEulerAngles = angles;
		}

		/// <summary>The vector turned by this rotation.</summary>
		internal Vector3 Turn(Vector3 v) {
			double angle = localEulerAngles.z * Math.PI / 180;
			return new Vector3((float)(v.x * Math.Cos(angle) - v.y * Math.Sin(angle)), (float)(v.x * Math.Sin(angle) + v.y * Math.Cos(angle)), v.z);
		}
	}

	public class MonoBehaviour : Component {
		internal bool started;

		public static void print(object message) => Console.WriteLine(message);

		/// <summary>Calls the method of that name, if there is one; an exception in it is logged, as
		/// Unity does.</summary>
		internal void Receive(string message, params object[] args) {
			try {
				GetType().GetMethod(message)?.Invoke(this, args);
			}
			catch (TargetInvocationException e) {
				Console.Error.WriteLine(e.InnerException);
			}
		}

		public void InvokeRepeating(string methodName, float time, float repeatRate) =>
			Scene.invokes.Add(new Scene.Invoke { target = this, method = methodName, due = Scene.time + time, rate = repeatRate });
	}

	/// <summary>An orthographic camera looking at its own position.</summary>
	public class Camera : Component {
		public float orthographicSize = 5;

		/// <summary>The camera on the first active object tagged MainCamera.</summary>
		public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.camera;

		float unitsPerPixel => 2 * orthographicSize / Screen.height;

		public Vector3 ScreenToWorldPoint(Vector3 point) {
			Vector3 eye = transform.position;
			return new Vector3(eye.x + (point.x - Screen.width / 2f) * unitsPerPixel, eye.y + (point.y - Screen.height / 2f) * unitsPerPixel, eye.z + point.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 point) {
			Vector3 eye = transform.position;
			return new Vector3((point.x - eye.x) / unitsPerPixel + Screen.width / 2f, (point.y - eye.y) / unitsPerPixel + Screen.height / 2f, point.z - eye.z);
		}
	}

	public class Rigidbody : Component {
		public float mass = 1, angularDrag = 0.05f;
		public bool isKinematic;
		public Vector3 velocity;

		/// <summary>A force along the body's own axes, applied over one physics step.</summary>
		public void AddRelativeForce(Vector3 force) {
			if (isKinematic) return;
			Vector3 push = transform.Turn(force) * (Time.deltaTime / mass);
			velocity = new Vector3(velocity.x + push.x, velocity.y + push.y, velocity.z + push.z);
		}
	}

	/// <summary>A box: position +/- localScale / 2 in x and y.</summary>
	public class Collider : Component {
		public PhysicMaterial material = new PhysicMaterial();

		internal override Component Copy() {
			Collider copy = (Collider)base.Copy();
			copy.material = new PhysicMaterial { bounciness = material.bounciness };
			return copy;
		}

		internal bool Overlaps(Collider other) {
			Vector3 a = transform.position, b = other.transform.position, sa = transform.localScale, sb = other.transform.localScale;
			return Math.Abs(a.x - b.x) < (sa.x + sb.x) / 2 && Math.Abs(a.y - b.y) < (sa.y + sb.y) / 2;
		}
	}

	public class PhysicMaterial {
		public float bounciness;
	}

	public class Renderer : Component {
		public Material material;
	}

	public class Material : Object {
		public string name;
		public Vector2 mainTextureScale;
	}

	public class GUISkin : Object {
	}

	public class Collision {
		public GameObject gameObject;
	}
}
