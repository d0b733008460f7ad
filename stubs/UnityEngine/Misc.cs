// Stand-in for Unity's Time, Screen, Application, SceneManager and Debug.
using System;

namespace UnityEngine
{
	public static class Time
	{
		public static float timeScale = 1f;
		public static float time { get; private set; }
		public static float deltaTime { get; private set; }
		public static float unscaledDeltaTime { get; private set; }
		internal static float unscaledTime { get; private set; }
		internal static int frameCount { get; private set; }

		/// <summary>
		/// Every frame advances exactly 1/60 second of unscaled time, where Unity measures the real
		/// time between frames.
		/// </summary>
		internal static void Advance()
		{
			frameCount++;
			unscaledDeltaTime = 1f / 60f;
			deltaTime = unscaledDeltaTime * timeScale;
			time += deltaTime; unscaledTime += unscaledDeltaTime;
		}
		internal static void Reset() { timeScale = 1f; time = deltaTime = unscaledDeltaTime = unscaledTime = 0f; frameCount = 0; }
	}

	public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

	public static class Screen
	{
		/// <summary>
		/// The screen size is fixed at 1080 by 1920, whatever the display.
		/// </summary>
		public static int width { get { return 1080; } }
		public static int height { get { return 1920; } }
		public static int sleepTimeout = SleepTimeout.SystemSetting;
	}

	public enum RuntimePlatform { OSXPlayer = 1, IPhonePlayer = 8, Android = 11 }

	public static class Application
	{
		/// <summary>
		/// The platform is always reported as Android.
		/// </summary>
		public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
		/// <summary>
		/// The URL is only printed, not opened.
		/// </summary>
		public static void OpenURL(string url) { Console.WriteLine("OpenURL: " + url); }
		// Takes a frame, as in Unity: done, and the scene built, at the end of the frame after the call's.
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			var op = new AsyncOperation();
			Host.RequestLoad(levelName, op);
			return op;
		}
	}

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
		public static void LogException(Exception e) { Console.Error.WriteLine("Exception: " + e); }
	}
}

namespace UnityEngine.SceneManagement
{
	public static class SceneManager
	{
		// Loads at the end of the frame.
		public static void LoadScene(string sceneName) { Host.RequestLoad(sceneName); }
	}
}
