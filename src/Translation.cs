using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's texts by key, read from the strings file of the saved language
/// (Resources/Translations). The file holds one "key=value" a line; "\n" in a value is a line
/// break, and lines starting with # are comments. Templates mark their fields as {Name}.
/// </summary>
public class Translation
{
	private const string DEFAULT_LANGUAGE = "en_EN";

	// Strings file of each language, under Resources. Only English ships.
	private static readonly Dictionary<string, string> languageFiles = new Dictionary<string, string>
	{
		{ "en_EN", "Translations/english" }
	};

	private static Dictionary<string, string> texts;
	private static readonly object loadLock = new object();

	/// <summary>The language in PlayerPrefs "PrefLang", or English when none (or an unknown one) is set.</summary>
	public static string GetSavedLanguage()
	{
		string language = PlayerPrefs.GetString("PrefLang");
		return Constants.AVAILABLE_LANGUAGES.ContainsKey(language) ? language : DEFAULT_LANGUAGE;
	}

	/// <summary>
	/// (Re)reads the strings of the saved language. A first run has no language saved yet: the
	/// default is saved, so dates and numbers are shown in that language's culture too.
	/// </summary>
	public static void LoadTranslationFromFile()
	{
		string language = GetSavedLanguage();
		if (!PlayerPrefs.HasKey("PrefLang"))
		{
			PlayerPrefs.SetString("PrefLang", language);
		}

		Dictionary<string, string> loaded = new Dictionary<string, string>();
		TextAsset file = Resources.Load<TextAsset>(languageFiles[language]);
		foreach (string rawLine in file.text.Split('\n'))
		{
			string line = rawLine.TrimEnd('\r');
			int separator = line.IndexOf('=');
			if (line.StartsWith("#") || separator <= 0)
			{
				continue;
			}
			loaded[line.Substring(0, separator)] = line.Substring(separator + 1).Replace("\\n", "\n");
		}

		lock (loadLock)
		{
			texts = loaded;
		}
	}

	/// <summary>The text of key; a key the strings file lacks is shown as the key itself.</summary>
	public static string GetText(string key)
	{
		lock (loadLock)
		{
			if (texts == null)
			{
				LoadTranslationFromFile();
			}
			string text;
			return texts.TryGetValue(key, out text) ? text : key;
		}
	}

	/// <summary>Fills each {Name} field of the template with its value.</summary>
	public static string TemplateReplace(string template, Dictionary<string, string> values)
	{
		foreach (KeyValuePair<string, string> value in values)
		{
			template = template.Replace("{" + value.Key + "}", value.Value);
		}
		return template;
	}

	/// <summary>
	/// Shows the name of a club mode screen (Constants.ScreenNames) on the page name text. Returns
	/// false for an id that is not a screen.
	/// </summary>
	public static bool TranslateScreenName(GameObject pageName, int screenID)
	{
		if (!Enum.IsDefined(typeof(Constants.ScreenNames), screenID))
		{
			return false;
		}
		string name = ((Constants.ScreenNames)screenID).ToString();
		pageName.GetComponent<Text>().text = GetText("screen-" + name.ToLowerInvariant().Replace('_', '-'));
		return true;
	}

	/// <summary>
	/// Shows the name of an international screen (Constants.ScreenIDs) on the page name text.
	/// Returns false for an id that is not a screen.
	/// </summary>
	public static bool TranslateScreenNameInt(GameObject pageName, int screenID)
	{
		if (!Enum.IsDefined(typeof(Constants.ScreenIDs), screenID))
		{
			return false;
		}
		string name = ((Constants.ScreenIDs)screenID).ToString();
		pageName.GetComponent<Text>().text = GetText("screen-int-" + name.ToLowerInvariant());
		return true;
	}

	/// <summary>The fixed label of the top bar: the continue button.</summary>
	public static void TranslateTopBar(GameObject topBar)
	{
		SetLabel(topBar, "ContinueBtn/Continue", "continue");
	}

	/// <summary>The fixed labels of the tactics screen: the instruction titles and the buttons.</summary>
	public static void TranslateTacticsScreen(GameObject screen)
	{
		SetLabel(screen, "TeamInstructions/Content/TeamInstrPanel/TacklingStyle/Title", "inst-tacklingstyle");
		SetLabel(screen, "TeamInstructions/Content/TeamInstrPanel/PassingStyle/Title", "inst-passingstyleid");
		SetLabel(screen, "TeamInstructions/Content/TeamInstrPanel/Tempo/Title", "inst-tempoid");
		SetLabel(screen, "TeamInstructions/Content/TeamInstrPanel/Mentality/Title", "inst-mentality");
		SetLabel(screen, "TeamInstructions/Content/TeamInstrPanel/Attacking Style/Title", "inst-attackingstyle");
		SetLabel(screen, "TeamInstructions/Content/TeamInstrPanel/Pressing/Title", "inst-pressingid");
		SetLabel(screen, "PlayerInstructions/Content/Captain/Title", "inst-captain");
		SetLabel(screen, "PlayerInstructions/Content/PenaltyTaker/Title", "inst-penaltytaker");
		SetLabel(screen, "PlayerInstructions/Content/FreeKicks/Title", "inst-deadballtaker");
		SetLabel(screen, "PlayerInstructions/Content/CornerTaker/Title", "inst-cornertaker");
		SetLabel(screen, "PlayerInstructions/Content/playmaker/Title", "inst-playmaker");
		SetLabel(screen, "AutoPickButton/Text", "auto-pick");
	}

	/// <summary>The column headers of the squad modal; each header is named after its sort column.</summary>
	public static void TranslateSquadModalInt(GameObject headers)
	{
		SetLabel(headers, "Pos/Text", "Squad-Position");
		SetLabel(headers, "Name/Text", "Squad-Name");
		SetLabel(headers, "Rating/Text", "Squad-Rating");
		SetLabel(headers, "Age/Text", "Squad-Age");
		SetLabel(headers, "Value/Text", "Squad-Value");
		SetLabel(headers, "Condition/Text", "Squad-Con");
		SetLabel(headers, "PlayerMoral/Text", "Squad-Mor");
	}

	private static void SetLabel(GameObject root, string path, string key)
	{
		Transform label = root.transform.Find(path);
		if (label != null)
		{
			label.GetComponent<Text>().text = GetText(key);
		}
	}
}
