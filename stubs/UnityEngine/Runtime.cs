// Stand-in for the Unity engine's runtime services (preferences, log, application, input, screen,
// time, Android bridge), with only what the game's scripts use. See README.md.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	/// <summary>
	/// Kept in memory for the life of the process.
	/// </summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, object> prefs = new Dictionary<string, object>();

		public static bool HasKey(string key) {
			return prefs.ContainsKey(key);
		}

		public static int GetInt(string key) {
			object value;
			return prefs.TryGetValue(key, out value) && value is int ? (int)value : 0;
		}

		public static void SetInt(string key, int value) {
			prefs[key] = value;
		}

		public static string GetString(string key) {
			object value;
			return prefs.TryGetValue(key, out value) && value is string ? (string)value : "";
		}

		public static void SetString(string key, string value) {
			prefs[key] = value;
		}
	}

	public static class Debug
	{
		/// <summary>
		/// Prints the message and keeps it in PlayerLoop.log.
		/// </summary>
		public static void Log(object message) {
			string text = message == null ? "Null" : message.ToString();
			PlayerLoop.log.Add(text);
			Console.WriteLine(text);
		}
	}

	/// <summary>
	/// The game runs as in the editor, so Left Arrow stands in for the back key.
	/// </summary>
	public static class Application
	{
		public static bool isEditor {
			get { return true; }
		}

		public static RuntimePlatform platform {
			get { return RuntimePlatform.LinuxEditor; }
		}

		public static void Quit() {
			PlayerLoop.quit = true;
		}

		public static void OpenURL(string url) {
			Debug.Log("OpenURL " + url);
		}
	}

	/// <summary>
	/// This frame's input, set by PlayerLoop: a click, a key or one touch.
	/// </summary>
	public static class Input
	{
		internal static Vector2? click;
		internal static KeyCode key;
		internal static Touch? touch;

		public static bool GetKeyDown(KeyCode keyCode) {
			return keyCode != KeyCode.None && key == keyCode;
		}

		/// <summary>
		/// A touch that begins counts as a press of the left button, as on a device.
		/// </summary>
		public static bool GetMouseButtonDown(int button) {
			return button == 0 && (click != null || (touch != null && touch.Value.phase == TouchPhase.Began));
		}

		public static int touchCount {
			get { return touch == null ? 0 : 1; }
		}

		public static Touch[] touches {
			get { return touch == null ? new Touch[0] : new Touch[] { touch.Value }; }
		}
	}

	public static class Screen
	{
		public static int width {
			get { return 1024; }
		}

		public static int height {
			get { return 768; }
		}
	}

	public static class Time
	{
		public static float timeScale = 1, deltaTime, time;
	}

	/// <summary>
	/// There is no Android device here, so no Java object can be made.
	/// </summary>
	public class AndroidJavaObject : IDisposable
	{
		public AndroidJavaObject(string className) {
			throw new NotSupportedException("No Android device here for " + className);
		}

		public void Call(string methodName, params object[] args) {
		}

		public T GetStatic<T>(string fieldName) {
			return default(T);
		}

		public T CallStatic<T>(string methodName, params object[] args) {
			return default(T);
		}

		public void Dispose() {
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) {
		}
	}
}
