// Stand-in for Unity's engine (UnityEngine): input, time, screen, camera, log, application and saved
// settings, with only the members that the project calls. Not Unity's code: written from the callers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public enum KeyCode { LeftArrow, RightArrow }

	public enum TouchPhase { Began }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>What the host pressed or touched for this frame.</summary>
	public static class Input
	{
		internal static List<KeyCode> pendingKeys = new List<KeyCode>(), keys = new List<KeyCode>();
		internal static readonly List<Touch> pendingTouches = new List<Touch>();

		internal static void NextFrame()
		{
			keys = pendingKeys;
			pendingKeys = new List<KeyCode>();
			touches = pendingTouches.ToArray();
			pendingTouches.Clear();
		}

		public static Touch[] touches { get; private set; } = new Touch[0];
		public static int touchCount => touches.Length;
		public static Touch GetTouch(int index) => touches[index];
		public static bool GetKeyDown(KeyCode key) => keys.Contains(key);

		/// <summary>As in Unity, a touch that begins counts as the left mouse button going down.</summary>
		public static bool GetMouseButtonDown(int button) => button == 0 && touches.Any(t => t.phase == TouchPhase.Began);
	}

	public static class Time
	{
		/// <summary>
		/// Fixed at one sixtieth of a second here, where Unity gives the last frame's real
		/// duration.
		/// </summary>
		public static float deltaTime => 1f / 60f;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 1080 by 1920 here, where Unity reports the real screen size.
		/// </summary>
		public static int width => 1080;
		public static int height => 1920;
	}

	/// <summary>An orthographic camera looking along +z.</summary>
	public class Camera : Component
	{
		public float orthographicSize { get; set; } = 5f;
		public float aspect => (float)Screen.width / Screen.height;
		/// <summary>
		/// Returns any Camera here, where Unity's main camera must carry the MainCamera tag.
		/// </summary>
		public static Camera main => FindObjectOfType<Camera>();

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (position.x / Screen.width - 0.5f) * 2f * orthographicSize * aspect,
				c.y + (position.y / Screen.height - 0.5f) * 2f * orthographicSize, c.z + position.z);
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			Vector3 c = transform.position;
			return new Vector3(((position.x - c.x) / (2f * orthographicSize * aspect) + 0.5f) * Screen.width,
				((position.y - c.y) / (2f * orthographicSize) + 0.5f) * Screen.height, position.z - c.z);
		}
	}

	public static class Debug
	{
		public static void Log(object message) => Console.WriteLine("log: " + message);
		public static void LogFormat(string format, params object[] args) => Log(string.Format(format, args));
		public static void LogError(object message) => Console.WriteLine("error: " + message);
		public static void LogWarningFormat(string format, params object[] args) => Console.WriteLine("warning: " + string.Format(format, args));
	}

	public static class Application
	{
		public static int targetFrameRate { get; set; }
		/// <summary>
		/// These only print here, where Unity opens the URL and LoadLevel loads the named level.
		/// </summary>
		public static void OpenURL(string url) => Console.WriteLine("open url: " + url);
		public static void LoadLevel(string name) => Console.WriteLine("load level: " + name);
	}

	/// <summary>Ints kept in a key=value file in the working directory.</summary>
	public static class PlayerPrefs
	{
		const string FILE = "PlayerPrefs.txt";
		static Dictionary<string, int> values;

		static Dictionary<string, int> Values => values ??= File.Exists(FILE)
			? File.ReadAllLines(FILE).Select(l => l.Split('=')).ToDictionary(p => p[0], p => int.Parse(p[1]))
			: new Dictionary<string, int>();

		public static bool HasKey(string key) => Values.ContainsKey(key);
		public static int GetInt(string key) => Values.TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Values[key] = value;
			File.WriteAllLines(FILE, Values.Select(p => p.Key + "=" + p.Value));
		}
	}
}
