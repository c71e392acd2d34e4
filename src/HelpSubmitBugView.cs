using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The help modal's bug report form: a text of at least five characters is sent with Confirm.
/// </summary>
public class HelpSubmitBugView : MonoBehaviour
{
	public void Init(Help help)
	{
		InputField input = transform.Find("InfoPanel/InputField").GetComponent<InputField>();
		Button submit = transform.Find("InfoPanel/InputField/SubmitBtn").GetComponent<Button>();
		submit.onClick.RemoveAllListeners();
		submit.onClick.AddListener(() =>
		{
			if (input.text.Length < 5)
			{
				return;
			}
			help.SubmitBug(input.text);
			input.text = string.Empty;
		});
	}
}
