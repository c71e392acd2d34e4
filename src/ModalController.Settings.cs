/*
 * Builds and shows the game's settings modal in two layouts: ShowSettingsModal handles
 * international and non-desktop builds, and hands non-international desktop builds to
 * ShowSettingsModalDesktop. Both load a prefab from Resources, show it through DisplayModal, then
 * set settingsPanelActive and rename the instance. After that they fill every row by hierarchy
 * path: translated labels, on/off text and colour from PlayerPrefs for music, SFX and shadows, and
 * click listeners that open other modals through Instance() or call the Settings toggles. A final
 * branch picks the Save, Load, Exit and DataPack behaviour by whether a club career is running.
 * Every row is reached with Transform.Find, so the prefab must contain each named child.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Purchasing;
using System;
using DG.Tweening;
using UnityEngine.Events;

public partial class ModalController : MonoBehaviour {

	/// <summary>
	/// Desktop layout, reached only from ShowSettingsModal for non-international desktop builds. It
	/// matches that method except that it has no rate-app row, no desktop panel resize and no
	/// listener on the beta bug button.
	/// </summary>
	public void ShowSettingsModalDesktop() {

		// Load the prefab
		string prefabPath = "SettingsModal_Desktop";
		// The path is fixed here. GetCorrectSettingsModalString returns the same string for a
		// non-international desktop build.
		GameObject prefab = Resources.Load<GameObject>(prefabPath);

		// Call DisplayModal with the prefab and a title
		GameObject modal = DisplayModal(prefab, Translation.GetText("settings"));

		// Check if modal is null
		if (modal == null) {
			// If DisplayModal produced nothing, return before settingsPanelActive or the name are
			// touched. The rest of the setup needs a live instance.
			return;
		}

		// Set shared class state only after the modal exists. The fixed name gives later lookups a
		// stable object name, as ShowSettingsModal does with GameObject.Find.
		settingsPanelActive = true;
		modal.name = "SettingsModal";

		// A missing key yields an empty string, and the label is left blank. Otherwise the stored
		// decimal is shown as uppercase hex between "#D" and "X". For example, "255" parses to
		// 255, becomes "ff", then "FF", giving "#DFFX". A stored value that is not a decimal Int32
		// makes Convert.ToInt32 throw, and nothing after this runs.
		string customerID = PlayerPrefs.GetString("prefservercid", string.Empty);
		if (!string.IsNullOrEmpty(customerID)) {
			customerID = "#D" + Convert.ToString (Convert.ToInt32 (customerID), 16).ToUpper() + "X";
		}
		modal.transform.Find("TopPanel/CustomerID").GetComponent<UnityEngine.UI.Text>().text = customerID;

		// All later lookups are relative to this container. Transform.Find returns null for a path
		// that does not exist, so renaming a prefab child breaks the matching step with a
		// NullReferenceException.
		GameObject contents = modal.transform.Find("BottomPanel/SettingsContents").gameObject;
		GameObject languageBtn = contents.transform.Find ("Language/Button").gameObject;
		// The listener resolves the controller through Instance() when clicked, not through the
		// object that built the modal.
		languageBtn.GetComponent<Button> ().onClick.AddListener (delegate {
			Instance().ShowLanguageModal();
		});

		// These three rows are always hidden in this layout.
		contents.transform.Find("Tutorial").gameObject.SetActive(false);
		contents.transform.Find("LinkDevice").gameObject.SetActive(false);
		contents.transform.Find("PlayCentre").gameObject.SetActive(false);
		string savedLanguage = Translation.GetSavedLanguage();
		// The language button shows the entry that AVAILABLE_LANGUAGES holds under the saved
		// language key.
		contents.transform.Find("Language/Button/Text").GetComponent<Text>().text = Constants.AVAILABLE_LANGUAGES[savedLanguage];

		contents.transform.Find("Music/Text").GetComponent<Text>().text = Translation.GetText("music");
		// PlayerPrefs.GetInt returns 0 for a missing key, so music shows as on by default. 0 means
		// on and any other value means off. The int is promoted for the comparison with 0f, so the
		// result is the same as comparing with 0.
		if (PlayerPrefs.GetInt("Music") == 0f) {
			contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
		} else {
			contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
		}
		// The toggle receives the whole Music row so it can update the row's text and colour. The
		// captured contents is searched at click time, not now.
		contents.transform.Find("Music/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Settings.ToggleMusic(contents.transform.Find("Music").gameObject);
		});
		
		// SFX uses the same rule as music: 0 or a missing key shows on.
		if (PlayerPrefs.GetInt("SFX") == 0f) {
			contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
		} else {
			contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
		}
		contents.transform.Find("SFX/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Settings.ToggleSFX(contents.transform.Find("SFX").gameObject);
		});

		// Shadows uses the opposite rule: 0 or a missing key shows off, and any other value shows
		// on.
		if (PlayerPrefs.GetInt ("ShadowsEnabled") == 0f) {
			contents.transform.Find ("Shadows/Button/Text").GetComponent<Text> ().text = Translation.GetText ("off");
			contents.transform.Find ("Shadows/Button").GetComponent<Image> ().color = Helpers.HexToColour ("FF0000FF");
		} else {
			contents.transform.Find ("Shadows/Button/Text").GetComponent<Text> ().text = Translation.GetText ("on");
			contents.transform.Find ("Shadows/Button").GetComponent<Image> ().color = Helpers.HexToColour ("25B800FF");
		}
		contents.transform.Find("Shadows/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Settings.ToggleShadows(contents.transform.Find("Shadows").gameObject);
		});

		// The Tutorial label is filled even though its row was hidden above.
		contents.transform.Find("SFX/Text").GetComponent<Text>().text = Translation.GetText("sfx");
		contents.transform.Find("Shadows/Text").GetComponent<Text>().text = Translation.GetText("shadows");
		contents.transform.Find("Language/Text").GetComponent<Text>().text = Translation.GetText("language");
		contents.transform.Find("Tutorial/Text").GetComponent<Text>().text = Translation.GetText("tutorial");
		contents.transform.Find("Exit/Text").GetComponent<Text>().text = Translation.GetText("exit");
		contents.transform.Find("Exit/Button/Text").GetComponent<Text>().text = Translation.GetText("exit");
		contents.transform.Find("Save/Text").GetComponent<Text>().text = Translation.GetText("save");
		contents.transform.Find("Save/Button/Text").GetComponent<Text>().text = Translation.GetText("save");
        // The Help button's own caption gets the "select" text. The Help row label gets "help"
        // only in the non-China branch below.
        contents.transform.Find("Help/Button/Text").GetComponent<Text>().text = Translation.GetText("select");
        contents.transform.Find("ChangeName/Text").GetComponent<Text>().text = Translation.GetText("change-name");
		
		contents.transform.Find("ChangeName/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Instance().ShowUsernameChangeModal(false);
		});
		// The change-name button shows the name returned by ManagerData.GetName(0), untranslated,
		// instead of a label.
		contents.transform.Find("ChangeName/Button/Text").GetComponent<Text>().text = ManagerData.GetName(0);
		// Add Support
		if (Game.instance.IsChinaBuild) {
			// China builds hide the whole Help row, so its listener and row label are never set up
			// there.
			contents.transform.Find("Help").gameObject.SetActive(false);
		} else {
			contents.transform.Find("Help").gameObject.SetActive(true);
			UnityEngine.UI.Button helpBtn = contents.transform.Find("Help/Button").GetComponent<UnityEngine.UI.Button>();
			helpBtn.onClick.AddListener(delegate {
				Instance().ShowHelpModal();
			});
			contents.transform.Find("Help/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("help");
		}

		UI.GetInstance().UpdateSupportBlobImages(true);

		// A positive unread count shows the badge with that number; for example, 3 unread shows
		// "3". Zero or fewer hides the badge. In China builds the badge still gets set, but it
		// stays invisible because its Help parent is inactive.
		if(Game.instance.NumUnreadSupportMsgs > 0){
			contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(true);
			contents.transform.Find("Help/Button/HelpBlob/Text").GetComponent<UnityEngine.UI.Text>().text =  Game.instance.NumUnreadSupportMsgs.ToString();
		}else{
			contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(false);
		}

		// The bug-report row is wired in every state, whatever the build or career.
		UnityEngine.UI.Button submitBugBtn = contents.transform.Find("SubmitBug/Button").GetComponent<UnityEngine.UI.Button>();
		submitBugBtn.onClick.AddListener(delegate {
			Instance().showSubmitBugModal();
		});
		submitBugBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("submit-bug");
		contents.transform.Find("SubmitBug/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("submit-bug");

		// Different buttons depending if we are running a career or not
		if (Game.GetCurrentUserClubID() != 0 || (InternationalGame.Instance != null && InternationalGame.Instance.GetCurrentUserClubID() != 0)) {
			// A nonzero club id from the regular game, or from an existing InternationalGame
			// instance, counts as a running career. The Instance null check keeps the second test
			// from running when no international game exists. Both branches hide these four rows.
			contents.transform.Find("MatchdayType").gameObject.SetActive(false);
			contents.transform.Find ("ChangeClub").gameObject.SetActive (false);
			contents.transform.Find("ForceResults").gameObject.SetActive(false);
			contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
			// Non-international career. Save opens ShowSaveLoadModal with false as its first
			// argument, the hidden Load row's listener passes true, and Exit calls ExitGame.
			if (Game.isInternational == false) {
				contents.transform.Find ("DataPack").gameObject.SetActive (false);
				contents.transform.Find ("Save").gameObject.SetActive (true);
				contents.transform.Find ("Load").gameObject.SetActive (false);
				contents.transform.Find ("Save/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ShowSaveLoadModal (false, false);
				});
				contents.transform.Find ("Load/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ShowSaveLoadModal (true, false);
				});
				contents.transform.Find ("Exit").gameObject.SetActive (true);
				contents.transform.Find ("Exit/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ExitGame ();
				});
				// These Save captions repeat the translation already set above.
				contents.transform.Find ("Save/Text").GetComponent<Text> ().text = Translation.GetText("save");
				contents.transform.Find ("Save/Button/Text").GetComponent<Text> ().text = Translation.GetText("save");
			} else {
				// International career. The BETA row's visibility follows the constant, but no
				// listener is attached to it in this layout. Save writes directly through
				// SaveInt.SaveData(true) instead of opening a modal. The Exit row's active state
				// is left as the prefab has it.
				contents.transform.Find("BETA").gameObject.SetActive(Constants.INTERNATIONAL_BETA_MODE);
				contents.transform.Find ("DataPack").gameObject.SetActive (false);
				contents.transform.Find ("Save").gameObject.SetActive (true);
				contents.transform.Find ("Load").gameObject.SetActive (false);
				contents.transform.Find ("Exit/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ExitGame ();
				});
				contents.transform.Find ("Save/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					SaveInt.SaveData(true);
				});
			}
		} else {
			// No career is running. Exit quits the application directly with Application.Quit
			// instead of ExitGame. The DataPack row shows the current name pack and opens the data
			// pack modal.
			contents.transform.Find("MatchdayType").gameObject.SetActive(false);
			contents.transform.Find ("ChangeClub").gameObject.SetActive (false);
			contents.transform.Find("ForceResults").gameObject.SetActive(false);
			contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
		
			contents.transform.Find ("Exit").gameObject.SetActive (true);
			contents.transform.Find ("Exit/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
				Application.Quit ();
			});
			contents.transform.Find("DataPack").gameObject.SetActive(true);
			UnityEngine.UI.Button dataPackBtn = contents.transform.Find("DataPack/Button").GetComponent<UnityEngine.UI.Button>();
			dataPackBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Game.instance.CurrentNamePackName;
			dataPackBtn.onClick.AddListener(delegate {
					Instance().ShowDataPackModal(false, true);
			});
			contents.transform.Find("DataPack/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("data-packs");
		}
	}

	/// <summary>
	/// International is checked first, so an international desktop build gets the international
	/// prefab. Only the desktop path lacks the "Modals/" prefix.
	/// </summary>
	public string GetCorrectSettingsModalString() {
		if (Game.isInternational) {
			return "Modals/SettingsModal_Int";
		} else if (Game.isDesktop) {
			return "SettingsModal_Desktop";
		} else {
			return "Modals/SettingsModal";
		}
	}
	/// <summary>
	/// Non-international desktop builds are passed on and return at once. Everything below runs for
	/// international builds on any platform, and for non-desktop builds.
	/// </summary>
	public void ShowSettingsModal() {
		if (Game.isDesktop && !Game.isInternational) {
			ShowSettingsModalDesktop ();
			return;
		}
		string prefabPath = GetCorrectSettingsModalString();
		GameObject prefab = Resources.Load<GameObject>(prefabPath);

		// Call DisplayModal with the prefab and a title
		GameObject modal = DisplayModal(prefab, Translation.GetText("settings"));

		// Check if modal is null
		if (modal == null) {
			return;
		}

		// As in the desktop layout, the flag and name are set only after DisplayModal returns an
		// instance.
		settingsPanelActive = true;
		modal.name = "SettingsModal";

		// Because of the early return above, this runs only for international desktop builds. The
		// lookup relies on the modal sitting under an object named ModalPanel(Clone) and on the
		// rename just above. The offsets pull the panel in from its anchors by 600 units on the
		// left and right and 300 on the top and bottom.
		if(Game.isDesktop){
			RectTransform regularSettingsPanel = GameObject.Find("ModalPanel(Clone)/SettingsModal").GetComponent<RectTransform>();
			regularSettingsPanel.offsetMax = new Vector2(-600, -300);
			regularSettingsPanel.offsetMin = new Vector2(600, 300);
		}

		// Same customer ID format as the desktop layout. For example, "16" becomes "#D10X", and a
		// non-numeric stored value throws here.
		string customerID = PlayerPrefs.GetString("prefservercid", string.Empty);
		if (!string.IsNullOrEmpty(customerID)) {
			customerID = "#D" + Convert.ToString (Convert.ToInt32 (customerID), 16).ToUpper() + "X";
		}
		modal.transform.Find("TopPanel/CustomerID").GetComponent<UnityEngine.UI.Text>().text = customerID;

		GameObject contents = modal.transform.Find("BottomPanel/SettingsContents").gameObject;
		GameObject languageBtn = contents.transform.Find ("Language/Button").gameObject;
		languageBtn.GetComponent<Button> ().onClick.AddListener (delegate {
			Instance().ShowLanguageModal();
		});

		contents.transform.Find("Tutorial").gameObject.SetActive(false);
		// The rate-app row is shown and wired only off desktop. On desktop builds, which are
		// international by this point, it is hidden.
		if (Game.isDesktop == false) {
			UnityEngine.UI.Button rateAppBtn = contents.transform.Find("RateAppBtn/Button").GetComponent<UnityEngine.UI.Button>();
			rateAppBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("rate-app");
			GameObject rateAppText = contents.transform.Find("RateAppBtn/Text").gameObject;
			rateAppText.transform.GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("rate-app");

			contents.transform.Find("RateAppBtn").gameObject.SetActive(true);
			rateAppBtn.onClick.AddListener (delegate {
				ShowRateAppModal(true);
				
			});
		} else {
			contents.transform.Find("RateAppBtn").gameObject.SetActive(false);
		}
		// LinkDevice and PlayCentre are always hidden, as in the desktop layout.
		contents.transform.Find("LinkDevice").gameObject.SetActive(false);
		contents.transform.Find("PlayCentre").gameObject.SetActive(false);
		string savedLanguage = Translation.GetSavedLanguage();
		contents.transform.Find("Language/Button/Text").GetComponent<Text>().text = Constants.AVAILABLE_LANGUAGES[savedLanguage];

		contents.transform.Find("Music/Text").GetComponent<Text>().text = Translation.GetText("music");
		// 0 or a missing Music key reads as on, and any other value as off.
		if (PlayerPrefs.GetInt("Music") == 0f) {
			contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
		} else {
			contents.transform.Find("Music/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			contents.transform.Find("Music/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
		}
		// Each toggle is given its own row object, found at click time through the captured
		// contents.
		contents.transform.Find("Music/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Settings.ToggleMusic(contents.transform.Find("Music").gameObject);
		});
		
		// SFX follows the music rule: 0 or a missing key shows on.
		if (PlayerPrefs.GetInt("SFX") == 0f) {
			contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("on");
			contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("25B800FF");
		} else {
			contents.transform.Find("SFX/Button/Text").GetComponent<Text>().text = Translation.GetText("off");
			contents.transform.Find("SFX/Button").GetComponent<Image>().color = Helpers.HexToColour("FF0000FF");
		}
		contents.transform.Find("SFX/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Settings.ToggleSFX(contents.transform.Find("SFX").gameObject);
		});

		// Shadows is inverted relative to music and SFX: 0 or a missing key shows off.
		if (PlayerPrefs.GetInt ("ShadowsEnabled") == 0f) {
			contents.transform.Find ("Shadows/Button/Text").GetComponent<Text> ().text = Translation.GetText ("off");
			contents.transform.Find ("Shadows/Button").GetComponent<Image> ().color = Helpers.HexToColour ("FF0000FF");
		} else {
			contents.transform.Find ("Shadows/Button/Text").GetComponent<Text> ().text = Translation.GetText ("on");
			contents.transform.Find ("Shadows/Button").GetComponent<Image> ().color = Helpers.HexToColour ("25B800FF");
		}
		contents.transform.Find("Shadows/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Settings.ToggleShadows(contents.transform.Find("Shadows").gameObject);
		});

		contents.transform.Find("SFX/Text").GetComponent<Text>().text = Translation.GetText("sfx");
		contents.transform.Find("Shadows/Text").GetComponent<Text>().text = Translation.GetText("shadows");
		contents.transform.Find("Language/Text").GetComponent<Text>().text = Translation.GetText("language");
		contents.transform.Find("Tutorial/Text").GetComponent<Text>().text = Translation.GetText("tutorial");
		contents.transform.Find("Exit/Text").GetComponent<Text>().text = Translation.GetText("exit");
		contents.transform.Find("Exit/Button/Text").GetComponent<Text>().text = Translation.GetText("exit");
		contents.transform.Find("Save/Text").GetComponent<Text>().text = Translation.GetText("save");
		contents.transform.Find("Save/Button/Text").GetComponent<Text>().text = Translation.GetText("save");
        // The Help button caption uses the "select" text, separate from the Help row label set
        // below.
        contents.transform.Find("Help/Button/Text").GetComponent<Text>().text = Translation.GetText("select");
        contents.transform.Find("ChangeName/Text").GetComponent<Text>().text = Translation.GetText("change-name");
		
		contents.transform.Find("ChangeName/Button").GetComponent<Button>().onClick.AddListener(delegate{
			Instance().ShowUsernameChangeModal(false);
		});
		contents.transform.Find("ChangeName/Button/Text").GetComponent<Text>().text = ManagerData.GetName(0);
		// Add Support
		if (Game.instance.IsChinaBuild) {
			// In China builds the Help row is hidden before any listener is attached.
			contents.transform.Find("Help").gameObject.SetActive(false);
		} else {
			contents.transform.Find("Help").gameObject.SetActive(true);
			UnityEngine.UI.Button helpBtn = contents.transform.Find("Help/Button").GetComponent<UnityEngine.UI.Button>();
			helpBtn.onClick.AddListener(delegate {
				Instance().ShowHelpModal();
			});
			contents.transform.Find("Help/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("help");
		}

		UI.GetInstance().UpdateSupportBlobImages(true);

		// The badge count comes from Game.instance.NumUnreadSupportMsgs. Any value above zero is
		// shown as its decimal string.
		if(Game.instance.NumUnreadSupportMsgs > 0){
			contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(true);
			contents.transform.Find("Help/Button/HelpBlob/Text").GetComponent<UnityEngine.UI.Text>().text =  Game.instance.NumUnreadSupportMsgs.ToString();
		}else{
			contents.transform.Find("Help/Button/HelpBlob").gameObject.SetActive(false);
		}

		UnityEngine.UI.Button submitBugBtn = contents.transform.Find("SubmitBug/Button").GetComponent<UnityEngine.UI.Button>();
		submitBugBtn.onClick.AddListener(delegate {
			Instance().showSubmitBugModal();
		});
		submitBugBtn.transform.Find("Text").GetComponent<Text>().text = Translation.GetText("submit-bug");
		contents.transform.Find("SubmitBug/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("submit-bug");

		// Different buttons depending if we are running a career or not
		if (Game.GetCurrentUserClubID() != 0 || (InternationalGame.Instance != null && InternationalGame.Instance.GetCurrentUserClubID() != 0)) {
			// A club id from either game mode marks a running career. The four debug-style rows
			// are hidden in both branches.
			contents.transform.Find("MatchdayType").gameObject.SetActive(false);
			contents.transform.Find ("ChangeClub").gameObject.SetActive (false);
			contents.transform.Find("ForceResults").gameObject.SetActive(false);
			contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
			// Non-international career on a non-desktop build. Unlike the desktop layout, the Exit
			// row is not explicitly activated here, only given its ExitGame listener.
			if (Game.isInternational == false) {
				contents.transform.Find ("DataPack").gameObject.SetActive (false);
				contents.transform.Find ("Save").gameObject.SetActive (true);
				contents.transform.Find ("Load").gameObject.SetActive (false);
				contents.transform.Find ("Save/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ShowSaveLoadModal (false, false);
				});
				contents.transform.Find ("Load/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ShowSaveLoadModal (true, false);
				});
				contents.transform.Find ("Exit/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ExitGame ();
				});
				contents.transform.Find ("Save/Text").GetComponent<Text> ().text = Translation.GetText("save");
				contents.transform.Find ("Save/Button/Text").GetComponent<Text> ().text = Translation.GetText("save");
			} else {
				// Add button to submit an international beta bug
				if (Constants.INTERNATIONAL_BETA_MODE) {
					// The beta button is wired only in beta mode, and both its captions get the
					// "BETA: " prefix before the translated text. The row's visibility below uses
					// the same constant, so the wiring matches what is shown.
					UnityEngine.UI.Button submitBetaBugBtn = contents.transform.Find ("BETA/Button").GetComponent<UnityEngine.UI.Button> ();
					submitBetaBugBtn.onClick.AddListener (delegate {
						Instance ().ShowSubmitBetaBugModal ();
					});
					submitBetaBugBtn.transform.Find ("Text").GetComponent<Text> ().text = "BETA: " + Translation.GetText ("submit-bug");
					contents.transform.Find ("BETA/Text").GetComponent<UnityEngine.UI.Text> ().text = "BETA: " + Translation.GetText ("submit-bug");
				}
				contents.transform.Find("BETA").gameObject.SetActive(Constants.INTERNATIONAL_BETA_MODE);
				contents.transform.Find ("DataPack").gameObject.SetActive (false);
				contents.transform.Find ("Save").gameObject.SetActive (true);
				contents.transform.Find ("Load").gameObject.SetActive (false);
				contents.transform.Find ("Exit/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					Instance().ExitGame ();
				});
				// International saves go straight to SaveInt.SaveData(true) instead of the
				// save/load modal.
				contents.transform.Find ("Save/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
					SaveInt.SaveData(true);
				});
			}
		} else {
			// Without a career, Exit quits through Application.Quit, and the DataPack row is shown
			// instead of Save.
			contents.transform.Find("MatchdayType").gameObject.SetActive(false);
			contents.transform.Find ("ChangeClub").gameObject.SetActive (false);
			contents.transform.Find("ForceResults").gameObject.SetActive(false);
			contents.transform.Find("TrainingDebug").gameObject.SetActive(false);
		
			contents.transform.Find ("Exit").gameObject.SetActive (true);
			contents.transform.Find ("Exit/Button").GetComponent<UnityEngine.UI.Button> ().onClick.AddListener (delegate {
				Application.Quit ();
			});
			contents.transform.Find("DataPack").gameObject.SetActive(true);
			UnityEngine.UI.Button dataPackBtn = contents.transform.Find("DataPack/Button").GetComponent<UnityEngine.UI.Button>();
			// The data pack button is captioned with Game.instance.CurrentNamePackName and opens
			// ShowDataPackModal(false, true) when clicked.
			dataPackBtn.transform.Find("Text").GetComponent<UnityEngine.UI.Text>().text = Game.instance.CurrentNamePackName;
			dataPackBtn.onClick.AddListener(delegate {
					Instance().ShowDataPackModal(false, true);
			});
			contents.transform.Find("DataPack/Text").GetComponent<UnityEngine.UI.Text>().text = Translation.GetText("data-packs");
		}
	}
}
