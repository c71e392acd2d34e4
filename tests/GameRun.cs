using System;
using System.Diagnostics;
using System.IO;

/// <summary>
/// Runs the program as a person does: typed commands on its standard input, in a data folder of the
/// test's own, and gives back what it printed and what it logged.
/// </summary>
public class GameRun
{
	public string Output;
	public string Log;

	public static string NewDataFolder()
	{
		return Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));
	}

	// platform: a RuntimePlatform name (e.g. "Android") for the program to run as, instead of the desktop;
	// locale: the LANG the program runs under (e.g. "th_TH.UTF-8"), instead of this machine's.
	public static GameRun Play(string commands, string dataFolder = null, string platform = null, string locale = null)
	{
		// The program is built beside the tests: start/bin/<configuration>/<framework>/Start.dll.
		DirectoryInfo framework = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
		string root = framework.Parent.Parent.Parent.Parent.FullName;
		string program = Path.Combine(root, "start", "bin", framework.Parent.Name, framework.Name, "Start.dll");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + program + "\"")
		{
			RedirectStandardInput = true,
			RedirectStandardOutput = true,
			RedirectStandardError = true,
			UseShellExecute = false
		};
		start.Environment["UNITY_PERSISTENT_DATA_PATH"] = dataFolder ?? NewDataFolder();
		if (platform != null)
		{
			start.Environment["UNITY_PLATFORM"] = platform;
		}
		if (locale != null)
		{
			start.Environment["LANG"] = locale;
		}
		using (Process process = Process.Start(start))
		{
			var log = process.StandardError.ReadToEndAsync();
			process.StandardInput.Write(commands);
			process.StandardInput.Close();
			GameRun run = new GameRun();
			run.Output = process.StandardOutput.ReadToEnd();
			process.WaitForExit();
			run.Log = log.Result;
			return run;
		}
	}
}
