// Stand-in for the Unity engine's application services: scene loads, resources, time, input, saved preferences
// and the screen.
using System;
using System.Collections.Generic;
using System.IO;
using System.Globalization;

namespace UnityEngine
{
	public static class Application
	{
		public static RuntimePlatform platform = RuntimePlatform.LinuxPlayer;
		public static SystemLanguage systemLanguage = SystemLanguage.English;
		public static string loadedLevelName { get; internal set; }
		public static int loadedLevel { get; internal set; }

		public static void LoadLevel(string name) { Engine.LoadLevel(Engine.SceneIndex(name), false); }
		public static void LoadLevel(int index) { Engine.LoadLevel(index, false); }
		/// <summary>
		/// This stub loads at once and returns nothing. Unity's LoadLevelAsync returns an
		/// AsyncOperation and finishes the load over later frames.
		/// </summary>
		public static void LoadLevelAsync(string name) { LoadLevel(name); }
		public static void LoadLevelAdditive(string name) { Engine.LoadLevel(Engine.SceneIndex(name), true); }

		public static void Quit()
		{
			Console.WriteLine("quit");
			Engine.quit = true;
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			Func<GameObject> build;
			return Engine.prefabs.TryGetValue(path, out build) ? new Prefab { name = path, build = build } : null;
		}
	}

	public static class Time
	{
		/// <summary>
		/// This is a fixed 0.02 here, unlike Unity, where deltaTime is the measured length of the
		/// last frame. Time likewise just counts frames.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
		public static float fixedDeltaTime { get { return 0.02f; } }
		public static int frameCount { get; internal set; }
		public static float time { get { return frameCount * 0.02f; } }
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public static class Screen
	{
		/// <summary>
		/// This stub always reports 800 by 480, whereas Unity reports the real screen or window
		/// size.
		/// </summary>
		public static int width { get { return 800; } }
		public static int height { get { return 480; } }
	}

	public struct Touch
	{
		public Vector2 position;
		public TouchPhase phase;
		public int fingerId;
	}

	/// <summary>The host sets the input before a frame; keys released and buttons pressed last for that frame.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		static HashSet<KeyCode> keysUp = new HashSet<KeyCode>();
		static bool mouseDown, mouseUp;
		static Dictionary<string, float> axes = new Dictionary<string, float>();
		static List<Touch> touchList = new List<Touch>();

		public static bool GetKeyUp(KeyCode key) { return keysUp.Contains(key); }
		public static bool GetMouseButtonDown(int button) { return button == 0 && mouseDown; }
		public static bool GetMouseButtonUp(int button) { return button == 0 && mouseUp; }
		public static float GetAxis(string axisName)
		{
			float value;
			return axes.TryGetValue(axisName, out value) ? value : 0;
		}
		public static int touchCount { get { return touchList.Count; } }
		public static Touch GetTouch(int index) { return touchList[index]; }
		public static Touch[] touches { get { return touchList.ToArray(); } }

		public static void ReleaseKey(KeyCode key) { keysUp.Add(key); }
		public static void SetAxis(string axisName, float value) { axes[axisName] = value; }
		public static void Mouse(string action, float x, float y)
		{
			mousePosition = new Vector3(x, y, 0);
			mouseDown |= action == "down";
			mouseUp |= action == "up";
		}
		public static void SetTouch(TouchPhase phase, float x, float y)
		{
			touchList.Clear();
			touchList.Add(new Touch { position = new Vector2(x, y), phase = phase });
		}

		internal static void EndFrame()
		{
			keysUp.Clear();
			mouseDown = mouseUp = false;
			for (int i = touchList.Count - 1; i >= 0; i--)
			{
				Touch t = touchList[i];
				if (t.phase == TouchPhase.Ended) touchList.RemoveAt(i);
				else { t.phase = TouchPhase.Stationary; touchList[i] = t; }
			}
		}
	}

	/// <summary>Kept in a plain text file, one "key value" a line, named by PLAYERPREFS_FILE.</summary>
	public static class PlayerPrefs
	{
		internal static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }

		static Dictionary<string, string> Read()
		{
			var prefs = new Dictionary<string, string>();
			if (File.Exists(FilePath))
				foreach (string line in File.ReadAllLines(FilePath))
				{
					int space = line.IndexOf(' ');
					if (space > 0) prefs[line.Substring(0, space)] = line.Substring(space + 1);
				}
			return prefs;
		}

		/// <summary>
		/// Each Set here reads and rewrites the whole file, unlike Unity, which keeps prefs in
		/// memory until Save or quit.
		/// </summary>
		static void Set(string key, string value)
		{
			Dictionary<string, string> prefs = Read();
			prefs[key] = value;
			var lines = new List<string>();
			foreach (var p in prefs) lines.Add(p.Key + " " + p.Value);
			File.WriteAllLines(FilePath, lines);
		}

		static string Get(string key)
		{
			string value;
			return Read().TryGetValue(key, out value) ? value : null;
		}

		public static int GetInt(string key, int defaultValue)
		{
			string value = Get(key);
			return value == null ? defaultValue : int.Parse(value, CultureInfo.InvariantCulture);
		}
		public static float GetFloat(string key, float defaultValue)
		{
			string value = Get(key);
			return value == null ? defaultValue : float.Parse(value, CultureInfo.InvariantCulture);
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
		public static void SetFloat(string key, float value) { Set(key, value.ToString(CultureInfo.InvariantCulture)); }
	}
}
