using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The save and load modal's slots (SaveLoadModal, its "Slot0" to "Slot4"): each shows its save,
/// and loads it or saves the game into it, as the modal was opened for.
/// </summary>
public class SaveLoadScreen
{
	const int NUM_SLOTS = 5;

	public static SaveLoadScreen instance;

	bool isNewGame;
	bool isLoadGame;

	public static void init(bool isNewGame, bool isLoadGame)
	{
		instance = new SaveLoadScreen { isNewGame = isNewGame, isLoadGame = isLoadGame };
	}

	public void drawSaveSlots()
	{
		GameObject modal = GameObject.Find("SaveLoadModal(Clone)");
		if (modal == null)
		{
			return;
		}
		Dictionary<int, SaveMetadata> saves = Save.GetSaveGameSlotMetadata();
		for (int slot = 0; slot < NUM_SLOTS; slot++)
		{
			int slotID = slot;
			Transform slotObject = modal.transform.Find("BottomPanel/Slot" + slot);
			bool used = saves.ContainsKey(slot);
			slotObject.Find("Text").GetComponent<Text>().text = used
				? saves[slot].Name + " " + saves[slot].GameDate.ToString("dd/MM/yyyy")
				: Translation.GetText("empty");
			Button button = slotObject.GetComponent<Button>();
			button.onClick.RemoveAllListeners();
			// Loading needs a save in the slot; a new game may only take an empty one.
			button.interactable = isLoadGame ? used : !(isNewGame && used);
			button.onClick.AddListener(() =>
			{
				ModalController.Instance().CloseModal();
				if (isLoadGame)
				{
					UI.GetInstance().StartCoroutine(UI.GetInstance().LoadSaveGameButtonClickHandler(slotID));
				}
				else
				{
					Save.SaveData(slotID, true);
				}
			});
		}
	}
}
