using UnityEngine;

/// <summary>
/// The first-game tutorial of the club career: a run of stages, each of which may wait for the
/// player to open a screen (screenIDForNextStage) before the next one shows. A new club career
/// turns it on (PlayerPrefs "preftutorial" 1) and the stage reached is kept in "preftutorialstage".
/// </summary>
public class Tutorial : MonoBehaviour
{
	// The stage that is shown on the first matchday.
	const int MATCHDAY_STAGE = 3;

	public static bool waitForScreen;
	public static int screenIDForNextStage = -1;

	int stage;

	public void InitTutorial()
	{
		stage = PlayerPrefs.GetInt("preftutorialstage");
	}

	public bool getEnableTutorial()
	{
		return PlayerPrefs.GetInt("preftutorial") == 1;
	}

	/// <summary>The player chose to play the tutorial's match quickly rather than watch it.</summary>
	public bool getSkipMatch()
	{
		return PlayerPrefs.GetInt("preftutorialskipmatch") == 1;
	}

	public bool isMatchDayTutorial()
	{
		return stage == MATCHDAY_STAGE;
	}

	public void GotoNextStage()
	{
		stage++;
		PlayerPrefs.SetInt("preftutorialstage", stage);
		waitForScreen = false;
		screenIDForNextStage = -1;
	}
}
