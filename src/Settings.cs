/*
 * Debug and options toggles for a settings screen, each a static method that flips one stored
 * setting and writes the new state into the UI element it is passed. Force-results state lives in
 * either Game or InternationalGame; which one is used follows the Game.isInternational flag.
 * Music, SFX, shadows and the new-player-values flag persist through PlayerPrefs. The other
 * toggles change static or per-club fields in memory.
 */
using UnityEngine;
using UnityEngine.UI;

public class Settings : MonoBehaviour
{
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	/// <summary>
	/// Cycles OFF → WIN → LOSE → OFF on whichever game mode is active, then refreshes the label
	/// through GetForceResultsText so the text always matches the stored value.
	/// </summary>
	public static void ToggleForceResults(Text buttonText)
	{
		if (!Game.isInternational)
		{
			switch (Game.debugForceResults)
			{
				case Game.DebugForceResults.OFF:
					Game.debugForceResults = Game.DebugForceResults.WIN;
					break;
				case Game.DebugForceResults.WIN:
					Game.debugForceResults = Game.DebugForceResults.LOSE;
					break;
				case Game.DebugForceResults.LOSE:
					Game.debugForceResults = Game.DebugForceResults.OFF;
					break;
			}
		}
		else
		{
			switch (InternationalGame.debugForceResults)
			{
				case InternationalGame.DebugForceResults.OFF:
					InternationalGame.debugForceResults = InternationalGame.DebugForceResults.WIN;
					break;
				case InternationalGame.DebugForceResults.WIN:
					InternationalGame.debugForceResults = InternationalGame.DebugForceResults.LOSE;
					break;
				case InternationalGame.DebugForceResults.LOSE:
					InternationalGame.debugForceResults = InternationalGame.DebugForceResults.OFF;
					break;
			}
		}

		buttonText.text = GetForceResultsText();
	}

	/// <summary>
	/// Reads the same mode flag as ToggleForceResults, so both must agree on which game object is
	/// active; "ERROR" comes back only when the stored value is none of the three cases.
	/// </summary>
	public static string GetForceResultsText()
	{
		if (!Game.isInternational)
		{
			switch (Game.debugForceResults)
			{
				case Game.DebugForceResults.OFF:
					return "OFF";
				case Game.DebugForceResults.WIN:
					return "ALWAYS WIN";
				case Game.DebugForceResults.LOSE:
					return "ALWAYS LOSE";
			}
		}
		else
		{
			switch (InternationalGame.debugForceResults)
			{
				case InternationalGame.DebugForceResults.OFF:
					return "OFF";
				case InternationalGame.DebugForceResults.WIN:
					return "ALWAYS WIN";
				case InternationalGame.DebugForceResults.LOSE:
					return "ALWAYS LOSE";
			}
		}
		return "ERROR";
	}

	/// <summary>
	/// Flips the current user's club between MatchdayType 0 (Quick Engine) and 1 (2D Pitch); any
	/// value other than 0 is treated as set and goes back to 0.
	/// </summary>
	public static void ToggleMatchdayType(Text matchTypeText)
	{
		if (Game.isInternational)
		{
			if (InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType == 0)
			{
				InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType = 1;
				matchTypeText.text = "2D Pitch";
			}
			else
			{
				InternationalGame.Instance.ManagedClub[InternationalGame.Instance.g_currUser].MatchdayType = 0;
				matchTypeText.text = "Quick Engine";
			}
		}
		else
		{
			if (Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType == 0)
			{
				Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType = 1;
				matchTypeText.text = "2D Pitch";
			}
			else
			{
				Game.instance.ManagedClub[Game.instance.g_currUser].MatchdayType = 0;
				matchTypeText.text = "Quick Engine";
			}
		}
	}

	/// <summary>
	/// Unlike the other mode-aware toggles, this reads and writes only Game.instance.
	/// </summary>
	public static void ToggleUnlimitedTraining(Text trainingDebugText)
	{
		// Runs first so that trainingScreen exists before Enable/DisableUnlimitedTraining is
		// called on it.
		UI.GetInstance().CheckForAndCreateScreenIfNeeded((int)UI.ScreenIndex.TRAINING_SCREEN);
		if (Game.instance.debugUnlimitedTraining)
		{
			UI.GetInstance().trainingScreen.DisableUnlimitedTraining();
			trainingDebugText.text = "OFF";
			Game.instance.debugUnlimitedTraining = false;
		}
		else
		{
			UI.GetInstance().trainingScreen.EnableUnlimitedTraining();
			trainingDebugText.text = "ON";
			Game.instance.debugUnlimitedTraining = true;
		}
	}

	/// <summary>
	/// True for save version 3 or any version from 5 up; for example, 4 gives false and 6 gives
	/// true.
	/// </summary>
	public static bool IsNewPlayerValues()
	{
		return Save.saveVersion == 3 || Save.saveVersion >= 5;
	}

	public static void ToggleNewPlayerValues(Text buttonText)
	{
		// A missing key counts the same as 0, so the first press always stores 1.
		PlayerPrefs.SetInt("NewPlayerValues", (!PlayerPrefs.HasKey("NewPlayerValues") || PlayerPrefs.GetInt("NewPlayerValues") == 0) ? 1 : 0);
		buttonText.text = (PlayerPrefs.GetInt("NewPlayerValues") == 1) ? "ON" : "OFF";
	}

	public static void ToggleFast2DPitchEngine(Text buttonText)
	{
		Game.debugFast2DPitchEngine = !Game.debugFast2DPitchEngine;
		buttonText.text = (Game.debugFast2DPitchEngine == true) ? "ON" : "OFF";
	}

	/// <summary>
	/// "Music" uses 0 for on and 1 for muted. PlayerPrefs.GetInt returns 0 for a missing key, so
	/// music starts on, and the first press mutes it.
	/// </summary>
	static public void ToggleMusic(GameObject musicBtn)
	{
		if (PlayerPrefs.GetInt("Music") == 0)
		{
			musicBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			musicBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
			PlayerPrefs.SetInt("Music", 1);
		}
		else
		{
			musicBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			musicBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
			PlayerPrefs.SetInt("Music", 0);
		}

		// Reloads the menu background track after every change so the new preference takes effect
		// immediately.
		GameObject.Find("AudioController").GetComponent<AudioController>().LoadBackgroundMusic(AudioController.SoundToPlay.MENU_BACKGROUND);
	}

	/// <summary>
	/// Same inverted scheme as ToggleMusic: 0 means on and 1 means off. No audio call is made here.
	/// </summary>
	static public void ToggleSFX(GameObject sfxBtn)
	{
		if (PlayerPrefs.GetInt("SFX") == 0)
		{
			sfxBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			sfxBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
			PlayerPrefs.SetInt("SFX", 1);
		}
		else
		{
			sfxBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			sfxBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
			PlayerPrefs.SetInt("SFX", 0);
		}
	}

	/// <summary>
	/// Unlike Music and SFX, "ShadowsEnabled" uses 1 for on. A missing key therefore reads as off,
	/// and the first press turns shadows on. QualitySettings is changed together with the stored
	/// value.
	/// </summary>
	static public void ToggleShadows(GameObject shadowsBtn)
	{
		if (PlayerPrefs.GetInt("ShadowsEnabled") == 0)
		{
			shadowsBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			shadowsBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
			PlayerPrefs.SetInt("ShadowsEnabled", 1);
			QualitySettings.shadows = ShadowQuality.HardOnly;
		}
		else
		{
			shadowsBtn.transform.Find("Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			shadowsBtn.transform.Find("Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
			QualitySettings.shadows = ShadowQuality.Disable;
			PlayerPrefs.SetInt("ShadowsEnabled", 0);
		}
	}
}
