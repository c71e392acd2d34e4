using UnityEngine;

/// <summary>
/// Loads and shows adverts. This build has no advert network, so nothing ever loads and no ad is
/// shown; the requests are only logged.
/// </summary>
public class AdsController
{
	public static readonly AdsController Instance = new AdsController();

	public void LoadInterstitial()
	{
		Debug.Log("Ads: no interstitial to load");
	}

	public void ShowInterstitial()
	{
		Debug.Log("Ads: no interstitial to show");
	}

	public void LoadAfterMatchAd()
	{
		Debug.Log("Ads: no after-match ad to load");
	}

	public void ShowAfterMatchAd()
	{
		Debug.Log("Ads: no after-match ad to show");
	}
}
