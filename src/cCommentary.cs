using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// What the live match says about itself: a line of commentary for each notable moment, in the
/// colour of the side it is about, and the sound data of the engine's current action (state,
/// action, the ball's flight and the sim times it starts and ends) that SeController plays
/// sounds from.
/// </summary>
public class cCommentary
{
	public cSoundData soundData = new cSoundData();
	/// <summary>
	/// Every line so far, oldest first.
	/// </summary>
	public List<string> lines = new List<string>();
	public string current = string.Empty;
	public Color currentColour = Color.white;
	public Color homeColour = Color.white;
	public Color awayColour = Color.white;

	public void SetupHomeAwayColours(Color home, Color away)
	{
		homeColour = home;
		awayColour = away;
	}

	/// <summary>
	/// Adds a line; team is "home", "away" or empty for neutral lines.
	/// </summary>
	public void add(string text, string team)
	{
		lines.Add(text);
		current = text;
		currentColour = team == "home" ? homeColour : team == "away" ? awayColour : Color.white;
	}

	public class cSoundData
	{
		public float startTime;
		public float endTime;
		public int engineState;
		public int prevEngineState;
		public int action;
		public int prevAction;
		public v3d ballStartPos;
		public v3d ballEndPos;
		/// <summary>
		/// The ball's speed in metres per match second, null when it is not kicked.
		/// </summary>
		public v3d ballVel;
		public Dictionary<string, System.Object> engineStateInfo = new Dictionary<string, System.Object>();
	}
}
