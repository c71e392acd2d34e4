using UnityEngine;

partial class InternationalGame : MonoBehaviour
{
	/// <summary>How a tournament ended, as UpdateEndStatus reports it to the server.</summary>
	public static class EndGameType
	{
		// The player ended it himself, restarting or starting a new one.
		public const int INTERMANUALTERMINATED = 2;
	}
}
