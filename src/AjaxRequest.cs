using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts a form of fields to the game's server and hands the answer to a callback once it has
/// arrived. It runs as a component (AddComponent) or on its own (new AjaxRequest()); either way the
/// request is waited for in a coroutine, so the callback runs on a later frame, as it would online.
/// </summary>
public class AjaxRequest : MonoBehaviour
{
	// The server's script, relative to the game's server.
	const string ServerScript = "ajax.php";

	public void Post(Dictionary<string, string> fields, AjaxRequestWWWCallback callback)
	{
		WWWForm form = new WWWForm();
		foreach (KeyValuePair<string, string> field in fields)
		{
			form.AddField(field.Key, field.Value);
		}
		StartCoroutine(WaitForAnswer(new WWW(ServerScript, form), callback));
	}

	IEnumerator WaitForAnswer(WWW request, AjaxRequestWWWCallback callback)
	{
		yield return request;
		if (callback != null)
		{
			callback(request);
		}
	}
}
