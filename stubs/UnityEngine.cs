// A plain stand-in for the Unity engine: what src/ calls, a frame loop and a plain 2D physics step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public struct Vector2 {
		public float x, y;
		public Vector2 (float x, float y) { this.x = x; this.y = y; }
		public static Vector2 operator - (Vector2 a, Vector2 b) => new (a.x - b.x, a.y - b.y);
		public static Vector2 operator * (Vector2 a, float f) => new (a.x * f, a.y * f);
	}
	public struct Vector3 {
		public float x, y, z;
		public Vector3 (float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
		public static Vector3 operator + (Vector3 a, Vector3 b) => new (a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator - (Vector3 a, Vector3 b) => new (a.x - b.x, a.y - b.y, a.z - b.z);
	}
	public struct Quaternion { public static Quaternion identity; }
	public static class Mathf { public static float Clamp (float value, float min, float max) => Math.Clamp (value, min, max); }
	public static class Debug { public static void Log (object message) => Console.WriteLine (message); }

	public class Object {
		internal bool destroyed;
		public static implicit operator bool (Object o) => o is { destroyed: false };
		public static Object Instantiate (Object original) {
			var o = (GameObject)original;
			var g = new GameObject (o.name) { tag = o.tag };
			g.components = o.components.Select (c => c.Copy (g)).ToList ();
			return g;
		}
		/// <summary>
		/// Marks the object dead at once, so it tests false in the same frame; Unity delays
		/// destruction until after the current Update loop.
		/// </summary>
		public static void Destroy (Object o) {
			o.destroyed = true;
			if (o is GameObject g)
				Engine.objects.Remove (g);
		}
	}
	public class GameObject : Object {
		public string name, tag;
		public bool activeSelf = true;
		internal List<Component> components = new ();
		public GameObject (string name) { this.name = name; AddComponent<Transform> (); Engine.objects.Add (this); }
		public Transform transform => GetComponent<Transform> ();
		public void SetActive (bool value) => activeSelf = value;
		public T GetComponent<T> () => components.OfType<T> ().FirstOrDefault ();
		public T AddComponent<T> () where T : Component, new () { var c = new T { gameObject = this }; components.Add (c); return c; }
		public static GameObject Find (string name) => Engine.objects.FirstOrDefault (g => g.activeSelf && g.name == name);
	}
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public T GetComponent<T> () => gameObject.GetComponent<T> ();
		internal Component Copy (GameObject g) { var c = (Component)MemberwiseClone (); c.gameObject = g; return c; }
	}
	public class MonoBehaviour : Component {
		internal bool started;
		public void Invoke (string methodName, float time) => Engine.invokes.Add ((Engine.time + time, this, methodName));
		internal void Send (string message, params object[] args) => GetType ().GetMethod (message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke (this, args);
	}
	public class Transform : Component {
		public Transform parent;
		public Vector3 localPosition;
		public Quaternion rotation;
		public Vector3 position {
			get => parent ? parent.position + localPosition : localPosition;
			set => localPosition = parent ? value - parent.position : value;
		}
		public void Translate (float x, float y, float z) => localPosition += new Vector3 (x, y, z);
	}
	public class Renderer : Component { public int sortingOrder; }
	public class Rigidbody2D : Component {
		public float gravityScale = 1f;
		public Vector2 velocity;
		public void AddForce (Vector2 force) { velocity.x += force.x * .02f; velocity.y += force.y * .02f; }
	}
	public class Collider2D : Component {
		public Vector2 size;
		public bool isTrigger;
	}
	public class Collision2D { }

	public enum TouchPhase { Began, Moved, Ended }
	public struct Touch { public TouchPhase phase; public Vector2 position; }
	public static class Input {
		public static Touch[] touches = { };
		public static int touchCount => touches.Length;
		public static Touch GetTouch (int index) => touches [index];
	}
	public static class PlayerPrefs {
		/// <summary>
		/// Kept only in memory for the process, unlike Unity, which saves PlayerPrefs to disk.
		/// </summary>
		static Dictionary<string, int> values = new ();
		public static int GetInt (string key, int defaultValue) => values.GetValueOrDefault (key, defaultValue);
		public static void SetInt (string key, int value) => values [key] = value;
	}
	public static class Resources {
		static Dictionary<string, Object> prefabs = new ();
		public static void Register (string path, GameObject prefab) { Engine.objects.Remove (prefab); prefabs [path] = prefab; }
		/// <summary>
		/// A path that was never registered throws KeyNotFoundException here, where Unity's
		/// Resources.Load returns null.
		/// </summary>
		public static Object Load (string path) => prefabs [path];
	}
	public static class Application {
		public static Action[] levels;
		public static int loadedLevel;
		public static void LoadLevel (int index) {
			Engine.objects.ToList ().ForEach (Object.Destroy);
			loadedLevel = index;
			levels [index] ();
		}
		/// <summary>
		/// Only prints the address, where Unity opens it.
		/// </summary>
		public static void OpenURL (string url) => Console.WriteLine ("OpenURL " + url);
	}

	public static class Engine {
		internal static List<GameObject> objects = new ();
		internal static List<(double due, MonoBehaviour behaviour, string method)> invokes = new ();
		internal static double time;
		static HashSet<(Collider2D, Collider2D)> touching = new ();

		static List<T> Live<T> () => objects.Where (g => g.activeSelf).SelectMany (g => g.components.OfType<T> ()).ToList ();

		public static void Frame () {
			var behaviours = Live<MonoBehaviour> ();
			foreach (var b in behaviours.Where (b => !b.started)) {
				b.started = true;
				b.Send ("Start");
			}
			foreach (var b in behaviours)
				b.Send ("Update");
			foreach (var r in Live<Rigidbody2D> ()) {
				r.velocity.y -= 9.81f * r.gravityScale * .02f;
				r.transform.position += new Vector3 (r.velocity.x * .02f, r.velocity.y * .02f, 0f);
			}
			var boxes = Live<Collider2D> ();
			var now = new HashSet<(Collider2D, Collider2D)> ();
			for (int i = 0; i < boxes.Count; i++)
				for (int j = i + 1; j < boxes.Count; j++) {
					Collider2D a = boxes [i], b = boxes [j];
					Vector3 d = a.transform.position - b.transform.position;
					// Overlapping boxes get enter messages even with no Rigidbody2D and are never
					// pushed apart, unlike Unity, which needs a Rigidbody2D on one side and
					// resolves contacts between solid colliders.
					if (Math.Abs (d.x) * 2 < a.size.x + b.size.x && Math.Abs (d.y) * 2 < a.size.y + b.size.y && now.Add ((a, b)) && !touching.Contains ((a, b))) {
						var trigger = a.isTrigger || b.isTrigger;
						foreach (var (to, other) in new[] { (a, b), (b, a) })
							foreach (var m in to.gameObject.components.OfType<MonoBehaviour> ().ToList ())
								m.Send (trigger ? "OnTriggerEnter2D" : "OnCollisionEnter2D", trigger ? other : new Collision2D ());
					}
				}
			touching = now;
			time += .02;
			foreach (var i in invokes.Where (i => i.due < time + 1e-6).ToList ()) {
				invokes.Remove (i);
				i.behaviour.Send (i.method);
			}
		}
	}
}

namespace UnityEngine.UI {
	public class Text : Component { public string text; }
	public class InputField : Component { }
}
