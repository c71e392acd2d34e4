using System.Collections.Generic;
using Facebook.Unity;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Facebook sign-in: logs in, asks for the user's email address, and asks the game's server for the
/// one-off login reward. The reward is only asked for while logged in, and the server decides it.
/// </summary>
public static class FacebookManager
{
	public static void FacebookLogin(FacebookCallback callback)
	{
		if (!FB.IsInitialized)
		{
			FB.Init();
		}
		FB.LogInWithReadPermissions(new List<string> { "public_profile", "email" }, result =>
		{
			bool success = string.IsNullOrEmpty(result.Error) && !result.Cancelled && result.AccessToken != null;
			if (success)
			{
				PlayerPrefs.SetString("preffacebookid", result.AccessToken.UserId);
			}
			callback(success, result);
		});
	}

	public static void GetEmailAddress(FacebookCallback callback)
	{
		FB.API("/me?fields=email", HttpMethod.GET, result =>
		{
			callback(string.IsNullOrEmpty(result.Error), result);
		});
	}

	/// <summary>
	/// emailConsent is 1 when the user shared an email address, else 0. Without a login nothing is
	/// asked for.
	/// </summary>
	public static void AwardFacebookLoginReward(string email, int emailConsent)
	{
		if (!FB.IsLoggedIn)
		{
			return;
		}
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "facebooklogin");
		data.Add("facebookid", AccessToken.CurrentAccessToken.UserId);
		data.Add("email", email);
		data.Add("emailconsent", emailConsent.ToString());
		data.Add("custid", PlayerPrefs.GetString("prefservercid"));
		new AjaxRequest().Post(data, AwardFacebookLoginRewardCallback);
	}

	static void AwardFacebookLoginRewardCallback(WWW response)
	{
		JSONNode answer = JSON.Parse(response.text);
		if (answer == null || !answer["success"].AsBool)
		{
			return;
		}
		// The server answers with the account's new credit balance.
		Game.instance.SaveSMCreditValue(answer["CustomerSPData"]["Credits"].AsInt);
	}
}
