/*
 * Runs a star-rating dialog. Start finds its buttons by child path, attaches click handlers,
 * restores the rating saved under App-Rating, fills the labels through Translation, and then
 * redraws the stars with ChangeRating. Star clicks go through ChangeRating, which lights the gold
 * stars and saves the choice. Submitting with a rating closes the modal and opens a store page on
 * iPhone, or on Android only for four stars or more, showing a toast for lower Android ratings.
 * Submitting, like the no-thanks button, sets RATE_DONT_SHOW_STATUS.
 */
using UnityEngine;
using UnityEngine.UI;

public class RateAppManager : MonoBehaviour {
	public GameObject[] whiteStars;
	public GameObject[] goldStars;
	public static int currentRating = 0;

	private Button rateAppBtn;
	private Button dontAskBtn;
	private Button remindMeBtn;

	// Use this for initialization
	void Start () 
	{
		rateAppBtn = gameObject.transform.Find ("BottomPanel/RateAppButton").GetComponent<Button> ();
		rateAppBtn.onClick.AddListener (() => { RedirectUserToRate (); });

		dontAskBtn = gameObject.transform.Find ("BottomPanel/NoThanks").GetComponent<Button> ();
		dontAskBtn.onClick.AddListener (() => { DontAskAgain (); });

		remindMeBtn = gameObject.transform.Find ("BottomPanel/RemindMe").GetComponent<Button> ();
		remindMeBtn.onClick.AddListener (() => { ModalController.Instance ().CloseModal (); });

		for (int i = 0; i < whiteStars.Length; i++) 
		{
			// A per-iteration copy, so each listener captures its own index instead of the loop's
			// final value.
			int rating = i;

			whiteStars [i].GetComponent<Button> ().onClick.AddListener (() => { ChangeRating (rating); });
			// goldStars is indexed up to whiteStars' length, so it needs at least as many entries.
			goldStars [i].GetComponent<Button> ().onClick.AddListener (() => { ChangeRating (rating); });
		}

		if (!PlayerPrefs.HasKey ("App-Rating")) {
			PlayerPrefs.SetInt ("App-Rating", currentRating);
		} else {
			currentRating = PlayerPrefs.GetInt ("App-Rating");
		}
			
		transform.Find ("TopPanel/Text").GetComponent<Text> ().text = Translation.GetText ("rate-app");
		transform.Find ("BottomPanel/RateAppButton/Text").GetComponent<Text> ().text = Translation.GetText ("submit");
		transform.Find ("BottomPanel/RemindMe/Text").GetComponent<Text> ().text = Translation.GetText ("remind-me-later");
		transform.Find ("BottomPanel/NoThanks/Text").GetComponent<Text> ().text = Translation.GetText ("no-thanks");

		// The stored value is a 0-based index. With no key saved, 0 is written and one gold star
		// lights.
		ChangeRating (currentRating);
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}

	public void ChangeRating(int newRating)
	{
		// currentRating becomes a 1-based count, so index 2 gives 3.
		currentRating = newRating + 1;

		for (int i = 0; i < goldStars.Length; i++) 
		{
			if (i <= newRating) 
			{
				goldStars [i].SetActive (true);
			} 
			else
			{
				goldStars [i].SetActive (false);
			}
		}

		PlayerPrefs.SetInt ("App-Rating", newRating);
	}

	public void RedirectUserToRate()
	{
		if (currentRating == 0) {
			Helpers.ShowToast (Translation.GetText ("rate-app-question"));
		} else {
			ModalController.Instance().CloseModal();

			try
			{
				if (Application.platform == RuntimePlatform.Android) 
				{
					if (currentRating >= 4)
					{
						Application.OpenURL ("market://details?id=" + Application.identifier);
					}
					else
					{
						Helpers.ShowToast (Translation.GetText("taunt-thanks"));
					}
				}
				else if (Application.platform == RuntimePlatform.IPhonePlayer)
				{
					Application.OpenURL ("https://itunes.apple.com/app/soccer-manager-2018/idYOUR_APP_ID");
				}
			}
			catch (System.Exception) 
			{
				
			}

			PlayerPrefs.SetInt ("RATE_DONT_SHOW_STATUS", 1);
		}
	}

	public void DontAskAgain()
	{
		ModalController.Instance ().CloseModal ();
		PlayerPrefs.SetInt ("RATE_DONT_SHOW_STATUS", 1);
	}
}
