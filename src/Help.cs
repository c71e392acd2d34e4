using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The help modal (SubmitBugModal): its FAQ topic buttons, the bug report form and the list of
/// reports sent. SubmitBug also works on its own (new Help()) to send a report.
/// </summary>
public class Help : MonoBehaviour
{
	HelpModel model;
	HelpSupportTicketView ticketView;

	public void Init(HelpSubmitBugView bugView, HelpSupportTicketView ticketView, HelpModel model)
	{
		this.model = model;
		this.ticketView = ticketView;
		bugView.Init(this);
		ticketView.Draw(model);

		// Each topic button opens the FAQ of its topic (1 for the first button).
		Transform topics = transform.Find("BottomPanel/BtnContainer");
		for (int i = 0; i < topics.childCount; i++)
		{
			Button topic = topics.GetChild(i).GetComponent<Button>();
			if (topic != null)
			{
				int select = i + 1;
				topic.onClick.RemoveAllListeners();
				topic.onClick.AddListener(() => ModalController.Instance().ShowHelpText(gameObject, select));
			}
		}
	}

	public void SubmitBug(string message)
	{
		Dictionary<string, string> parameters = new Dictionary<string, string>();
		parameters.Add("action", "sendBugReport");
		parameters.Add("ManagerName", PlayerPrefs.GetString("playerusernamekey1234"));
		parameters.Add("custid", PlayerPrefs.GetString("prefservercid"));
		parameters.Add("message", message);
		new AjaxRequest().Post(parameters, SubmitBugCallback);

		HelpModel.GetInstance().SentReports.Add(message);
		if (ticketView != null)
		{
			ticketView.Draw(model);
		}
	}

	void SubmitBugCallback(WWW response)
	{
		Helpers.ShowToast(Translation.TemplateReplace(Translation.GetText("bug-report-success"), new Dictionary<string, string>
		{
			{ "Bug Report", Translation.GetText("bug-report") }
		}));
	}
}
