// A plain stand-in for the Unity engine: what src/ calls, and a scene list and frame loop
// (Application.RunFrame) for the start in example/.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {

	public record struct Vector2(float x, float y);
	public record struct Rect(float x, float y, float width, float height);
	public record struct Color(float r, float g, float b);
	public class GUIStyle {}
	public class ExecuteInEditMode : Attribute {}
	public enum RuntimePlatform { WindowsPlayer, OSXPlayer, WebGLPlayer }

	public record struct Vector3(float x, float y, float z) {
		public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float f) => new(a.x * f, a.y * f, a.z * f);
		public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;
		public float magnitude => MathF.Sqrt(Dot(this, this));
		public override string ToString() => $"({x:F1}, {y:F1}, {z:F1})";
	}

	public record struct LayerMask(int value) {
		public static implicit operator int(LayerMask mask) => mask.value;
		public static implicit operator LayerMask(int value) => new(value);
	}

	public record struct Quaternion(Vector3 eulerAngles) {
		public static Quaternion Euler(float x, float y, float z) => new(new(x, (y % 360 + 360) % 360, z));
		public static Vector3 operator *(Quaternion q, Vector3 v) {
			double angle = q.eulerAngles.y * Math.PI / 180;
			float cos = (float)Math.Round(Math.Cos(angle), 6), sin = (float)Math.Round(Math.Sin(angle), 6);
			return new(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
		}
	}

	public class Object {
		public string name;

		/// <summary>
		/// The copy keeps the prefab's name, unlike Unity, which appends "(Clone)".
		/// </summary>
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
			var prefab = (GameObject)original;
			var copy = new GameObject(prefab.name) { layer = prefab.layer, transform = new() { position = position, rotation = rotation } };
			prefab.components.ForEach(c => copy.Add((Component)c.MemberwiseClone()));
			Application.scene.Add(copy);
			return copy;
		}

		/// <summary>
		/// Removal is immediate here, unlike Unity, which defers destruction until after the
		/// current update loop.
		/// </summary>
		public static void Destroy(Object obj) {
			if (obj is Component c) c.gameObject.components.Remove(c);
			else Application.scene.Remove((GameObject)obj);
		}
	}

	public class GameObject : Object {
		public int layer;
		public Transform transform = new();
		internal List<Component> components = new();

		public GameObject(string name) => this.name = name;
		public T AddComponent<T>() where T : Component, new() => (T)Add(new T());
		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		internal Component Add(Component c) {
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public void SendMessage(string method, object arg = null) => components.ToList().ForEach(c => c.Call(method, arg));

		/// <summary>
		/// Only this object's components get the message here, unlike Unity, which also sends it to
		/// the object's ancestors.
		/// </summary>
		public void SendMessageUpwards(string method, object arg) => SendMessage(method, arg);
	}

	public class Component : Object {
		public GameObject gameObject;
		internal bool started;
		public Transform transform => gameObject.transform;

		internal void Call(string method, object arg = null) {
			var m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			m?.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { arg });
		}
	}

	public class MonoBehaviour : Component {
		public static void print(object message) => Console.WriteLine(message);
	}

	public class Collider : Component {
		public float radius;
	}

	public class Transform {
		public Vector3 position;
		public Quaternion rotation;
		public Vector3 TransformDirection(Vector3 direction) => rotation * direction;
		public Vector3 TransformPoint(Vector3 point) => position + rotation * point;
		public void Translate(float x, float y, float z) => position = TransformPoint(new(x, y, z));
	}

	public class Texture2D : Object {
		public int width;
		Color[] pixels;
		public Texture2D(int width, int height) => pixels = new Color[(this.width = width) * height];
		public void SetPixel(int x, int y, Color color) => pixels[y * width + x] = color;
		public Color[] GetPixels() => pixels;
	}

	public static class Input {
		internal static HashSet<string> held = new(), last = new();
		public static bool GetKey(string key) => held.Contains(key);
		public static bool GetKeyUp(string key) => last.Contains(key) && !held.Contains(key);
	}

	public static class Application {
		public static RuntimePlatform platform;
		public static List<GameObject> scene = new();
		public static string[] levels;
		public static Action<string> onLoad;
		public static string loadedLevelName;
		public static bool hasQuit;
		static string next;

		public static void LoadLevel(int index) => next = levels[index];
		public static void LoadLevel(string name) => next = name;
		public static void Quit() => hasQuit = true;

		public static void Open(string level) {
			scene.Clear();
			onLoad(loadedLevelName = level);
		}

		public static void RunFrame(params string[] keys) {
			(Input.last, Input.held) = (Input.held, new(keys));
			var live = scene.SelectMany(g => g.components).ToList();
			foreach (var c in live.Where(c => !c.started)) {
				c.started = true;
				c.Call("Start");
			}
			// FixedUpdate runs exactly once per frame, after Update, unlike Unity, which runs it
			// zero or more times per frame on a fixed step ahead of Update.
			foreach (var m in new[] { "Update", "FixedUpdate" }) live.ForEach(c => c.Call(m));
			Physics.Trigger();
			GUI.labels.Clear();
			live.ForEach(c => c.Call("OnGUI"));
			if (next != null) Open(next);
			next = null;
		}
	}

	public static class Physics {
		static HashSet<(Collider, Collider)> touching = new();
		static IEnumerable<Collider> colliders => Application.scene.SelectMany(g => g.components.OfType<Collider>());

		internal static void Trigger() {
			var all = colliders.ToList();
			var now = new HashSet<(Collider, Collider)>();
			foreach (var a in all)
				foreach (var b in all.TakeWhile(b => b != a))
					if ((a.transform.position - b.transform.position).magnitude < a.radius + b.radius && now.Add((a, b)) && !touching.Contains((a, b))) {
						a.gameObject.SendMessage("OnTriggerEnter", b);
						b.gameObject.SendMessage("OnTriggerEnter", a);
					}
			touching = now;
		}

		/// <summary>
		/// A ray starting inside a collider counts as a hit here, unlike Unity, which ignores
		/// colliders that contain the ray's origin.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, float distance, int layerMask) => colliders.Any(c => {
			var toCentre = c.transform.position - origin;
			float along = Vector3.Dot(toCentre, direction) / direction.magnitude, half = MathF.Sqrt(c.radius * c.radius + along * along - Vector3.Dot(toCentre, toCentre));
			return (layerMask & 1 << c.gameObject.layer) != 0 && along - half <= distance && along + half >= 0;
		});
	}

	public static class GUI {
		public static List<(Rect, string)> labels = new();
		public static void Label(Rect position, string text, GUIStyle style) => labels.Add((position, text));
	}

	public static class Screen { public const int width = 640, height = 480; }
	/// <summary>
	/// Frame time is fixed at 0.02 seconds, unlike Unity, which reports the measured time of the
	/// last frame.
	/// </summary>
	public static class Time { public const float deltaTime = 0.02f; }
	public static class Debug { public static void Log(object message, Object context = null) => Console.WriteLine(message); }
	public static class Gizmos { public static void DrawRay(Vector3 from, Vector3 direction) {} }

	public static class Random {
		static System.Random random = new();
		public static int Range(int min, int max) => random.Next(min, max);
	}
}
