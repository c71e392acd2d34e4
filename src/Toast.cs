using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A short message over the screen: ShowToast puts the text on the "Text" child, shows it and
/// hides it again after a few seconds. A new message restarts the wait. The toast object itself
/// stays active, as callers look it up with GameObject.Find, which skips inactive objects.
/// </summary>
public class Toast : MonoBehaviour
{
	private const float SHOW_SECONDS = 3f;

	private Coroutine hideCoroutine;

	public void ShowToast(string message)
	{
		transform.Find("Text").gameObject.SetActive(true);
		transform.Find("Text").GetComponent<Text>().text = message;
		if (hideCoroutine != null)
		{
			StopCoroutine(hideCoroutine);
		}
		hideCoroutine = StartCoroutine(HideAfterDelay());
	}

	private IEnumerator HideAfterDelay()
	{
		yield return new WaitForSeconds(SHOW_SECONDS);
		hideCoroutine = null;
		transform.Find("Text").gameObject.SetActive(false);
	}
}
