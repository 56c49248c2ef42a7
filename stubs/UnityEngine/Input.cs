// Stand-in for UnityEngine (engine): Input fed by the host between frames, simulated Time, a phone-like Screen and SystemInfo, Random.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum KeyCode
	{
		Escape = 27,
		A = 97,
		D = 100,
		K = 107,
		S = 115,
		W = 119
	}

	public sealed class Gyroscope
	{
		public bool enabled { get; set; }
		/// <summary>
		/// The attitude is always the identity rotation in this stub, while Unity reports the
		/// device's orientation from the gyroscope.
		/// </summary>
		public Quaternion attitude { get { return Quaternion.identity; } }
	}

	public sealed class Input
	{
		static readonly bool[] held = new bool[3], pendingDown = new bool[3], pendingUp = new bool[3], down = new bool[3], up = new bool[3];
		static readonly Dictionary<string, float> pendingAxes = new Dictionary<string, float>(), axes = new Dictionary<string, float>();
		static readonly HashSet<KeyCode> pendingKeys = new HashSet<KeyCode>(), keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		static Gyroscope gyroscope = new Gyroscope();

		public static Vector3 acceleration { get { return Vector3.zero; } }
		public static Gyroscope gyro { get { return gyroscope; } }

		public static float GetAxis(string axisName) { return axes.TryGetValue(axisName, out float v) ? v : 0f; }
		public static bool GetKey(KeyCode key) { return keys.Contains(key); }
		/// <summary>
		/// A name that matches no KeyCode, ignoring case, gives false in this stub, unlike Unity,
		/// which throws for an unknown key name.
		/// </summary>
		public static bool GetKeyDown(string name) { return Enum.TryParse(name, true, out KeyCode key) && keys.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButton(int button) { return held[button]; }
		public static bool GetMouseButtonDown(int button) { return down[button]; }
		public static bool GetMouseButtonUp(int button) { return up[button]; }

		// Host side: the change shows as ...Down/...Up during the next Frame().
		public static void SetMouseButton(int button, bool isDown)
		{
			if (held[button] == isDown) return;
			held[button] = isDown;
			if (isDown) pendingDown[button] = true;
			else pendingUp[button] = true;
		}

		// Host side: the value holds for the next Frame() only.
		public static void SetAxis(string axis, float value) { pendingAxes[axis] = value; }

		// Host side: GetKeyDown/GetKey in the next Frame(), GetKeyUp in the one after.
		public static void PressKey(KeyCode key) { pendingKeys.Add(key); }

		internal static void BeginFrame()
		{
			for (int i = 0; i < held.Length; i++)
			{
				down[i] = pendingDown[i];
				up[i] = pendingUp[i];
				pendingDown[i] = pendingUp[i] = false;
			}
			axes.Clear();
			foreach (KeyValuePair<string, float> a in pendingAxes) axes[a.Key] = a.Value;
			pendingAxes.Clear();
			keysUp.Clear();
			keysUp.UnionWith(keys);
			keys.Clear();
			keys.UnionWith(pendingKeys);
			pendingKeys.Clear();
		}

		internal static void Reset()
		{
			foreach (bool[] buttons in new[] { held, pendingDown, pendingUp, down, up }) Array.Clear(buttons);
			pendingAxes.Clear();
			axes.Clear();
			pendingKeys.Clear();
			keys.Clear();
			keysUp.Clear();
			gyroscope = new Gyroscope();
		}
	}

	public sealed class Time
	{
		public static float deltaTime { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float time { get; internal set; }
		public static float timeScale { get; set; } = 1f;
	}

	public sealed class Screen
	{
		/// <summary>
		/// The size is fixed at 1280 by 720 in this stub, while Unity gives the real screen or
		/// window size.
		/// </summary>
		public static int width { get { return 1280; } }
		public static int height { get { return 720; } }
	}

	public sealed class SystemInfo
	{
		public static bool supportsAccelerometer { get { return false; } }
		public static bool supportsGyroscope { get { return false; } }
	}

	public sealed class Random
	{
		static readonly System.Random rng = new System.Random();

		public static float Range(float min, float max) { return min + (float)rng.NextDouble() * (max - min); }
		public static int Range(int min, int max) { return max <= min ? min : rng.Next(min, max); }
	}
}
