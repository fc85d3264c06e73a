// Stand-in for the Unity engine (UnityEngine of Unity 4): only the members that the Angrishop scripts and the example call.
// The example plays the engine's part: it builds the scenes, runs the frames and sets the input here.
using System.Reflection;

namespace UnityEngine
{
	/// <summary>
	/// Imitates the UnityEngine members the game uses: objects sit in one static list, components
	/// are kept per object and found by type, messages go out by reflection, and GUI calls log what
	/// they draw and answer a click held for one frame.
	/// </summary>
	public class Object
	{
		public string name;

		/// <summary>
		/// Removes the object from the list at once and takes only a GameObject, as the cast shows,
		/// whereas Unity delays destruction until the end of the frame.
		/// </summary>
		public static void Destroy(Object o) => GameObject.live.Remove((GameObject)o);
	}

	public class GameObject : Object
	{
		public static List<GameObject> live = new();
		List<Component> parts = new();
		public string tag;
		public Transform transform;

		public GameObject(string name)
		{
			this.name = name;
			transform = AddComponent<Transform>();
			live.Add(this);
		}

		public Renderer renderer => GetComponent<Renderer>();

		public T AddComponent<T>() where T : Component, new()
		{
			var c = new T { gameObject = this };
			parts.Add(c);
			return c;
		}

		public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

		// Calls the method of that name, private or public, on each component.
		public void SendMessage(string methodName, object value = null)
		{
			// A component without the method is skipped silently, whereas Unity's SendMessage
			// reports an error by default.
			foreach (var c in parts.ToList())
				c.GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, value == null ? null : new[] { value });
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;
		public Transform transform => gameObject.transform;
		public Rigidbody rigidbody => gameObject.GetComponent<Rigidbody>();
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation;
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour { }
	public class Renderer : Behaviour { }
	public class Texture : Object { }
	public class Font : Object { }
	public class Collision { public GameObject gameObject; }
	public enum ForceMode { Impulse }

	public class Rigidbody : Component
	{
		public bool useGravity;
		public Vector3 velocity, angularVelocity;

		// An impulse on a mass of 1.
		public void AddForce(Vector3 force, ForceMode mode) => velocity += force;
	}

	public class Camera : Behaviour
	{
		public static Camera main => GameObject.live.Where(o => o.tag == "MainCamera").Select(o => o.GetComponent<Camera>()).FirstOrDefault(c => c != null && c.enabled);

		// The screen is 800 x 480 pixels, 100 to a unit, centred on the camera.
		public Vector3 ScreenToWorldPoint(Vector3 p) => new Vector3(transform.position.x + (p.x - 400) / 100, transform.position.y + (p.y - 240) / 100, p.z);
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y) => (this.x, this.y) = (x, y);

		public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
	}

	public struct Vector3
	{
		public float x, y, z;
		public static readonly Vector3 zero;

		public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

		public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
		public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
		public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
		public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
		/// <summary>
		/// Prints up to two decimals, unlike Unity, which prints one.
		/// </summary>
		public override string ToString() => $"({x:0.##}, {y:0.##}, {z:0.##})";
	}

	public struct Quaternion
	{
		public float x, y, z, w;
	}

	public struct Rect
	{
		public float x, y, width, height;

		public Rect(float x, float y, float width, float height) => (this.x, this.y, this.width, this.height) = (x, y, width, height);

		public bool Contains(Vector2 p) => p.x >= x && p.x < x + width && p.y >= y && p.y < y + height;
		public override string ToString() => $"at {x},{y} {width}x{height}";
	}

	public class GUIStyle
	{
		public static GUIStyle none = new();
		public int fontSize;
	}

	public class GUISkin
	{
		public Font font;
		public GUIStyle label = new();
	}

	public static class GUI
	{
		public static GUISkin skin = new();
		// Set by the example for one frame: the click (origin at the top left) and the typed text.
		public static Vector2? click;
		public static string typed;
		// What the last frame drew.
		public static List<string> drawn = new();

		public static bool Button(Rect position, Texture image) => Button(position, image.name);

		public static bool Button(Rect position, string text, GUIStyle style = null)
		{
			drawn.Add($"button \"{text}\" {position}");
			if (click == null || !position.Contains(click.Value))
				return false;
			click = null;
			return true;
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			text = typed?[..Math.Min(typed.Length, maxLength)] ?? text;
			drawn.Add($"field \"{text}\" {position}");
			return text;
		}

		public static void Label(Rect position, string text) => drawn.Add($"label \"{text}\" {position}");
	}

	public static class Application
	{
		public static string loadedLevelName, levelToLoad;
		public static bool quit;

		public static void LoadLevel(string name) => levelToLoad = name;
		public static void Quit() => quit = true;
	}

	// Kept in memory; Save writes them to a file in the current folder, which the next start reads back.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists(file) ? File.ReadLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new();

		public static void SetString(string key, string value) => prefs[key] = value;
		public static string GetString(string key) => prefs.GetValueOrDefault(key) ?? "";
		public static void SetInt(string key, int value) => prefs[key] = value.ToString();
		public static int GetInt(string key) => int.TryParse(GetString(key), out var i) ? i : 0;
		public static bool HasKey(string key) => prefs.ContainsKey(key);
		public static void DeleteKey(string key) => prefs.Remove(key);
		public static void DeleteAll() => prefs.Clear();
		public static void Save() => File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
	}

	public static class Time
	{
		public static float time, deltaTime;
	}

	public static class Input
	{
		public static Vector3 mousePosition;
	}

	public static class Debug
	{
		public static void Log(object message) => Console.Error.WriteLine(message);
	}
}
