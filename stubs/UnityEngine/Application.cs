// Stands in for Unity's UnityEngine.Application, Screen, Time, Input, Debug and their enums: a desktop
// player (unless the environment variable UNITY_PLATFORM names another platform) with a fixed frame
// time, the typed drag command's pointer and no keys pressed. Debug writes to standard error, so that
// standard output stays the program's screen.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
	public enum RuntimePlatform
	{
		OSXEditor = 0,
		OSXPlayer = 1,
		WindowsPlayer = 2,
		WindowsEditor = 7,
		IPhonePlayer = 8,
		Android = 11,
		LinuxPlayer = 13,
		LinuxEditor = 16
	}

	public enum SystemLanguage
	{
		English = 10
	}

	public static class Application
	{
		// The environment variable that points persistentDataPath elsewhere, e.g. for tests.
		public const string PersistentDataPathVariable = "UNITY_PERSISTENT_DATA_PATH";

		// URLs the game asked to open, in order; nothing is opened here.
		public static readonly List<string> OpenedURLs = new List<string>();

		// The environment variable that names another platform (a RuntimePlatform name, e.g. Android).
		public const string PlatformVariable = "UNITY_PLATFORM";

		public static RuntimePlatform platform { get; set; } = Enum.TryParse(Environment.GetEnvironmentVariable(PlatformVariable), out RuntimePlatform named) ? named : RuntimePlatform.WindowsPlayer;
		public static string identifier { get; } = "com.standin.game";
		public static string version { get; } = "1.0";
		public static SystemLanguage systemLanguage { get; } = SystemLanguage.English;
		public static int targetFrameRate { get; set; } = -1;

		// The program's data folder: the environment variable's folder if set, else one under the
		// user's local application data.
		public static string persistentDataPath
		{
			get
			{
				string path = Environment.GetEnvironmentVariable(PersistentDataPathVariable);
				if (string.IsNullOrEmpty(path))
				{
					path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData, Environment.SpecialFolderOption.Create), identifier);
				}
				Directory.CreateDirectory(path);
				return path;
			}
		}

		public static void OpenURL(string url)
		{
			OpenedURLs.Add(url);
			Host.Output.WriteLine("open url: " + url);
		}

		// Ends the frame loop after the current command.
		public static void Quit()
		{
			Host.quitRequested = true;
		}
	}

	public static class Screen
	{
		public static int width
		{
			get { return 1920; }
		}

		public static int height
		{
			get { return 1080; }
		}

		// -2 is Unity's SleepTimeout.SystemSetting.
		public static int sleepTimeout { get; set; } = -2;
	}

	public static class Time
	{
		public static float deltaTime
		{
			get { return Host.FrameTime; }
		}

		// Game time too, so that runs repeat exactly.
		public static float realtimeSinceStartup
		{
			get { return (float)Host.now; }
		}

		public static int frameCount
		{
			get { return Host.frameCount; }
		}
	}

	public enum KeyCode
	{
		Escape = 27
	}

	public static class Input
	{
		// The pointer of the typed drag command (see Pointer.cs); button 0 is its only button.
		public static Vector3 mousePosition
		{
			get { return Host.PointerPosition; }
		}

		public static bool GetMouseButton(int button)
		{
			return button == 0 && Host.PointerHeld;
		}

		public static bool GetMouseButtonDown(int button)
		{
			return button == 0 && Host.PointerPressed;
		}

		public static bool GetKeyUp(KeyCode key)
		{
			return false;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.Error.WriteLine(message);
		}

		public static void LogError(object message)
		{
			Console.Error.WriteLine("Error: " + message);
		}
	}
}
