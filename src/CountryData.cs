using System.Collections.Generic;

/// <summary>
/// A country of the database (Game.g_CountryData, keyed by country ID; a national team has its
/// country's ID). Continent: 1 Europe, 2 South America, 3 North and Central America, 4 Africa,
/// 5 Asia (with Australia). The static getters answer empty or 0 for an unknown ID, such as the
/// 0 of an empty group slot.
/// </summary>
public class CountryData
{
	public short CountryDataID;
	public string Code;
	public string Name;
	public string Nationality;
	public short Continent;
	public bool Popular;
	// The first colour of the national team's home kit.
	public string HomeColour1;

	private static CountryData Get(int countryID)
	{
		CountryData data = null;
		if (Game.instance != null)
		{
			Game.instance.g_CountryData.TryGetValue(countryID, out data);
		}
		return data;
	}

	public static string GetName(int countryID)
	{
		CountryData data = Get(countryID);
		return data == null ? string.Empty : data.Name;
	}

	public static string GetCode(int countryID)
	{
		CountryData data = Get(countryID);
		return data == null ? string.Empty : data.Code;
	}

	public static string GetNationality(int countryID)
	{
		CountryData data = Get(countryID);
		return data == null ? string.Empty : data.Nationality;
	}

	public static int GetContinent(int countryID)
	{
		CountryData data = Get(countryID);
		return data == null ? 0 : data.Continent;
	}

	/// <summary>
	/// The country with this code, or null.
	/// </summary>
	public static CountryData getCountryDataFromCode(string code)
	{
		if (Game.instance != null)
		{
			foreach (CountryData data in Game.instance.g_CountryData.Values)
			{
				if (data.Code == code)
				{
					return data;
				}
			}
		}
		return null;
	}

	/// <summary>
	/// The ID of the country with this code, or 0.
	/// </summary>
	public static int GetCountryIDFromCode(string code)
	{
		CountryData data = getCountryDataFromCode(code);
		return data == null ? 0 : data.CountryDataID;
	}
}
