using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The club game's picker of a club to manage, by country then league. The club game is not
/// rebuilt here: it lists the countries that have leagues, and fetches a league's club badges.
/// </summary>
public class ClubPickerScreen : MonoBehaviour
{
	public void DrawCountryList()
	{
		IEnumerable<string> countries = Game.instance.g_LeagueData.Values.Select(l => (int)l.AssociationID).Distinct()
			.Select(id => CountryData.GetName(id)).OrderBy(name => name);
		transform.Find("CountryList/Text").GetComponent<Text>().text = string.Join("\n", countries);
	}

	/// <summary>
	/// Fetches the badges of the league's clubs into the image cache, then shows the picker when
	/// asked to.
	/// </summary>
	public IEnumerator GrabImagesThenShowClubPicker(int leagueDataID, int countryDataID, bool show)
	{
		Dictionary<string, string> images = new Dictionary<string, string>();
		foreach (Club club in Game.instance.g_ClubData.Values.Where(c => c.LeagueDataID == leagueDataID && !string.IsNullOrEmpty(c.LogoFilename)))
		{
			images[Helpers.GetClubImageUrl(club.LogoFilename)] = club.LogoFilename;
		}
		yield return Game.instance.StartCoroutine(Game.instance.GetClubImages(images, Game.instance.cachedClubImages, "SM2018_club_image_cache"));
		if (show)
		{
			gameObject.SetActive(true);
		}
	}
}
