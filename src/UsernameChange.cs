/*
 * Lets the player rename their manager, with an optimistic local update. The new name is written
 * to PlayerPrefs and the profile before the server replies. ChangeUsernameCallback then handles a
 * failure, either by forcing a default name when the name is rejected for banned words, or by
 * restoring the name saved in previousUsername. The component itself only enables the confirm
 * button once the input is at least 3 characters.
 */
using UnityEngine;
using System.Collections.Generic;
using SimpleJSON;
using System;
using UnityEngine.UI;

public class UsernameChange : MonoBehaviour
{
	/// <summary>
	/// This is static because both the static request and its callback need it. Each call to
	/// ChangeUsername overwrites it.
	/// </summary>
	static string previousUsername = string.Empty;

	private Button confirmUserButton;
	private Text usernameInput;

	// Use this for initialization
	void Start ()
	{
		usernameInput = GameObject.Find("UsernameInput").GetComponent<Text>();
		confirmUserButton = GameObject.Find("ConfirmUsernameBtn").GetComponent<Button>();

		confirmUserButton.onClick.AddListener( () =>
		{
			ChangeUsername(usernameInput.text);
		} );
	}

	void Update()
	{
		// This is checked every frame, so the button turns on at 3 characters and off again below
		// that.
		if( usernameInput.text.Length < 3 )
		{
			confirmUserButton.interactable = false;
		}
		else
		{
			confirmUserButton.interactable = true;
		}
	}

	public static void ChangeUsername(string username, bool showToast = true)
	{
		var ajax = UI.GetInstance().gameObject.AddComponent<AjaxRequest>();
		var wwwForm = new Dictionary<string, string>();
		wwwForm.Add("action", "savemanagername");
		wwwForm.Add("managername", username);
		wwwForm.Add("custid", PlayerPrefs.GetString("prefservercid"));

		// The modal is closed before the request is sent, so the player is not kept waiting on the
		// server.
		ModalController.Instance().CloseModal();

		//Save the previous username used
		previousUsername = PlayerPrefs.GetString("playerusernamekey1234");

		//Save the new manager name to player prefs
		//At this point we are assuming that the json has saved it sucessfully. If not we will rever to the above saved value
		PlayerPrefs.SetString("playerusernamekey1234", username);

		//Update the profile manager name
		if (Game.GetInstance().ManagedProfile != null)
		{
			Game.GetInstance().ManagedProfile.managerName = username;
		}

		// The request is asynchronous, and the UI refresh below runs with the optimistic name
		// before any reply arrives.
		ajax.Post(wwwForm, ChangeUsernameCallback);

		if (!Game.isInternational)
		{
			if(GameObject.Find( "TopBar" ))
				UI.GetInstance().UpdateTopBar();
		}
		else
		{
			if(GameObject.Find( "TopBar" ))
				UI.GetInstance().UpdateTopBarInt();
		}

		if( GameObject.Find( "SettingsModal" ) )
		{
			GameObject.Find( "ChangeName" ).transform.Find( "Button/Text" ).GetComponent<Text>().text = ManagerData.GetName( 0 );
		}


		Game.instance.setOnesdknRoleData( Convert.ToInt32(PlayerPrefs.GetString("prefservercid")), username, Game.instance.smCredits, username );
	}

	public static void ChangeUsernameCallback(WWW response)
	{
		// The response body must be JSON with a success field. The error field is only read when
		// success is false.
		JSONNode responseJSON = JSON.Parse (response.text);
		bool success = Convert.ToBoolean(responseJSON["success"]);

		Game.LogConsole("###ChangeUsernameCallback response.text: "+response.text);

		if (!success)
		{
			string errorMsg = string.Empty;
			
			if (responseJSON["error"] != null)
			{
				errorMsg = Convert.ToString (responseJSON ["error"]);

				// For a banned name, the stored name is set to the translated default and the
				// change modal is reopened, so the player has to choose again.
				if(errorMsg == "bannedwords")
				{
					Helpers.ShowToast(Translation.GetText("name-not-allowed"));
					PlayerPrefs.SetString("playerusernamekey1234", Translation.GetText("Squad-Manager"));

					ModalController.Instance().ShowUsernameChangeModal(false);
					if(GameObject.Find( "TopBar" ))
						UI.GetInstance().UpdateTopBar();

					if( GameObject.Find( "SettingsModal" ) )
					{
						GameObject.Find( "ChangeName" ).transform.Find( "Button/Text" ).GetComponent<Text>().text = ManagerData.GetName( 0 );
					}
				}
			}

			Game.LogConsole("Name Change previous name = " + previousUsername);

			// The revert is skipped when no usable previous name was saved (null or the literal
			// text "null") and in the banned-words case, which has already set a name.
			if(previousUsername != null && previousUsername.ToLower() != "null" && errorMsg != "bannedwords")
			{
				//Revert the changes if something goes wrong.
				PlayerPrefs.SetString("playerusernamekey1234", previousUsername);

				//Update the profile manager name
				if (Game.GetInstance().ManagedProfile != null)
				{
					Game.GetInstance().ManagedProfile.managerName = previousUsername;
				}
			}

			if( GameObject.Find( "SettingsModal" ) )
			{
				GameObject.Find( "ChangeName" ).transform.Find( "Button/Text" ).GetComponent<Text>().text = previousUsername;
			}
		}
	}
}
