// Stand-in for the Unity engine's static services: Time, Random, PlayerPrefs (a working in-memory
// store), Input, GUI, Screen, Application, Debug and Handheld. Host.cs sets what a device would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		internal static float scaledDelta, fixedMode = -1;
		public static float timeScale = 1;
		public static float deltaTime => fixedMode >= 0 ? fixedMode : scaledDelta;
		public static float time { get; internal set; }
		public static float fixedTime { get; internal set; }
		public static float fixedDeltaTime = 0.02f;
		public static float realtimeSinceStartup { get; internal set; }
		public static int frameCount { get; internal set; }
	}

	public static class Random
	{
		/// <summary>
		/// The fixed seed gives the same sequence on every run; Unity seeds its generator
		/// differently at each start.
		/// </summary>
		internal static System.Random source = new System.Random(1);
		/// <summary>The int form excludes max; the float form includes it.</summary>
		public static int Range(int min, int max) => max <= min ? min : source.Next(min, max);
		/// <summary>
		/// NextDouble stays below 1, so max itself is never returned here, whereas Unity's float
		/// Range can return max.
		/// </summary>
		public static float Range(float min, float max) => min + (float)source.NextDouble() * (max - min);
		public static int RandomRange(int min, int max) => Range(min, max);
		public static float value => (float)source.NextDouble();
	}

	public static class PlayerPrefs
	{
		/// <summary>
		/// Values live only in memory for the life of the process; Unity saves PlayerPrefs to
		/// persistent storage.
		/// </summary>
		internal static readonly SortedDictionary<string, object> store = new SortedDictionary<string, object>();
		public static bool HasKey(string key) => store.ContainsKey(key);
		public static void SetInt(string key, int value) => store[key] = value;
		public static void SetFloat(string key, float value) => store[key] = value;
		public static void SetString(string key, string value) => store[key] = value;
		public static int GetInt(string key, int defaultValue = 0) => store.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
		public static float GetFloat(string key, float defaultValue = 0) => store.TryGetValue(key, out var v) && v is float f ? f : defaultValue;
		public static string GetString(string key, string defaultValue = "") => store.TryGetValue(key, out var v) && v is string s ? s : defaultValue;
		public static void DeleteAll() => store.Clear();
	}

	public enum KeyCode { Escape }

	public enum TouchPhase { Began, Ended, Canceled }

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
	}

	public static class Input
	{
		internal static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
		internal static readonly HashSet<int> mouseUp = new HashSet<int>();
		internal static Touch[] frameTouches = new Touch[0];
		public static bool GetKeyDown(KeyCode key) => down.Contains(key);
		public static bool GetMouseButtonUp(int button) => mouseUp.Contains(button);
		public static Touch[] touches => (Touch[])frameTouches.Clone();
		public static int touchCount => frameTouches.Length;
	}

	public static class GUI
	{
		internal static readonly HashSet<string> pressed = new HashSet<string>();
		/// <summary>True once, in the OnGUI of the frame in which the host pressed a button with this text.</summary>
		public static bool Button(Rect position, string text) => pressed.Remove(text);
	}

	public static class Screen
	{
		public static bool fullScreen;
	}

	public sealed class AsyncOperation : YieldInstruction
	{
		internal int sceneIndex;
		public float progress { get; internal set; }
		public bool isDone { get; internal set; }
	}

	public static class Application
	{
		public static int loadedLevel => Host.current;
		/// <summary>The scene is changed when the running frame or host command ends.</summary>
		public static void LoadLevel(int index) => Host.pendingLoad = index;
		public static void LoadLevel(string name) => Host.pendingLoad = Host.IndexOf(name);
		public static AsyncOperation LoadLevelAsync(int index)
		{
			var op = new AsyncOperation { sceneIndex = index };
			Host.loading.Add(op);
			return op;
		}
		public static void Quit() => Debug.Log("Application.Quit");
		public static void OpenURL(string url) => Debug.Log("Application.OpenURL " + url);
	}

	public static class Debug
	{
		public static void Log(object message) => Host.Write(message?.ToString() ?? "Null");
		public static void LogError(object message) => Host.Write("ERROR " + message, true);
		public static void LogException(Exception e) => Host.Write("EXCEPTION " + e, true);
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	public static class Handheld
	{
		public static void Vibrate() => Debug.Log("Handheld.Vibrate");
	}
}
