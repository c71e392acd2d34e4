using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game state shown outside the screens: the date on the loading spinner's calendar, which ticks on
/// while days are played.
/// </summary>
public static class AppInterface
{
	public static void UpdateSpinnerDate(DateTime date)
	{
		GameObject overlayCanvas = GameObject.Find("OverlayCanvas");
		if (overlayCanvas == null)
		{
			return;
		}
		// The stored language uses "_" and .NET culture names "-"; "en-EN" is British English.
		string language = PlayerPrefs.GetString("PrefLang").Replace("_", "-");
		if (language == "en-EN" || language == string.Empty)
		{
			language = "en-GB";
		}
		CultureInfo culture = CultureInfo.CreateSpecificCulture(language);
		Transform calendar = overlayCanvas.transform.Find("LoadSpinner/LoadingPanel/GameCalendar");
		calendar.Find("Game Date").GetComponentInChildren<Text>().text = date.ToString("ddd dd MMM yyyy", culture);
		calendar.Find("Game Time").GetComponentInChildren<Text>().text = date.ToString("hh:mm tt", culture);
	}
}
