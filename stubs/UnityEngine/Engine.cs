// Stand-in for the rest of UnityEngine that the game calls: logging, PlayerPrefs kept in a file,
// Application, Input set by the host, and plain holders for the render, audio and physics types.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace UnityEngine
{
	[AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public class PropertyAttribute : Attribute { }
	[AttributeUsage(AttributeTargets.Field)] public sealed class TooltipAttribute : PropertyAttribute { public TooltipAttribute(string tooltip) { } }
	[AttributeUsage(AttributeTargets.Class)] public sealed class AddComponentMenu : Attribute { public AddComponentMenu(string menu) { } }

	public static class Debug
	{
		/// <summary>Where the log goes; the host prints errors and warnings, a test may collect them.</summary>
		public static Action<string, string> handler = (kind, text) => { if (kind != "Log") Console.Error.WriteLine(kind + ": " + text); };
		/// <summary>
		/// Fixed to true, unlike Unity, which gives false in a non-development player build.
		/// </summary>
		public static bool isDebugBuild { get { return true; } }
		public static void Log(object message) { handler("Log", message?.ToString()); }
		public static void LogWarning(object message) { handler("Warning", message?.ToString()); }
		public static void LogError(object message) { handler("Error", message?.ToString()); }
		public static void LogException(Exception e) { handler("Error", e.ToString()); }
	}

	/// <summary>
	/// Not Unity's: what the plug-in stand-ins did (an ad shown, a purchase answered, a score reported), kept in
	/// a list for a test and handed, one line each, to the host's output as it happens.
	/// </summary>
	public static class StandInLog
	{
		public static Action<string> output = line => { };
		public static void Record(List<string> list, string plugin, string call) { list.Add(call); output(plugin + ": " + call); }
	}

	/// <summary>PlayerPrefs kept as JSON in Application.persistentDataPath/PlayerPrefs.json.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_values;
		static string File { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.json"); } }
		static Dictionary<string, string> Values
		{
			get
			{
				if (s_values == null)
					s_values = System.IO.File.Exists(File)
						? JsonSerializer.Deserialize<Dictionary<string, string>>(System.IO.File.ReadAllText(File))
						: new Dictionary<string, string>();
				return s_values;
			}
		}
		internal static void Reload() { s_values = null; }
		/// <summary>
		/// Every set writes the whole file at once, while Unity keeps changes in memory until Save
		/// or quit.
		/// </summary>
		static void Set(string key, string value) { Values[key] = value; Save(); }
		public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", CultureInfo.InvariantCulture)); }
		public static void SetString(string key, string value) { Set(key, "s" + value); }
		static string Get(string key, char kind)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == kind ? v.Substring(1) : null;
		}
		public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
		public static float GetFloat(string key, float defaultValue = 0) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, CultureInfo.InvariantCulture); }
		public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
		public static bool HasKey(string key) { return Values.ContainsKey(key); }
		public static void DeleteKey(string key) { Values.Remove(key); Save(); }
		public static void DeleteAll() { Values.Clear(); Save(); }
		public static void Save()
		{
			Directory.CreateDirectory(Application.persistentDataPath);
			System.IO.File.WriteAllText(File, JsonSerializer.Serialize(Values));
		}
	}

	public enum SystemLanguage { Chinese, English, French, German, Indonesian, Japanese, Korean, Portuguese, Russian, Spanish, Thai, Vietnamese }

	public static class Application
	{
		static string s_persistentDataPath;
		/// <summary>Set by the host; PlayerPrefs and the XML saves live here.</summary>
		public static string persistentDataPath
		{
			get { return s_persistentDataPath ?? (s_persistentDataPath = Path.Combine(Path.GetTempPath(), "game-data")); }
			// Unity's persistentDataPath has no setter; here setting it drops the cached prefs so
			// the next read loads PlayerPrefs.json from the new folder.
			set { s_persistentDataPath = value; PlayerPrefs.Reload(); }
		}
		public static string dataPath { get { return Path.GetDirectoryName(Resources.root); } }
		public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
		public static bool isQuitting { get; private set; }
		/// <summary>Ends the player: the behaviours get OnApplicationPause(true) and OnApplicationQuit once, and the host stops.</summary>
		public static void Quit()
		{
			if (isQuitting) return;
			isQuitting = true;
			PlayerLoop.Quit();
		}
	}

	public static class Screen
	{
		public static int width { get; set; } = 720;
		public static int height { get; set; } = 1280;
	}

	public static class SystemInfo
	{
		/// <summary>
		/// The machine name, not an identifier that Unity derives from the device hardware.
		/// </summary>
		public static string deviceUniqueIdentifier { get { return Environment.MachineName; } }
	}

	public enum KeyCode { Escape }

	/// <summary>What the host or a test sets each frame: the mouse (one touch) and the keys down.</summary>
	public static class Input
	{
		public static Vector3 mousePosition { get; set; }
		static bool s_button, s_down, s_up;
		static readonly HashSet<KeyCode> s_keys = new HashSet<KeyCode>();
		public static void SetMouse(Vector3 position, bool pressed)
		{
			mousePosition = position;
			s_down = pressed && !s_button;
			s_up = !pressed && s_button;
			s_button = pressed;
		}
		public static void PressKey(KeyCode key) { s_keys.Add(key); }
		/// <summary>Called by the host after each frame: one-frame edges end.</summary>
		public static void EndFrame() { s_down = s_up = false; s_keys.Clear(); }
		/// <summary>
		/// Only button 0 is tracked, so the right and middle buttons never report a press here,
		/// unlike Unity.
		/// </summary>
		public static bool GetMouseButtonDown(int button) { return button == 0 && s_down; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && s_up; }
		public static bool GetKeyDown(KeyCode key) { return s_keys.Contains(key); }
	}

	public class ScriptableObject : Object { }
	public class Texture : Object { public int width { get; set; } public int height { get; set; } }
	public class Texture2D : Texture { public Texture2D(int w, int h) { width = w; height = h; } }
	public class Sprite : Object
	{
		public Bounds bounds { get; set; }
		public static Sprite Create(Texture2D tex, Rect rect, Vector2 pivot, float pixelsPerUnit)
		{
			// The pivot is ignored and the bounds stay centred on the origin, while Unity offsets
			// the centre by the pivot.
			return new Sprite { bounds = new Bounds(Vector3.zero, new Vector3(rect.width / pixelsPerUnit, rect.height / pixelsPerUnit, 0)) };
		}
	}
	public class Font : Object { }
	public class AudioClip : Object { }
	public class Material : Object { public int renderQueue { get; set; } }
	public class AssetBundle : Object { public Object mainAsset { get; set; } public void Unload(bool unloadAllLoadedObjects) { } }

	public class Renderer : Component
	{
		public bool enabled { get; set; } = true;
		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);
		[SerializeField] Material[] m_materials = new Material[0];
		public Material[] materials { get { return m_materials; } set { m_materials = value; } }
	}
	public class SpriteRenderer : Renderer
	{
		public Sprite sprite;
		public Color color = Color.white;
	}
	public class MeshRenderer : Renderer { }

	public class Camera : Behaviour
	{
		public Rect rect = new Rect(0, 0, 1, 1);
		/// <summary>
		/// Any camera found under the roots qualifies, tagged or not, whereas Unity returns the
		/// first enabled camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return allCameras.FirstOrDefault(); } }
		public static Camera[] allCameras
		{
			get { return PlayerLoop.Roots().SelectMany(r => r.GetComponentsInChildren<Camera>()).ToArray(); }
		}
		/// <summary>
		/// Ignores the camera's transform, projection and rect, mapping -1..1 straight onto the
		/// screen; for example x 0.5 on a 720-wide screen gives 540.
		/// </summary>
		public Vector3 WorldToScreenPoint(Vector3 p) { return new Vector3(p.x * Screen.width / 2 + Screen.width / 2, p.y * Screen.height / 2 + Screen.height / 2, p.z); }
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool loop, mute, playOnAwake;
		public float volume = 1;
		public bool isPlaying { get; private set; }
		/// <summary>
		/// Stays true until Stop, because a clip never ends here, unlike Unity.
		/// </summary>
		public void Play() { isPlaying = clip != null; }
		public void Stop() { isPlaying = false; }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying { get; private set; }
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Clear() { }
	}

	public enum FullScreenMovieControlMode { Hidden }
	/// <summary>Movies are not played: the call returns at once, as after the movie's end.</summary>
	public static class Handheld
	{
		public static bool PlayFullScreenMovie(string path, Color bgColor, FullScreenMovieControlMode mode) { Debug.Log("PlayFullScreenMovie " + path); return true; }
		public static void StopActivityIndicator() { }
	}

	public static class JsonUtility
	{
		static readonly JsonSerializerOptions s_options = new JsonSerializerOptions { IncludeFields = true };
		/// <summary>
		/// Fills public fields only; unlike Unity's JsonUtility, private [SerializeField] fields
		/// are left unset.
		/// </summary>
		public static T FromJson<T>(string json) { return JsonSerializer.Deserialize<T>(json, s_options); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text; }
}

namespace UnityEngine.Analytics
{
	public enum AnalyticsResult { Ok }
	/// <summary>Analytics stand-in: the events are only recorded and printed.</summary>
	public static class Analytics
	{
		public static readonly List<string> events = new List<string>();
		public static AnalyticsResult CustomEvent(string name) { StandInLog.Record(events, "Analytics", name); return AnalyticsResult.Ok; }
		/// <summary>
		/// The data dictionary is dropped and only the event name is recorded.
		/// </summary>
		public static AnalyticsResult CustomEvent(string name, IDictionary<string, object> data) { return CustomEvent(name); }
	}
}
