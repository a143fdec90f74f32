// A plain stand-in for the engine's time, input, saved settings, application and screen.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Time
	{
		public static float time, deltaTime;
	}

	// Buttons and axes are set by the host for one frame.
	public static class Input
	{
		public static bool GetButtonUp (string buttonName) => Engine.buttonsUp.Contains(buttonName);
		/// <summary>
		/// An unset axis gives 0 here; Unity throws for an axis its input settings lack.
		/// </summary>
		public static float GetAxis (string axisName) => Engine.axes.GetValueOrDefault(axisName);
	}

	// Kept in memory only.
	public static class PlayerPrefs
	{
		internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
		public static int GetInt (string key, int defaultValue = 0) => ints.GetValueOrDefault(key, defaultValue);
		public static void SetInt (string key, int value) => ints[key] = value;
	}

	public enum RuntimePlatform { LinuxPlayer, WindowsWebPlayer, OSXWebPlayer }

	public static class Application
	{
		public static RuntimePlatform platform;
		public static int loadedLevel { get; internal set; }
		public static string loadedLevelName => Engine.levels[loadedLevel].name;

		// The level loads at the end of the frame.
		public static void LoadLevel (int index) => Engine.levelToLoad = index;
		public static void LoadLevel (string name) => LoadLevel(Engine.levels.FindIndex(l => l.name == name));
		public static void OpenURL (string url) => Engine.Show("URL opened: " + url);
	}

	public struct Resolution
	{
		public int width, height, refreshRate;
	}

	public static class Screen
	{
		public static int width = 1024, height = 768;
		public static Resolution[] resolutions =
		{
			new Resolution { width = 800, height = 600, refreshRate = 60 },
			new Resolution { width = 1024, height = 768, refreshRate = 60 },
			new Resolution { width = 1280, height = 720, refreshRate = 60 },
			new Resolution { width = 1920, height = 1080, refreshRate = 60 },
		};

		public static void SetResolution (int width, int height, bool fullscreen, int preferredRefreshRate)
		{
			// The size applies at once here; Unity switches resolution when the current frame
			// ends.
			Screen.width = width;
			Screen.height = height;
			Engine.Show($"Screen set: {width} x {height}{(fullscreen ? ", full screen" : "")} at {preferredRefreshRate} Hz");
		}
	}
}
