using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The help modal's list of the reports the player has sent, one a line.
/// </summary>
public class HelpSupportTicketView : MonoBehaviour
{
	public void Draw(HelpModel model)
	{
		transform.Find("Text").GetComponent<Text>().text = string.Join("\n", model.SentReports);
	}
}
