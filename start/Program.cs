// The host's part: builds the root objects that the engine's scene would hold, with their components,
// and hands them to the stand-in engine's frame loop, which reads typed commands from standard input.
using System;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		new GameObject("UI").AddComponent<UI>();
		new GameObject("AudioController").AddComponent<AudioController>();
		new GameObject("GameContainer").AddComponent<Game>();
		Host.Run(Console.In, Console.Out);
	}
}
