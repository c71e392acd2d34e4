using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out the images the screens show, loading each once and keeping it until Clear. Country
/// flags are the sprites Flags/CODE.
/// </summary>
public static class ImageController
{
	static readonly Dictionary<string, Sprite> countryFlags = new Dictionary<string, Sprite>();

	public static Sprite GetCountryFlag(string countryCode)
	{
		Sprite flag;
		if (!countryFlags.TryGetValue(countryCode, out flag) || flag == null)
		{
			flag = Resources.Load<Sprite>("Flags/" + countryCode);
			countryFlags[countryCode] = flag;
		}
		return flag;
	}

	/// <summary>Forgets every image loaded so far (the scene is being reloaded).</summary>
	public static void Clear()
	{
		countryFlags.Clear();
	}
}
