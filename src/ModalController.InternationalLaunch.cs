/*
 * Opens three international-mode modals: the scout report, the launch screen and the credit shop.
 * Each one loads its prefab from Resources and hands it to DisplayModal with a translated title,
 * then works only on the returned instance. On desktop, each modal is then resized with fixed
 * offsets. The launch modal wires its continue and restart buttons and fills the save details from
 * the international save metadata.
 */
using UnityEngine;
using UnityEngine.UI;

public partial class ModalController : MonoBehaviour
{
	
	public void ShowScoutReportModal()
	{
		GameObject modalObject = null;
		modalObject = Resources.Load<GameObject> ("Modals/Opposition_Report_Modal_Int");
		// DisplayModal returns the spawned instance, or null when it shows nothing; this method
		// returns early in that case, as the other two do.
		GameObject modal = DisplayModal(modalObject, Translation.GetText("scout-report"));
		if (modal == null)
		{
			return;
		}
		if(Game.isDesktop){
			// The scout modal is found by its scene path, which depends on Unity's "(Clone)"
			// suffix on the instantiated panel and modal names. The offsets inset the rect from
			// its anchors by 488.25 left, 240 bottom, 550 right and 346 top.
			RectTransform scoutModal = GameObject.Find ("ModalPanel(Clone)/Opposition_Report_Modal_Int(Clone)").GetComponent<RectTransform> ();
			scoutModal.offsetMax = new Vector2 (-550f, -346f);
			scoutModal.offsetMin = new Vector2 (488.25f, 240f);
		}
		// The report is drawn after the desktop resize.
		modal.GetComponent<MatchPreviewScreenInternational>().DrawScoutReport();
	}
	
	public void ShowInternationalLaunchModal()
	{
		GameObject modalObject = null;
		modalObject = Resources.Load<GameObject> ("Modals/LaunchGameModal_Int");
		GameObject modal = DisplayModal(modalObject, Translation.GetText("international-mode"));
		if (modal == null)
		{
			return;
		}
		// These child paths must match the launch prefab's hierarchy, or Find returns null and the
		// GetComponent calls that follow throw.
		GameObject modContent = modal.transform.Find("BottomPanel/Content").gameObject;
		Button gameButton = modContent.transform.Find("InternationalBackground/Grid/IntGameBtn").GetComponent<Button>();
		Button newGameButton = modContent.transform.Find("InternationalBackground/Grid/IntRestartBtn").GetComponent<Button>();
		GameObject gameDetails = modContent.transform.Find("InternationalBackground/Grid/GameDetails").gameObject;
		newGameButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("restart-game");
		if(Game.isDesktop){
			RectTransform launchModal = modal.GetComponent<RectTransform> ();
			launchModal.offsetMax = new Vector2 (-600f, -300f);
			// Insets the modal by 600 on the left and right and by 300 on the top and bottom.
			launchModal.offsetMin = new Vector2 (600f, 300f);
		}

		gameButton.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("continue");
		// Listeners are attached to the instance just returned by DisplayModal. The load coroutine
		// is started on this controller rather than on the modal, after CloseModal is called.
		gameButton.onClick.AddListener(delegate{ 
			UI.GetInstance().ShowGenericLoadingInt();
			CloseModal();
			StartCoroutine(SaveInt.LoadData());
		});
		newGameButton.gameObject.SetActive(true);
		// The new-game coroutine is hosted by the UI singleton, and CloseModal is called after it
		// starts.
		newGameButton.onClick.AddListener(delegate{
			UI.GetInstance().StartCoroutine(UI.GetInstance().NewGameInternational());
			CloseModal();
		});
		
		// The flag, team name and last-save date come from the save metadata. The stage text is
		// cleared, and the date is written as day/month/year.
		SaveMetadataInt save = SaveInt.GetMetaData();
		gameDetails.transform.Find("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(save.clubId));
		gameDetails.transform.Find("TeamName").GetComponent<Text>().text = save.Name;
		gameDetails.transform.Find("CompetitionStage").GetComponent<Text>().text = string.Empty;
		gameDetails.transform.Find("LastPlayed").GetComponent<Text>().text = Translation.GetText("save-date") + " - " + save.SaveDate.ToString("dd/MM/yyyy");
		
	}
	
	public void ShowInternationalCreditShopModal()
	{
		GameObject modalObject = null;
		modalObject = Resources.Load<GameObject> ("Modals/ShopScreen_Mobile_Modal_Int");
		GameObject modal = DisplayModal(modalObject, Translation.GetText("shop"));
		if (modal == null)
		{
			return;
		}
		ShopScreenInternational shopScreen = modal.GetComponent<ShopScreenInternational>();
		// The shop is initialised before the desktop resize, which finds the modal again by its
		// cloned scene path.
		shopScreen.InitShopScreen();
		if(Game.isDesktop){
			RectTransform shopModal = GameObject.Find ("ModalPanel(Clone)/ShopScreen_Mobile_Modal_Int(Clone)").GetComponent<RectTransform> ();
			shopModal.offsetMax = new Vector2 (-600f, -300f);
			shopModal.offsetMin = new Vector2 (600f, 300f);
		}
	}
}
