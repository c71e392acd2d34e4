/*
 * Shows the cup winner on the end-game screen and plays the confetti and fireworks when the
 * component starts. DrawEndGameInfo fills in the winner's name and flag and sends the continue
 * button to the stats screen.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class EndGameScreenInt : MonoBehaviour
{
	private void Start()
	{
		// confetti and fireworks
		PlayParticleSystems();
	}

	private void Update()
	{

	}

	// ********************************************************************** Draw Functions ********************************************************************** //
	public void DrawEndGameInfo()
	{
		GameObject info = UI.screens[214].transform.Find("WinnerInfo").gameObject;
		var btn = UI.screens[214].transform.Find("ContinueBtn").GetComponent<Button>();

		// The winner is the first entry in the cup's InCup collection. The name and the flag are
		// both read from that same entry.
		info.transform.Find("TeamName").GetComponent<Text>().text = InternationalClub.GetName(InternationalGame.Instance.Competition.cup.InCup[0]);
		info.transform.Find("TeamBadge").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(InternationalGame.Instance.Competition.cup.InCup[0]));

		// Each call adds another listener to the button.
		btn.onClick.AddListener(() => 
		{
			UI.GetInstance().ChangeScreenInternational((int)Constants.ScreenIDs.InfoStats);
		});
	}

	public void PlayParticleSystems()
	{
		transform.Find("Confetti").GetComponent<ParticleSystem>().Play();
		transform.Find("Fireworks").GetComponent<ParticleSystem>().Play();
	}
}
