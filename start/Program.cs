// The host's part: builds the root objects that the engine's scene would hold, with their components,
// and hands them to the stand-in engine's frame loop, which reads typed commands from standard input.
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program
{
	public static void Main(string[] args)
	{
		SceneManager.sceneLoaded += (scene, mode) =>
		{
			if (scene.name == "Match")
			{
				BuildMatchScene();
			}
			else
			{
				BuildGameScene();
			}
		};
		// The squad screen prefab holds its column headers before its list, general then stats (hidden
		// until the stats view is picked): SquadListInternational shows the one whose sibling index is picked.
		Transform squadContainer = Resources.Load<GameObject>("Screens/SquadScreen_Desktop_Int").transform.Find("SquadContainer");
		squadContainer.Find("PlayerGeneralHeaders");
		squadContainer.Find("PlayerStatslHeader").gameObject.SetActive(false);
		// The rate-app modal prefab holds its rating script with its five white and five gold stars.
		RateAppManager rating = Resources.Load<GameObject>("Modals/RateAppModal").AddComponent<RateAppManager>();
		rating.whiteStars = new GameObject[5];
		rating.goldStars = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			rating.whiteStars[i] = rating.transform.Find("Stars/WhiteStar" + i).gameObject;
			rating.goldStars[i] = rating.transform.Find("Stars/GoldStar" + i).gameObject;
		}
		// The player profile modal compares two players on its eight stat rows, Stat0 to Stat7, and
		// stops at the first row the prefab lacks.
		Transform compare = Resources.Load<GameObject>("Modals/PlayerProfileModal_Desktop_Int").transform.Find("BottomPanel/Container/ComparePlayer");
		Transform statRows = new GameObject("ComparisonContent").transform;
		for (int i = 0; i < 8; i++)
		{
			compare.Find("Stat" + i).SetParent(statRows, false);
		}
		statRows.SetParent(compare, false);
		BuildGameScene();
		Host.Run(Console.In, Console.Out);
	}

	// The game's scene (SP_Generated_Scene), at the start and when it is loaded again.
	static void BuildGameScene()
	{
		new GameObject("UI").AddComponent<UI>();
		new GameObject("AudioController").AddComponent<AudioController>();
		new GameObject("GameContainer").AddComponent<Game>();
	}

	// The match scene: the pitch holder with the match controller, the possession bar of the match
	// overlay (found by its name alone), the stadium generator beside the pitch's grass, the hoardings
	// (the advertising goes in their second material) and the cameras.
	static void BuildMatchScene()
	{
		new GameObject("PitchHolder").AddComponent<SeController>();
		GameObject.Find("OverlayCanvasMatch_INT/MatchOverlay/Last5Possesion");
		GameObject.Find("PitchExtras/StadiumGenerator").AddComponent<StadiumGenerator>();
		foreach (string side in new[] { "E", "N", "W", "S" })
		{
			GameObject.Find("PitchExtras/Hoardings" + side).AddComponent<MeshRenderer>().sharedMaterials = new Material[2];
		}
		foreach (string camera in new[] { "SceneManager/CameraAnchor/GameCamera", "IntroCamera", "CinemaCamera1", "CinemaCamera2", "CinemaCamera3" })
		{
			GameObject.Find(camera).AddComponent<Camera>();
		}
	}
}
