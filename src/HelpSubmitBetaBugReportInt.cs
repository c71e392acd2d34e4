/*
 * Runs a beta report modal where the player picks a bug report or feedback, types a message and
 * posts it to the server. Start finds the modal's panels and wires the menu buttons to
 * ShowTextEntryfield, which swaps the menu for the text view and stores the chosen ReportType in
 * currentType. Update keeps the submit button disabled until the message is long enough.
 * Submitting returns to the menu, closes the modal and posts the report, and SubmitBugCallback
 * then shows a confirmation toast.
 */
using System;
using System.Collections.Generic;
using SmartLocalization;
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public class HelpSubmitBetaBugReportInt : MonoBehaviour
{
    private enum ReportType
    {
        Bug,
        Feedback
    }

    // Bug Reports
    private Button ReportBugBtn;

    // Feedback Reports
    private Button FeedbackBtn;

    // Report Button
    private Button submitButton;
    private Text bugInput;
    private GameObject modal;

    // Container
    private GameObject bottomPanel;
    private GameObject betaMenu;
    private GameObject scrollView;

    /// <summary>
    /// Set by ShowTextEntryfield and read by the submit listener, so it holds whichever report type
    /// was opened last.
    /// </summary>
    private ReportType currentType;

    private void Start()
    {
        modal = GameObject.Find("SubmitBugModal_Int(Clone)").gameObject;

        bottomPanel = modal.transform.Find("BottomPanel").gameObject;
        betaMenu = bottomPanel.transform.Find("BETAMenu").gameObject;
        scrollView = bottomPanel.transform.Find("ScrollView").gameObject;

        modal.transform.Find("TopPanel/Text").GetComponent<Text>().text = Translation.GetText("bug-report");
        bugInput = scrollView.transform.Find("InfoPanel/InputField/BugInput").GetComponent<Text>();

        submitButton = scrollView.transform.Find("InfoPanel/InputField/SubmitBtn").GetComponent<Button>();
        submitButton.onClick.AddListener(() =>
        {
            // The menu is restored first, and the message is then read from bugInput, whose text
            // is not cleared by hiding the view.
            BackToMenuOptions();
            SubmitBug(currentType);
        });

        // Bug Listener
        ReportBugBtn = bottomPanel.transform.Find("BETAMenu/BETAPanel/BETAMenuView/BETAInfoPanel/BugReportBtn").GetComponent<Button>();
        // Code 1 opens the bug prompt and code 2 opens the feedback prompt, matching the cases in
        // ShowTextEntryfield.
        ReportBugBtn.onClick.AddListener(() => { ShowTextEntryfield(1); });

        // Feedback Listener
        ReportBugBtn = bottomPanel.transform.Find("BETAMenu/BETAPanel/BETAMenuView/BETAInfoPanel/FeedbackReportBtn").GetComponent<Button>();
        ReportBugBtn.onClick.AddListener(() => { ShowTextEntryfield(2); });
    }

    private void Update()
    {
        // Checked every frame against the displayed text: "abcd" (4 characters) keeps submit
        // disabled, while "abcde" (5) enables it.
        if (bugInput.text.Length < 5)
        {
            submitButton.interactable = false;
        }
        else
        {
            submitButton.interactable = true;
        }
    }

    /**
     *  Type = 1: Bug
     *  Type = 2: Feedback
     */
    private void ShowTextEntryfield(int screen)
    {
        betaMenu.SetActive(false);
        scrollView.SetActive(true);

        // Any code other than 1 or 2 still shows the text view but leaves the prompt and
        // currentType unchanged.
        switch (screen)
        {
            // Bug Type
            case 1:
                var bugText = Translation.TemplateReplace(Translation.GetText("enter-bug-description"), new Dictionary<string, string>
                    {
                        { "Number", 50.ToString() }
                    });
                modal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = bugText;
                currentType = ReportType.Bug;
                break;

            // Feedback Type
            case 2:
                string feedbackText = Translation.GetText("leave-feedback");
                modal.transform.Find("BottomPanel/ScrollView/InfoPanel/Text").GetComponent<Text>().text = feedbackText;
                currentType = ReportType.Feedback;
                break;
        }

        modal.transform.Find("BottomPanel/ScrollView/InfoPanel/InputField/SubmitBtn/Text").GetComponent<Text>().text = Translation.GetText("confirm");
        // Return clears the typed text before going back to the menu, so the next prompt opens
        // empty.
        scrollView.transform.Find("ReturnBtn").GetComponent<Button>().onClick.AddListener(() =>
        {
            ClearField();
            BackToMenuOptions();
        });
    }

    /**
     * Method to empty the text from the input field,
     * By calling this method, the user will no longer have prefilled text.
     */
    private void ClearField()
    {
        InputField input = scrollView.transform.Find("InfoPanel/InputField").GetComponent<InputField>();
        input.Select();
        input.text = string.Empty;
    }

    /**
     * Method to switch back to menu from text input field.
     */
    private void BackToMenuOptions()
    {
        betaMenu.SetActive(true);
        scrollView.SetActive(false);
    }

    /**
     * Method to submit the report to the server.
     */
    private void SubmitBug(ReportType current)
    {
        AjaxRequest request = new AjaxRequest();
        Dictionary<string, string> parameters = new Dictionary<string, string>();
        // The server receives both forms of the type: the enum name, such as "Bug", and the
        // numeric id, where Bug gives 1 and Feedback gives 2.
        int type = (current == ReportType.Bug) ? 1 : 2;

        parameters.Add("action", "sendBetaBugReport");
        parameters.Add("type", current.ToString());
        parameters.Add("typeid", type.ToString());
        parameters.Add("ManagerName", PlayerPrefs.GetString("playerusernamekey1234"));
        parameters.Add("custid", PlayerPrefs.GetString("prefservercid"));
        parameters.Add("message", bugInput.text.ToString());

        // The modal is closed before the request is sent, so the outcome is reported only through
        // the callback's toast.
        ModalController.Instance().CloseModal();
        request.Post(parameters, SubmitBugCallback);
    }

    /**
     * Callback for submitting bug reports.
     */
    public void SubmitBugCallback(WWW response)
    {
        string text = string.Empty;

        // The "Bug Report" placeholder is filled with the translated label. The response argument
        // is not read, so the same toast appears whatever the server returns.
        text = Translation.TemplateReplace(Translation.GetText("bug-report-success"), new Dictionary<string, string>
            {
            { "Bug Report", Translation.GetText("bug-report") }
            });
        Helpers.ShowToast(text);
    }
}
