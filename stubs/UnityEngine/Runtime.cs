// Stand-in for UnityEngine's runtime services (Unity 4): Time, Input, Camera, Application, AsyncOperation,
// Resources, PlayerPrefs, Debug, SystemInfo, Screen, GUI and the small attribute and enum types that Hero Tower's
// scripts use. Not Unity's code. The host sets the input and registers prefabs; everything is in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }
	public enum KeyCode { Escape }

	[AttributeUsage(AttributeTargets.Field)]
	public sealed class HideInInspector : Attribute { }

	public sealed class WaitForSeconds
	{
		internal float seconds, until;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Time
	{
		public const float frame = 1f / 60f;
		public static float timeScale = 1;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }

		internal static void Advance()
		{
			deltaTime = frame * timeScale;
			time += deltaTime;
		}
	}

	public static class Input
	{
		static bool held, wasHeld;
		static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();
		public static Vector3 mousePosition;

		// The host's hand: where the pointer is and whether the button is held this frame.
		public static void SetMouse(Vector3 position, bool down) { mousePosition = position; held = down; }
		public static void PressKey(KeyCode key) { keys.Add(key); }

		/// <summary>
		/// The button number is ignored in this stub and every button reads the one held state,
		/// unlike Unity, which tracks each button separately.
		/// </summary>
		public static bool GetMouseButton(int button) { return held; }
		public static bool GetMouseButtonDown(int button) { return held && !wasHeld; }
		public static bool GetMouseButtonUp(int button) { return !held && wasHeld; }
		public static bool GetKeyDown(KeyCode key) { return keys.Contains(key); }

		internal static void EndFrame() { wasHeld = held; keys.Clear(); }
	}

	// Screen and world coordinates are the same.
	public sealed class Camera : Behaviour
	{
		public static Camera main
		{
			get
			{
				foreach (GameObject go in Engine.Live())
					if (go.tag == "MainCamera" && go.activeInHierarchy && go.GetComponent<Camera>() != null) return go.GetComponent<Camera>();
				return null;
			}
		}
		/// <summary>
		/// Points come back unchanged in this stub, unlike Unity, which maps them through the
		/// camera's projection.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 position) { return position; }
		public Ray ScreenPointToRay(Vector3 position) { return new Ray(new Vector3(position.x, position.y, -10), new Vector3(0, 0, 1)); }
	}

	public sealed class AsyncOperation
	{
		internal string level;
		public bool isDone { get { return Engine.loadedLevel == level && !Application.pending; } }
	}

	public static class Application
	{
		public static int targetFrameRate;
		internal static bool pending;

		public static void LoadLevel(string name) { pending = true; Engine.RequestLevel(name); }
		public static AsyncOperation LoadLevelAsync(string name) { LoadLevel(name); return new AsyncOperation { level = name }; }
		public static void Quit() { Console.WriteLine("Application.Quit"); Engine.quit = true; }
	}

	public static class Resources
	{
		static Dictionary<string, Object> assets = new Dictionary<string, Object>();
		public static void Add(string path, Object asset) { assets[path] = asset; }

		public static Object Load(string path) { Object o; return assets.TryGetValue(path, out o) ? o : null; }
		public static T Load<T>(string path) where T : Object { return Load(path) as T; }
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory here and are lost when the program ends, unlike Unity, which
		/// stores them on the device.
		/// </summary>
		static Dictionary<string, int> ints = new Dictionary<string, int>();
		public static bool HasKey(string key) { return ints.ContainsKey(key); }
		public static int GetInt(string key) { int v; return ints.TryGetValue(key, out v) ? v : 0; }
		public static void SetInt(string key, int value) { ints[key] = value; }
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
	}

	public static class SystemInfo
	{
		public static string deviceModel { get { return "Stand-in device"; } }
		public static string processorType { get { return "Stand-in CPU"; } }
		public static int processorCount { get { return Environment.ProcessorCount; } }
		public static int systemMemorySize { get { return 1024; } }
		public static int graphicsMemorySize { get { return 256; } }
	}

	public struct Resolution { public int refreshRate; }

	public static class Screen
	{
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
		public static Resolution currentResolution { get { return new Resolution { refreshRate = 60 }; } }
	}

	public static class GUI
	{
		public static string label;
		public static void Label(Rect position, string text) { label = text; }
	}
}
