using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player card of the profiles and messages: photo, name, position, age, nationality, rating,
/// and the mini attributes (attack and defence).
/// </summary>
public class PlayerCard : MonoBehaviour
{
	/// <summary>Shows the mini attribute panel (ATK and DEF) empty, ready to be drawn.</summary>
	public void InitAttributesPanel()
	{
		foreach (string group in new[] { "ATK", "DEF" })
		{
			transform.Find(group).gameObject.SetActive(true);
			transform.Find(group + "/Num").GetComponent<Text>().text = string.Empty;
		}
	}

	/// <summary>The card of a club game player; the rating is his club rating.</summary>
	public void FillPlayerDetails(int playerID, int clubID)
	{
		FillDetails(playerID, Player.GetRating(playerID));
	}

	/// <summary>The card of an international player; the rating is his international rating.</summary>
	public void FillPlayerDetailsInt(int playerID)
	{
		FillDetails(playerID, InternationalPlayer.GetOverallRating(playerID));
	}

	void FillDetails(int playerID, int rating)
	{
		int position = Player.GetPosition(playerID, true);
		transform.Find("Name").GetComponent<Text>().text = Player.GetName(playerID, false);
		transform.Find("Position").GetComponent<Text>().text = Helpers.GetPlayerPositionString(position);
		transform.Find("Position").GetComponent<Text>().color = Player.GetPositionColour(playerID);
		transform.Find("Age").GetComponent<Text>().text = Translation.GetText("Squad-Age") + ": " + Player.GetAge(playerID);
		transform.Find("Rating/Num").GetComponent<Text>().text = rating.ToString();
		int countryID = PlayerData.GetCountryDataID(playerID);
		transform.Find("Nationality").GetComponent<Text>().text = CountryData.GetNationality(countryID);
		transform.Find("Flag").GetComponent<Image>().sprite = ImageController.GetCountryFlag(CountryData.GetCode(countryID));
	}

	/// <summary>Attack and defence on the rating scale; hideValues shows them as unknown.</summary>
	public void DrawPlayerMiniAttributes(int playerID, bool hideValues = false)
	{
		PlayerAttributes attributes = Attributes.GetAttributesForDisplay(playerID);
		DrawMiniAttribute("ATK", hideValues ? -1 : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.ATTACK]);
		DrawMiniAttribute("DEF", hideValues ? -1 : attributes.groupedAttrs[(int)PlayerAttributes.Grouped.DEFENCE]);
	}

	void DrawMiniAttribute(string group, int value)
	{
		transform.Find(group + "/Num").GetComponent<Text>().text = value < 0 ? AttributesFunctions.GetHiddenAttributeDisplayString() : value.ToString();
	}

	/// <summary>Loads the player's photo into the card (a placeholder when he has none).</summary>
	public void GetPlayerImage(int playerID)
	{
		Image photo = transform.Find("PlayerImage").GetComponent<Image>();
		string fileName = Game.instance.g_PlayerData.ContainsKey(playerID) ? Game.instance.g_PlayerData[playerID].PhotoFileName : null;
		if (string.IsNullOrEmpty(fileName))
		{
			photo.sprite = Resources.Load<Sprite>("noimagefoundplayer");
			return;
		}
		// Run on the game object, which stays active while the card may not be.
		Game.instance.StartCoroutine(Game.instance.LoadImage(Helpers.GetPlayerImageUrl(fileName), fileName, photo, Game.instance.cachedPlayerImages, "SM2018_player_image_cache", string.Empty));
	}
}
