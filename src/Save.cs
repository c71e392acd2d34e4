using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Save slots of the club game. A slot is the file "SM2018_save_SLOT" in the data folder, holding
/// the slot's metadata (tag "metadata") and the club game: managed clubs, season, date and manager
/// (tags "managedclub", "season", "date", "manager"). Cloud copies are kept by the server.
/// </summary>
public class Save
{
	private const int NUM_SLOTS = 5;

	/// <summary>The slot being played, -1 when no club game is loaded.</summary>
	public static int currentSlot = -1;
	/// <summary>Format version of the save being read or written (6 is the current one).</summary>
	public static int saveVersion = 6;
	/// <summary>Set while a save is being written, and during a matchday, when no save may start.</summary>
	public static bool saveInProgress = false;
	/// <summary>Set when LoadData could not load the slot; the caller clears it.</summary>
	public static bool LoadGameFailure = false;
	/// <summary>Each local slot against its cloud copy, as the server last said.</summary>
	public static Dictionary<int, SaveCloudStatus> SaveStatus = new Dictionary<int, SaveCloudStatus>();

	private static string SlotFile(int slot)
	{
		return "SM2018_save_" + slot;
	}

	/// <summary>
	/// Writes the club game to the slot. Nothing is written without a slot or while a save or a
	/// matchday is in progress; a failed write is left to the UI's save error report.
	/// </summary>
	public static void SaveData(int slot, bool showAnimation)
	{
		if (slot < 0 || saveInProgress)
		{
			return;
		}
		saveInProgress = true;
		if (showAnimation)
		{
			Helpers.ShowSaveToast();
		}
		Game game = Game.instance;
		try
		{
			string file = SlotFile(slot);
			int clubID = Game.GetCurrentUserClubID();
			SaveMetadata metadata = new SaveMetadata();
			metadata.Name = Club.GetName(clubID);
			metadata.ClubBadge = game.g_ClubData[clubID].LogoFilename;
			metadata.GameDate = game.CurrentDate;
			metadata.SaveDate = DateTime.Now;
			metadata.BuildVersion = Application.version;
			metadata.DataFileName = file;
			metadata.Balance = (int)game.ManagedClub[game.g_currUser].Balance;
			metadata.LeaguePosition = Club.GetLeaguePosition(clubID);
			metadata.clubId = clubID;
			ES2.Save(metadata, file + "?tag=metadata");
			ES2.Save(game.ManagedClub, file + "?tag=managedclub");
			ES2.Save(game.g_season, file + "?tag=season");
			ES2.Save(game.CurrentDate, file + "?tag=date");
			ES2.Save(game.ManagedProfile, file + "?tag=manager");
			currentSlot = slot;
			if (showAnimation)
			{
				Helpers.ShowSaveToastDone();
			}
		}
		catch (Exception exception)
		{
			Debug.LogError("Save::SaveData() - failed to save slot " + slot + " - " + exception.Message);
			Game.saveError = true;
			Game.isOutOfMemoryError = exception is OutOfMemoryException;
		}
		saveInProgress = false;
	}

	/// <summary>
	/// Reads the club game of the slot into the game (run through Thread Ninja). A missing or
	/// unreadable slot sets LoadGameFailure.
	/// </summary>
	public static IEnumerator LoadData(int slot, string customerID)
	{
		string file = SlotFile(slot);
		Game game = Game.instance;
		try
		{
			game.g_loadingSaveGame = true;
			game.ManagedClub = ES2.Load<ManagedClub[]>(file + "?tag=managedclub");
			game.g_season = ES2.Load<Season>(file + "?tag=season");
			game.CurrentDate = ES2.Load<DateTime>(file + "?tag=date");
			game.ManagedProfile = ES2.Load<Game.ManagerProfile>(file + "?tag=manager");
			Game.isInternational = false;
			currentSlot = slot;
		}
		catch (Exception exception)
		{
			Debug.LogError("Save::LoadData() - failed to load slot " + slot + " for customer " + customerID + " - " + exception.Message);
			LoadGameFailure = true;
		}
		game.g_loadingSaveGame = false;
		yield break;
	}

	/// <summary>The metadata of the slot, or null when the slot is empty.</summary>
	public static SaveMetadata LoadMetaData(int slot)
	{
		string identifier = SlotFile(slot) + "?tag=metadata";
		return ES2.Exists(identifier) ? ES2.Load<SaveMetadata>(identifier) : null;
	}

	/// <summary>The metadata of every slot that holds a save, by slot.</summary>
	public static Dictionary<int, SaveMetadata> GetSaveGameSlotMetadata()
	{
		Dictionary<int, SaveMetadata> slots = new Dictionary<int, SaveMetadata>();
		for (int slot = 0; slot < NUM_SLOTS; slot++)
		{
			SaveMetadata metadata = LoadMetaData(slot);
			if (metadata != null)
			{
				slots.Add(slot, metadata);
			}
		}
		return slots;
	}

	/// <summary>The slot saved last, -1 when there is none.</summary>
	public static int GetMostRecentSaveID(Dictionary<int, SaveMetadata> slots)
	{
		int recent = -1;
		foreach (KeyValuePair<int, SaveMetadata> slot in slots)
		{
			if (recent == -1 || slot.Value.SaveDate > slots[recent].SaveDate)
			{
				recent = slot.Key;
			}
		}
		return recent;
	}

	/// <summary>
	/// Asks the server when each cloud copy was saved: a cloud copy newer than the local slot makes
	/// the slot out of date; no answer leaves every slot offline. The start screen then shows it.
	/// </summary>
	public static void GetSaveCloudStatus()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "getcloudsaves");
		data.Add("custid", PlayerPrefs.GetString("prefservercid"));
		NewRequest().Post(data, GetSaveCloudStatusCallback);
	}

	private static void GetSaveCloudStatusCallback(WWW response)
	{
		JSONNode answer = JSON.Parse(response.text);
		bool online = answer != null && answer["success"].AsBool;
		foreach (KeyValuePair<int, SaveMetadata> slot in GetSaveGameSlotMetadata())
		{
			SaveCloudStatus status = online ? SaveCloudStatus.UpToDate : SaveCloudStatus.Offline;
			if (online)
			{
				JSONNode cloud = answer["saves"][slot.Key.ToString()];
				DateTime cloudDate;
				if (cloud != null && DateTime.TryParse((string)cloud["savedate"], out cloudDate) && cloudDate > slot.Value.SaveDate)
				{
					status = SaveCloudStatus.OutOfDate;
				}
			}
			SaveStatus[slot.Key] = status;
		}
		UI.GetInstance().UpdateSaveStatus();
	}

	/// <summary>Sends the slot's file to the server as its cloud copy (attempt counts the retries).</summary>
	public static void CopySaveToCloud(int slot, int attempt)
	{
		string path = Path.Combine(Application.persistentDataPath, SlotFile(slot));
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "savetocloud");
		data.Add("custid", PlayerPrefs.GetString("prefservercid"));
		data.Add("slot", slot.ToString());
		data.Add("attempt", attempt.ToString());
		data.Add("save", File.Exists(path) ? Convert.ToBase64String(File.ReadAllBytes(path)) : string.Empty);
		NewRequest().Post(data, CopySaveToCloudCallback);
	}

	private static void CopySaveToCloudCallback(WWW response)
	{
		UI.GetInstance().HideGenericLoading();
		JSONNode answer = JSON.Parse(response.text);
		if (answer != null && answer["success"].AsBool)
		{
			Helpers.ShowSaveToastDone();
		}
		else
		{
			Helpers.ShowToast(Translation.GetText("error-server"));
		}
	}

	/// <summary>Replaces the most recent slot with its newer cloud copy, then loads it.</summary>
	public static void DownloadUpdatedCloudSaveAndLoad()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "downloadcloudsave");
		data.Add("custid", PlayerPrefs.GetString("prefservercid"));
		data.Add("slot", GetMostRecentSaveID(GetSaveGameSlotMetadata()).ToString());
		NewRequest().Post(data, DownloadUpdatedCloudSaveCallback);
	}

	private static void DownloadUpdatedCloudSaveCallback(WWW response)
	{
		ModalController.Instance().CloseModal();
		JSONNode answer = JSON.Parse(response.text);
		if (answer == null || !answer["success"].AsBool)
		{
			Helpers.ShowToast(Translation.GetText("load-game-failed"));
			return;
		}
		int slot = answer["slot"].AsInt;
		File.WriteAllBytes(Path.Combine(Application.persistentDataPath, SlotFile(slot)), Convert.FromBase64String((string)answer["save"]));
		SaveStatus[slot] = SaveCloudStatus.UpToDate;
		UI.GetInstance().StartCoroutine(UI.GetInstance().LoadSaveGameButtonClickHandler(slot));
	}

	/// <summary>Reports a failed save to the server.</summary>
	public static void SendErrorToDatabase()
	{
		Dictionary<string, string> data = new Dictionary<string, string>();
		data.Add("action", "saveerror");
		data.Add("custid", PlayerPrefs.GetString("prefservercid"));
		data.Add("slot", currentSlot.ToString());
		data.Add("version", saveVersion.ToString());
		NewRequest().Post(data, response => { });
	}

	private static AjaxRequest NewRequest()
	{
		return UI.GetInstance().gameObject.AddComponent<AjaxRequest>();
	}
}
