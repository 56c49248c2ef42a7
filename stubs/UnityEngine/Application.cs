// Stand-in for UnityEngine (engine): Application (scene loading through the host's registered scenes, quit, log callback) and Debug (prints to stderr).
using System;
using System.IO;

namespace UnityEngine
{
	public enum LogType
	{
		Error = 0,
		Warning = 2,
		Log = 3,
		Exception = 4
	}

	public sealed class Application
	{
		public delegate void LogCallback(string condition, string stackTrace, LogType type);

		internal static LogCallback logCallback;

		/// <summary>
		/// This gives the process's working directory, not the game's data folder that Unity
		/// returns.
		/// </summary>
		public static string dataPath { get { return Directory.GetCurrentDirectory(); } }
		public static string loadedLevelName { get { return Engine.sceneName; } }

		public static void LoadLevel(int index) { Engine.RequestLoad(index, false); }
		public static void LoadLevel(string name) { Engine.RequestLoad(Engine.SceneIndex(name), false); }
		public static void LoadLevelAdditive(string name) { Engine.RequestLoad(Engine.SceneIndex(name), true); }

		/// <summary>
		/// This sends OnApplicationQuit right away and sets QuitRequested, but nothing here ends
		/// the process.
		/// </summary>
		public static void Quit()
		{
			Engine.Quit();
			PlayerPrefs.Save();
			Engine.QuitRequested = true;
		}

		public static void RegisterLogCallback(LogCallback handler) { logCallback = handler; }
	}

	public sealed class Debug
	{
		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
		public static void Log(object message) { Write(LogType.Log, message, ""); }
		public static void LogError(object message, Object context) { Write(LogType.Error, message, ""); }

		internal static void Exception(Exception e) { Write(LogType.Exception, e.GetType().Name + ": " + e.Message, e.StackTrace ?? ""); }

		internal static void Write(LogType type, object message, string stackTrace)
		{
			string text = message == null ? "Null" : message.ToString();
			Console.Error.WriteLine("[" + type + "] " + text + (type == LogType.Exception ? "\n" + stackTrace : ""));
			Application.LogCallback callback = Application.logCallback;
			if (callback == null) return;
			try { callback(text, stackTrace, type); }
			catch (Exception e) { Console.Error.WriteLine("[Exception in log callback] " + e); }
		}
	}
}
