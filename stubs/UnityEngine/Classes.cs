// Stand-in for the Unity engine: cameras, physics without bodies, input, time, application,
// resources and plain holders for what is drawn or played. Not Unity's code.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	/// <summary>Orthographic, looking along +z.</summary>
	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public Rect rect = new Rect(0, 0, 1, 1);
		public Color backgroundColor;

		public static Camera main
		{
			get
			{
				foreach (GameObject o in Engine.Scene())
					if (o.tag == "MainCamera" && o.activeInHierarchy && o.camera != null && o.camera.enabled) return o.camera;
				return null;
			}
		}
		public static Camera mainCamera { get { return main; } }

		float UnitsPerPixel { get { return 2 * orthographicSize / (rect.height * Screen.height); } }
		Vector2 PixelCentre
		{
			get { return new Vector2((rect.x + rect.width / 2) * Screen.width, (rect.y + rect.height / 2) * Screen.height); }
		}
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 c = transform.position;
			Vector2 m = PixelCentre;
			return new Ray(new Vector3(c.x + (p.x - m.x) * UnitsPerPixel, c.y + (p.y - m.y) * UnitsPerPixel, c.z), new Vector3(0, 0, 1));
		}
		public Vector3 WorldToScreenPoint(Vector3 w)
		{
			Vector3 c = transform.position;
			Vector2 m = PixelCentre;
			return new Vector3(m.x + (w.x - c.x) / UnitsPerPixel, m.y + (w.y - c.y) / UnitsPerPixel, w.z - c.z);
		}
	}

	public struct Ray
	{
		public Vector3 origin, direction;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
	}

	public struct RaycastHit
	{
		public Vector3 point;
		public Collider collider;
		public Transform transform { get { return collider.transform; } }
	}

	/// <summary>An axis-aligned box of its object's world position and scale.</summary>
	public class Collider : Component
	{
		public bool enabled = true;
		public bool isTrigger;
		internal virtual Vector3 Extent { get { return new Vector3(1, 1, 1); } }
		internal void Bounds(out Vector3 min, out Vector3 max)
		{
			Vector3 s = Vector3.Scale(transform.lossyScale, Extent) / 2, p = transform.position;
			s = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z));
			min = p - s;
			max = p + s;
		}
	}
	public class BoxCollider : Collider
	{
		public Vector3 size = new Vector3(1, 1, 1);
		internal override Vector3 Extent { get { return size; } }
	}
	public class MeshCollider : Collider { }

	public static class Physics
	{
		/// <summary>A hit for every enabled collider of an active object on the ray.</summary>
		public static RaycastHit[] RaycastAll(Ray ray)
		{
			var hits = new List<RaycastHit>();
			foreach (GameObject o in Engine.Scene())
				if (o.activeInHierarchy)
					foreach (Component c in o.components)
						if (c is Collider col && col.enabled && Enter(col, ray, out float t))
							hits.Add(new RaycastHit { collider = col, point = ray.origin + ray.direction * t });
			return hits.ToArray();
		}
		static bool Enter(Collider col, Ray ray, out float t)
		{
			col.Bounds(out Vector3 min, out Vector3 max);
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			float[] o = { ray.origin.x, ray.origin.y, ray.origin.z }, d = { ray.direction.x, ray.direction.y, ray.direction.z };
			float[] lo = { min.x, min.y, min.z }, hi = { max.x, max.y, max.z };
			for (int i = 0; i < 3; i++)
			{
				if (Math.Abs(d[i]) < 1e-9f)
				{
					if (o[i] < lo[i] || o[i] > hi[i]) { t = 0; return false; }
					continue;
				}
				float a = (lo[i] - o[i]) / d[i], b = (hi[i] - o[i]) / d[i];
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			t = Math.Max(near, 0);
			return near <= far && far >= 0;
		}
	}

	public struct Touch
	{
		public Vector2 position;
	}

	/// <summary>Fed by the host, a frame at a time.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static bool held, down, up;
		static readonly HashSet<KeyCode> keysHeld = new HashSet<KeyCode>(), keysDown = new HashSet<KeyCode>();
		static float scroll;
		static readonly Touch[] touches = new Touch[0];

		public static bool GetMouseButton(int button) { return button == 0 && held; }
		public static bool GetMouseButtonDown(int button) { return button == 0 && down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && up; }
		public static bool GetKey(KeyCode key) { return keysHeld.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return keysDown.Contains(key); }
		public static float GetAxis(string axis) { return axis == "Mouse ScrollWheel" ? scroll : 0; }
		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int i) { return touches[i]; }

		/// <summary>The host's finger: where it is and whether it is down, for the next frame.</summary>
		public static void Mouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			down = pressed && !held;
			up = !pressed && held;
			held = pressed;
		}
		/// <summary>A key held (or let go) from the next frame on.</summary>
		public static void Key(KeyCode key, bool pressed)
		{
			if (pressed && keysHeld.Add(key)) keysDown.Add(key);
			if (!pressed) keysHeld.Remove(key);
		}
		public static void Scroll(float amount) { scroll = amount; }
		internal static void NextFrame() { down = up = false; keysDown.Clear(); scroll = 0; }
		internal static void Clear() { held = false; NextFrame(); keysHeld.Clear(); }
	}

	public static class Time
	{
		public static float deltaTime;
		public static float timeScale = 1;
		public static float time;
		/// <summary>A simulated clock: grows by the frame step whatever the scale.</summary>
		public static float realtimeSinceStartup;
	}

	public enum RuntimePlatform { Android }
	public enum KeyCode { None, Escape }
	public static class SleepTimeout { public const int NeverSleep = -1; }

	public static class Application
	{
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		public static string persistentDataPath = ".";
		public static int targetFrameRate;
		/// <summary>At the end of the frame the scene goes (but what DontDestroyOnLoad keeps) and the host builds this one.</summary>
		public static void LoadLevel(string name) { Engine.pendingLevel = name; }
		public static void Quit() { Engine.quit = true; }
	}

	public static class Screen
	{
		public static int width = 1280;
		public static int height = 720;
		public static int sleepTimeout;
	}

	public class TextAsset : Object
	{
		public string text;
	}

	public static class Resources
	{
		/// <summary>Resources/NAME.xml beside the game's assembly, or null.</summary>
		public static Object Load(string name)
		{
			string path = Path.Combine(AppContext.BaseDirectory, "Resources", name + ".xml");
			return File.Exists(path) ? new TextAsset { name = name, text = File.ReadAllText(path) } : null;
		}
	}

	/// <summary>A name only: a blank placeholder for art.</summary>
	public class Material : Object
	{
		public Material(string name) { this.name = name; }
	}

	public class Renderer : Component
	{
		public Material material;
	}

	public class AudioSource : Behaviour
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class AnimationState
	{
		public float speed = 1;
		public float time;
		public float length;
		public string endMessage;
	}

	/// <summary>Clips with a length; a clip's end message goes to its object when the clip ends.</summary>
	public class Animation : Behaviour
	{
		public string clip;
		public bool playAutomatically;
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		AnimationState playing;

		public AnimationState this[string name] { get { return states[name]; } }
		public void AddClip(string name, float length, string endMessage = null)
		{
			states[name] = new AnimationState { length = length, endMessage = endMessage };
		}
		public void Play(string name) { playing = states[name]; }
		internal override Component Clone()
		{
			var c = (Animation)base.Clone();
			c.states = new Dictionary<string, AnimationState>();
			foreach (var s in states) c.AddClip(s.Key, s.Value.length, s.Value.endMessage);
			c.playing = null;
			return c;
		}
		void Start() { if (playAutomatically && clip != null) Play(clip); }
		void Update()
		{
			if (playing == null) return;
			playing.time += Time.deltaTime * playing.speed;
			if (playing.time < playing.length) return;
			AnimationState ended = playing;
			playing = null;
			if (ended.endMessage != null) gameObject.SendMessage(ended.endMessage);
		}
	}

	public class GUIStyle
	{
		public int fontSize;
	}

	public static class GUI
	{
		/// <summary>Recorded for the host's look.</summary>
		public static void Label(Rect position, string text, GUIStyle style)
		{
			Engine.guiLabels.Add(string.Format("\"{0}\" at {1:F0},{2:F0}", text, position.x, position.y));
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine("log: " + message); }
		public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute { public RequireComponent(Type type) { } }
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }
}
