/*
 * Runs a stack of popup modals over one shared backdrop panel and builds the app's standard
 * dialogs from prefabs in Resources. Each Show method loads a prefab and passes it to
 * DisplayModal. DisplayModal creates the backdrop for the first modal, parents the new modal under
 * it, pushes it onto activeModals and starts an opening animation. The Show method then finds
 * children by path and attaches button handlers. CloseModal and CloseAllModals pop modals off the
 * top and destroy the backdrop when the count reaches zero. While one modal is still animating
 * open, every request for another modal is refused and returns null.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public partial class ModalController : MonoBehaviour
{
	/// <summary>
	/// Cached instance returned by Instance(); other code reaches this controller through that
	/// method.
	/// </summary>
	private static ModalController modalController;

    // Main container for all modals.
    public GameObject modalPanel;
    /// <summary>
    /// Backdrop instance shared by all open modals; it exists only while numModals is above zero.
    /// </summary>
    private GameObject activeModalPanel;
    /// <summary>
    /// Modals in the order they were opened; the last entry is the topmost and is the one closed
    /// first.
    /// </summary>
    private List<GameObject> activeModals = new List<GameObject>();
	/// <summary>
	/// Set by DisplayModal and cleared only when OpenModalAnimation ends, so at most one modal can
	/// be opening at a time.
	/// </summary>
	private bool loadingModal = false;
    private int gameRestart = 1;
    /// <summary>
    /// Must match activeModals.Count, because the close methods use numModals - 1 as the index of
    /// the top modal.
    /// </summary>
    private int numModals;

    // Indicates whether or not a modal is currently being displayed or not.
    public bool modalPanelActive;
    /// <summary>
    /// Cleared together with modalPanelActive when CloseModal removes the last modal.
    /// </summary>
    public bool settingsPanelActive;

    public PlayerProfileScreen playerProfileScreen;

    /// <summary>
    /// While true, CloseModal does nothing; CloseAllModals does not check this flag.
    /// </summary>
    public bool waitingForAjaxRequest;
    private Coroutine ajaxWaitOverride;
    private bool limitedTimeModalShown = false;
    /// <summary>
    /// Seconds gathered from Time.deltaTime since the last countdown refresh in Update.
    /// </summary>
    private float timeSinceLastTimerUpdate;
    private DateTime currentDateTime;
    private GameObject limitedTimeModal;
    private DateTime RegDate;
    private float pressTime;
	private bool InterLaunchModalUpdate = false;
	private DateTime InterExpireDate;
	private GameObject InterLaunchModal;

    private GameObject objectToDrag; // The modal currently being dragged
    public bool ShouldExitAfterCloudSave;

    private Dictionary<int, DateTime> prevJobOffers = new Dictionary<int, DateTime>();

    /// <summary>
    /// Read only when a backdrop is created, so changing it affects only backdrops built
    /// afterwards.
    /// </summary>
    private bool disableModalPanelClosing;
	public GameObject playerPosModal;
	public PlayerProfileScreenInternational playerProfileScreenInt;
    // Use this for initialization
	private void Start()
    {
    }

    // Update is called once per frame
    private void Update()
    {
        // The countdown refreshes only while the limited-time modal is open; both close methods
        // clear this flag when they destroy that modal.
        if (limitedTimeModalShown)
        {
            // The reset happens on the frame after the total passes 0.5, so refreshes come a
            // little more than half a second apart, for example 0.51 s at 60 fps.
            if (timeSinceLastTimerUpdate > 0.5f)
            {
                currentDateTime = System.DateTime.UtcNow;
                timeSinceLastTimerUpdate = 0.0f;

                updateLimitedTimeCountdown();
            }
            else
            {
                timeSinceLastTimerUpdate += Time.deltaTime;
            }
        }
    }

    // Get a reference to this object from another script.
    public static ModalController Instance()
    {
		// Asking the UI to check the overlay element comes first; FindObjectOfType below is used
		// only if no instance was set by that step.
		if (modalController == null) {
			// First check for this active child element - if active it will run its Awake() and set the instance
			UI.GetInstance ().CheckForOverlayElement (Constants.OverlayElement.MODAL_CONTROLLER);
		}

        // Unity's overloaded bool test also treats a destroyed controller as missing. If none is
        // found, the method returns null.
        if (!modalController)
        {
            modalController = FindObjectOfType(typeof(ModalController)) as ModalController;
        }
        return modalController;
    }

    // Show the modal panel
    private void ShowModalPanel()
    {
        // The backdrop is created as a sibling of this controller under the same parent, resized
        // to fill the parent's rect and centred at (0,0).
        RectTransform parent = base.transform.parent as RectTransform;
        activeModalPanel = Instantiate(modalPanel, parent, false) as GameObject;
        activeModalPanel.transform.GetComponent<RectTransform>().sizeDelta = new Vector2(parent.rect.width, parent.rect.height); 
        activeModalPanel.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
        // When closing is allowed, a click on the backdrop closes only the top modal, not the
        // whole stack.
        if (!disableModalPanelClosing)
        {
            activeModalPanel.GetComponent<Button>().onClick.AddListener(delegate { CloseModal(); });
        }

        modalPanelActive = true;
    }

    // Sets the content of the Modal
    private GameObject DisplayModal(GameObject modalPrefab, string title)
    {
		// Returns null while another modal is still opening, and changes no state in that case.
		// Every caller must check for null.
		if (loadingModal) {
			return null;
		}

		loadingModal = true;

        //Instantiate modal prefab

        if (numModals++ == 0)
        {
            ShowModalPanel();
        }

        // The modal is parented under the backdrop so that destroying the backdrop also removes
        // any modal still attached to it.
        GameObject tempModal = Instantiate(modalPrefab, activeModalPanel.transform, false) as GameObject;
        tempModal.transform.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);

        // The animation coroutine clears loadingModal when it ends; until then every later
        // DisplayModal call returns null.
        StartCoroutine(OpenModalAnimation(tempModal));

    	// Init title with constant
    	if (tempModal.transform.Find("TopPanel").GetComponentInChildren<Text>() != null)
    	{
    		tempModal.transform.Find("TopPanel").GetComponentInChildren<Text>().text = title;
    	}

    	// Add a close modal handler to the close btn 
    	if (tempModal.transform.Find("TopPanel/CloseBtn") != null)
    	{
    		tempModal.transform.Find("TopPanel/CloseBtn").GetComponent<Button>().onClick.AddListener(
                delegate { CloseModal(); });
    	}

        activeModals.Add(tempModal);



        // Unity looks upward through parents for a click handler. Without a Button on the modal
        // itself, a click on its body would reach the backdrop's Button and close the modal.
        Button nullRecipient = tempModal.AddComponent<Button>() as Button;
        nullRecipient.transition = Selectable.Transition.None;
		// On ultra-thin screens every modal except the data-pack chooser is inset by the screen
		// margin. With a margin of 40 and both x offsets at 0, the left edge moves to 40 and the
		// right edge to -40, and the vertical offsets are set to 0.
		if (UI.GetInstance ().isUltraThinScreen) {
            if (title != Translation.GetText("choose-data-pack")) {
                tempModal.GetComponent<RectTransform>().offsetMin = new Vector2(UI.GetInstance().screenMargin + tempModal.GetComponent<RectTransform>().offsetMin.x, 0); // new Vector2(left, bottom)
                tempModal.GetComponent<RectTransform>().offsetMax = new Vector2(-(UI.GetInstance().screenMargin - tempModal.GetComponent<RectTransform>().offsetMax.x), 0); // new Vector2(-right, -top)
                MonoBehaviour.print("Ultra thin");
            }
        }
		return tempModal;
    }

    /// <summary>
    /// Keeps the modal hidden at scale zero for 0.3 s, then grows it from 90 % to its full scale
    /// over about 0.2 s.
    /// </summary>
    IEnumerator OpenModalAnimation(GameObject modalOpening)
    {
        RectTransform modalRect = modalOpening.transform.GetComponent<RectTransform>();

        Vector3 currentScale = modalOpening.transform.localScale;
        Vector3 startScale = currentScale * 0.9f;

        modalOpening.transform.localScale = new Vector3(0, 0, 0);

        yield return new WaitForSeconds(0.3f);
            float time = 0f;
        float exTime = 0f;
        while (time < 1f)
        {
            time += Time.deltaTime / 0.2f;

            // Cubic ease-out: at time 0.5, exTime = 1 - 0.5^3 = 0.875. The last step can overshoot
            // 1 (time 1.05 gives 1.000125), but Vector3.Lerp clamps it, so the final scale is
            // exactly the original.
            exTime = 1f - Mathf.Pow(1f - time, 3f);
            // A modal destroyed during the animation skips the scaling, but the loop still runs to
            // the end, so loadingModal is still cleared.
            if (modalOpening != null)
            {
                modalOpening.transform.localScale = Vector3.Lerp(startScale, currentScale, exTime);
            }
            yield return new WaitForEndOfFrame();
        }

        // Allow the next modal to open
        loadingModal = false;
    }

    //Show play offline modal if lost connection
    public void ShowPlayOfflineModal()
    {
        // Both buttons start the game path they stand for and then close this modal; nothing here
        // removes other modals on the stack.
        GameObject tempModal = Resources.Load<GameObject>("Modals/PlayOfflineModal");
        GameObject modal = DisplayModal(tempModal, "Login Failed");

		if (modal == null) {
			return;
		}

        Transform infoPanel = modal.transform.Find("BottomPanel/ScrollView/InfoPanel");

        infoPanel.Find("PlayOfflineBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            Game.instance.InitGame();
            CloseModal();
        });

        infoPanel.Find("TryAgainBtn").GetComponent<Button>().onClick.AddListener(delegate
        {
            Game.instance.GameStart();
            CloseModal();
        });
    }

    public bool IsModalDisplayed()
    {
        
        // Counts every modal on the stack, including the save/load modal, which sets
        // modalPanelActive to false.
        return numModals > 0;
    }

	public void CloseAllModals()
	{
		// Destroy all modal canvases including background controller
		while (activeModals.Count > 0)
		{
			// Pops from the top down, so the index numModals - 1 always points at the last entry.
			// The backdrop is destroyed once the last modal is gone.
			GameObject modal = activeModals[numModals - 1];
			activeModals.RemoveAt(numModals - 1);
			Destroy(modal);
			numModals--;
		    if (modal == limitedTimeModal)
		    {
		        limitedTimeModalShown = false;
		    }
			if (modal == InterLaunchModal)
			{
				InterLaunchModalUpdate = false;
			}
            if (numModals == 0)
            {
                Destroy(activeModalPanel);
            }
		}
		// settingsPanelActive is not changed here, unlike in CloseModal.
		Instance().modalPanelActive = false;
	}

    // To close the current modal - avoids nesting canvas objects
    public void CloseModal()
    {
        // Ignored while waitingForAjaxRequest is set, and with an empty stack, so extra clicks on
        // the backdrop or close buttons do no harm.
        if (activeModals.Count > 0 && !waitingForAjaxRequest)
        {
            GameObject modal = activeModals[numModals - 1];
            activeModals.RemoveAt(numModals - 1);
            Destroy(modal);
            numModals--;

            // Closing the limited-time or launch modal stops its countdown updates, so Update no
            // longer refreshes a modal that is gone.
            if (modal == limitedTimeModal)
            {
                limitedTimeModalShown = false;
            }
			if (modal == InterLaunchModal)
			{
				InterLaunchModalUpdate = false;
			}
			if (numModals == 0)
            {
                Destroy(activeModalPanel);
                modalPanelActive = false;
                settingsPanelActive = false;
            }
        }
    }

    #region Language Modal	
	/// <summary>
	/// Clones the LangBtn template once for each entry in AVAILABLE_LANGUAGES, labels each clone
	/// and adds a flag where the code is known; codes that are not listed keep the template's
	/// image.
	/// </summary>
	public void ShowLanguageModal(){
		GameObject tempPrefab = null;

		if (Game.isDesktop) {
            tempPrefab = Resources.Load<GameObject>("LanguageModal_Desktop");
        } else {
            tempPrefab = Resources.Load<GameObject>("Modals/LanguageModal");
		}

        GameObject tempModal = DisplayModal(tempPrefab, Translation.GetText("language"));
		if (tempModal == null) {
			return;
		}

       	GameObject langBtn = tempModal.transform.Find("BottomPanel/ScrollView/Content/LangBtn").gameObject;
		foreach (KeyValuePair<string, string> currLanguage in Constants.AVAILABLE_LANGUAGES) {
			// Declared inside the loop, so each button's click handler holds its own language
			// code.
			string langCode = currLanguage.Key;
			string langText = currLanguage.Value;

			// Each clone is placed under the template's parent with the template's scale and
			// activated explicitly; the template itself stays as it is.
			GameObject langBtnAdded = GameObject.Instantiate(langBtn);
			langBtnAdded.transform.SetParent(langBtn.transform.parent);
			langBtnAdded.transform.localScale = langBtn.transform.localScale;
			langBtnAdded.GetComponentInChildren<Text>().text = langText;
			langBtnAdded.GetComponent<Button>().onClick.AddListener(delegate
		        {
					Instance().ChangeLanguage(langCode);
		        });
        	langBtnAdded.SetActive(true);

			// Add flags
			switch (langCode) {
				case "en_EN":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("ENG");
					break;
				case "es_ES":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("ESP");
					break;
				case "fr_FR":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("FRA");
					break;
				case "de_DE":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("GER");
					break;
				case "it_IT":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("ITA");
					break;
				case "nl_NL":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("NED");
					break;
				case "pt_PT":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("POR");
					break;
				case "tr_TR":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("TUR");
					break;
				// All three Chinese codes share the same flag.
				case "zh_ZH":
				case "zh_TW":
				case "zh_CN":
					langBtnAdded.transform.Find ("Image").GetComponent<Image>().sprite = ImageController.GetCountryFlag("CHN");
					break;
				default:
					break;
			}
        }
    }

	/// <summary>
	/// Order matters: modals close first, then the spinner is shown and the choice is stored in
	/// PlayerPrefs, and the scene reload runs last in the coroutine.
	/// </summary>
	public void ChangeLanguage(string langCode) {
		// Destroy modal canvas, show load, then change language
		CloseAllModals();
		GameObject.Find("OverlayCanvas").transform.Find ("LoadSpinner").gameObject.SetActive(true);
		GameObject.Find("OverlayCanvas").transform.Find ("LoadSpinner/LoadingPanel/Logo").gameObject.SetActive(true);
		PlayerPrefs.SetString("PrefLang", langCode);
		TranslateLoading ();
		StartCoroutine (ExecuteChangeLanguage ());
	}

	public void TranslateLoading() {
		GameObject.Find("OverlayCanvas").transform.Find ("LoadSpinner/LoadingPanel/Text").GetComponent<Text>().text = Translation.GetText("loading");
	}

	/// <summary>
	/// After one second, destroys the game container, reloads translations, clears the static UI,
	/// image, transfer and save-slot state and reloads the scene. The new scene therefore builds
	/// everything again in the chosen language.
	/// </summary>
	private static IEnumerator ExecuteChangeLanguage() {
		yield return new WaitForSeconds(1f);

		GameObject gameContainer = GameObject.Find("GameContainer").gameObject;
		Game.instance = null;

		Destroy(gameContainer);

		Translation.LoadTranslationFromFile();
		UI.screens.Clear();
		UI.bottomBars.Clear();
        ImageController.Clear();
        // Static fields outlive a scene load, so they are reset here or the reloaded scene would
        // find stale values.
        Constants.runOnce = true;
        Transfers.ResetTransferData();
        Save.currentSlot = -1;

		// Destroy and recreate scene
		SceneManager.UnloadSceneAsync("SP_Generated_Scene");
		SceneManager.LoadScene("SP_Generated_Scene");

		yield return null;
	}
    #endregion Language Modal

    #region Confirm Modal	
	/// <summary>
	/// Confirm shows cost as its amount and runs confirmOnclick without closing the modal, so the
	/// callback must close it if needed; Cancel closes the top modal. An empty btnText falls back
	/// to the translated "confirm".
	/// </summary>
	public void ShowPurchaseConfrimModal(string title, string message, Action confirmOnclick, int cost, string btnText = "") {
		GameObject tempPrefab = Game.isInternational ? Resources.Load<GameObject>("Modals/PurchaseConfirmModal_Int") : Resources.Load<GameObject>("Modals/PurchaseConfirmModal");
		GameObject tempModal = DisplayModal(tempPrefab, title);

		if (tempModal == null) {
			return;
		}

		tempModal.transform.Find("BottomPanel/ModalText ").GetComponent<Text>().text = message;
		tempModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = btnText == string.Empty ? Translation.GetText("confirm") : btnText;
		tempModal.transform.Find("BottomPanel/ConfirmBtn/Amount").GetComponent<Text>().text = cost.ToString();
		tempModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(delegate { confirmOnclick.Invoke(); });

		tempModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
		tempModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(delegate { CloseModal(); });
	}

    /// <summary>
    /// Standard confirm modal with onConfirm action
    /// </summary>
    public void ShowConfirmModal(string title, string message, Action confirmOnclick, string btnText = "") {
		string confirmModalName = "Modals/ConfirmModal";
		// The international check comes first, so a desktop international build gets
		// ConfirmModal_Int rather than the desktop prefab.
		if (Game.isInternational) {
			confirmModalName = "Modals/ConfirmModal_Int";
		} else if (Game.isDesktop) {
            confirmModalName = "ConfirmModal_Desktop";
        }

        GameObject tempPrefab = Resources.Load<GameObject>(confirmModalName);
		GameObject tempModal = DisplayModal(tempPrefab, title);

		if (tempModal == null) {
			return;
		}

		tempModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
		tempModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = btnText == string.Empty ? Translation.GetText("confirm") : btnText;
		tempModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(delegate { confirmOnclick.Invoke(); });

		tempModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
		tempModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(delegate { CloseModal(); });
        // In that case the created ConfirmModal_Int clone is found by name and inset 600 units
        // left and right and 300 top and bottom.
        if (Game.isDesktop && Game.isInternational) {
            RectTransform modalConfirmInt = GameObject.Find("ModalPanel(Clone)/ConfirmModal_Int(Clone)").GetComponent<RectTransform>();
            modalConfirmInt.offsetMax = new Vector2(-600, -300);
            modalConfirmInt.offsetMin = new Vector2(600, 300);
        }
	}

	/// <summary>
	/// Unlike the shorter overload, Cancel runs CancelOnclick instead of closing, so both callbacks
	/// must close the modal themselves. Empty button texts fall back to the translated "confirm"
	/// and "cancel".
	/// </summary>
	public void ShowConfirmModal(string title, string message, Action confirmOnclick, string confirmBtnText, Action CancelOnclick, string cancelBtnText) {
		// The two branches differ only in which prefab they load.
		if (Game.isDesktop) {
			GameObject tempPrefab = Resources.Load<GameObject>("ConfirmModal_Desktop");
			GameObject tempModal = DisplayModal(tempPrefab, title);

			if (tempModal == null) {
				return;
			}

			tempModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
			tempModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = confirmBtnText == string.Empty ? Translation.GetText("confirm") : confirmBtnText;
			tempModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(delegate { confirmOnclick.Invoke(); });

			tempModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = cancelBtnText == string.Empty ? Translation.GetText("cancel") : cancelBtnText;
			tempModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(delegate { CancelOnclick.Invoke(); });
		} else {
			GameObject tempPrefab = Resources.Load<GameObject>("Modals/ConfirmModal");
			GameObject tempModal = DisplayModal(tempPrefab, title);

			if (tempModal == null) {
				return;
			}

			tempModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
			tempModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = confirmBtnText == string.Empty ? Translation.GetText("confirm") : confirmBtnText;
			tempModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(delegate { confirmOnclick.Invoke(); });

			tempModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = cancelBtnText == string.Empty ? Translation.GetText("cancel") : cancelBtnText;
			tempModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(delegate { CancelOnclick.Invoke(); });
		}
	}

	/// <summary>
	/// When no cancel action is given, Cancel closes the top modal; Confirm only runs
	/// confirmOnclick.
	/// </summary>
	public void ShowCloudBackupModal(string title, string message, Action confirmOnclick, Action cancelOnclick = null) {
		GameObject tempPrefab = Resources.Load<GameObject>("Modals/CloudBackupModal");
		GameObject tempModal = DisplayModal(tempPrefab, title);

		if (tempModal == null) {
			return;
		}

		if (cancelOnclick == null) {
			cancelOnclick = delegate { CloseModal(); };
		}

		tempModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
		tempModal.transform.Find("BottomPanel/ConfirmBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
		tempModal.transform.Find("BottomPanel/ConfirmBtn").GetComponent<Button>().onClick.AddListener(delegate { confirmOnclick.Invoke(); });

		tempModal.transform.Find("BottomPanel/CancelBtn/Text").GetComponent<Text>().text = Translation.GetText("cancel");
		tempModal.transform.Find("BottomPanel/CancelBtn").GetComponent<Button>().onClick.AddListener(delegate { cancelOnclick.Invoke(); });
	}

	/// <summary>
	/// Sets only the message and attaches no buttons here; the modal closes through the backdrop or
	/// the TopPanel close button attached in DisplayModal.
	/// </summary>
	public void ShowTextModal(string title, string message) {
		GameObject tempPrefab = null;
		GameObject tempModal = null;

		if (Game.isDesktop) {
            tempPrefab = Resources.Load<GameObject>("ConfirmModal_Desktop");
            tempModal = DisplayModal(tempPrefab, title);

			if (tempModal == null) {
				return;
			}
            tempModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;

        } else {
            tempPrefab = Resources.Load<GameObject>("Modals/NotificationModal");
            tempModal = DisplayModal(tempPrefab, title);

			if (tempModal == null) {
				return;
			}
            tempModal.transform.Find("BottomPanel/ModalText").GetComponent<Text>().text = message;
        }
    }
    #endregion Confirm Modal

    #region SaveLoad Modal	
	/// <summary>
	/// Sets the screen's new-game and load flags before drawing the slots. modalPanelActive is then
	/// cleared even though the modal stays on the stack, so IsModalDisplayed still returns true.
	/// </summary>
	public void ShowSaveLoadModal (bool isLoadGame, bool isNewGame = false) {
		GameObject tempPrefab = Resources.Load<GameObject>("Modals/SaveLoadModal");
		GameObject tempModal = DisplayModal(tempPrefab, Translation.GetText("save-load-game"));

		if (tempModal == null) {
			return;
		}

		SaveLoadScreen.init(isNewGame, isLoadGame);
		SaveLoadScreen.instance.drawSaveSlots();

		modalPanelActive = false;
	}

	/// <summary>
	/// Clone names keep the prefab name, such as "SaveLoadModal(Clone)", so a substring test finds
	/// the open save/load modal.
	/// </summary>
	public bool IsSaveLoadModalActive() {
		bool isActive = false;

		foreach (GameObject currModal in activeModals) {
			if (currModal.name.Contains ("SaveLoadModal")) {
				isActive = true;
				break;
			}
		}

		return isActive;
	}
    #endregion SaveLoad Modal

    #region Rate App Modal	
	/// <summary>
	/// Desktop and mobile differ only in the prefab path. No button handlers are attached here.
	/// </summary>
	public void ShowRateAppModal(bool pressedInSettings = false)
	{
		if (Game.isDesktop) {
            // GetInt returns 0 when the key is missing, so the modal shows until the stored flag
            // is nonzero. A request from settings shows it regardless.
            if (!Convert.ToBoolean(PlayerPrefs.GetInt("RATE_DONT_SHOW_STATUS")) || pressedInSettings) {
                GameObject tempPrefab = Resources.Load<GameObject>("RateAppModal_Desktop");
                GameObject tempModal = DisplayModal(tempPrefab, "Rate App");
            }
    	} else {
        	// Don't show this modal if player has pressed 'dont show this again'
        	if (!Convert.ToBoolean(PlayerPrefs.GetInt("RATE_DONT_SHOW_STATUS")) || pressedInSettings) {
                GameObject tempPrefab = Resources.Load<GameObject>("Modals/RateAppModal");
                GameObject tempModal = DisplayModal(tempPrefab, "Rate App");
        	}
    	}
    }
    #endregion Rate App Modal
}
