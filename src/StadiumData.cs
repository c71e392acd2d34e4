/// <summary>
/// A stadium of the database (Game.g_StadiumData, keyed by stadium ID). Venue marks the grounds
/// that host the international cup; the others are the national teams' home grounds.
/// </summary>
public class StadiumData
{
	public short StadiumDataID;
	public string Name;
	public int Capacity;
	public bool Venue;

	private static StadiumData Get(int stadiumID)
	{
		StadiumData data = null;
		if (Game.instance != null)
		{
			Game.instance.g_StadiumData.TryGetValue(stadiumID, out data);
		}
		return data;
	}

	public static string GetName(int stadiumID)
	{
		StadiumData data = Get(stadiumID);
		return data == null ? string.Empty : data.Name;
	}

	/// <summary>
	/// The capacity, or 0 for an unknown stadium.
	/// </summary>
	public static int GetSize(int stadiumID)
	{
		StadiumData data = Get(stadiumID);
		return data == null ? 0 : data.Capacity;
	}
}
