using System.Collections.Generic;

/// <summary>
/// The team instruction choices, each a table from the value a club stores (from 1 up) to the text
/// key of its name, and the names of the formation grid cells.
/// </summary>
public class Tactics
{
	public static Dictionary<int, string> tacklingStyles = new Dictionary<int, string>()
	{
		{ 1, "inst-tacklingstyle-1" },
		{ 2, "inst-tacklingstyle-2" },
		{ 3, "inst-tacklingstyle-3" },
		{ 4, "inst-tacklingstyle-4" },
		{ 5, "inst-tacklingstyle-5" },
	};

	public static Dictionary<int, string> mentalityStyle = new Dictionary<int, string>()
	{
		{ 1, "inst-mentality-1" },
		{ 2, "inst-mentality-2" },
		{ 3, "inst-mentality-3" },
		{ 4, "inst-mentality-4" },
		{ 5, "inst-mentality-5" },
	};

	public static Dictionary<int, string> tempoStyle = new Dictionary<int, string>()
	{
		{ 1, "inst-tempoid-1" },
		{ 2, "inst-tempoid-2" },
		{ 3, "inst-tempoid-3" },
	};

	public static Dictionary<int, string> passingStyles = new Dictionary<int, string>()
	{
		{ 1, "inst-passingstyleid-1" },
		{ 2, "inst-passingstyleid-2" },
		{ 3, "inst-passingstyleid-3" },
	};

	public static Dictionary<int, string> attackingStyle = new Dictionary<int, string>()
	{
		{ 1, "inst-attackingstyle-1" },
		{ 2, "inst-attackingstyle-2" },
		{ 3, "inst-attackingstyle-3" },
	};

	public static Dictionary<int, string> pressingStyle = new Dictionary<int, string>()
	{
		{ 1, "inst-pressingid-1" },
		{ 2, "inst-pressingid-2" },
		{ 3, "inst-pressingid-3" },
	};

	// [row, column] of the formation grid (see FormationData): row 0 is the goal, column 0 the
	// right touchline.
	public static string[,] formationPositionNames = new string[,]
	{
		{ "GK", "GK", "GK", "GK", "GK", "GK", "GK" },
		{ "DR", "DC", "DC", "DC", "DC", "DC", "DL" },
		{ "WBR", "DC", "DC", "DC", "DC", "DC", "WBL" },
		{ "DMR", "DMC", "DMC", "DMC", "DMC", "DMC", "DML" },
		{ "MR", "MC", "MC", "MC", "MC", "MC", "ML" },
		{ "AMR", "AMC", "AMC", "AMC", "AMC", "AMC", "AML" },
		{ "FR", "ST", "ST", "ST", "ST", "ST", "FL" },
		{ "FR", "ST", "ST", "ST", "ST", "ST", "FL" },
		{ "FR", "ST", "ST", "ST", "ST", "ST", "FL" },
	};

	/// <summary>
	/// The name of the grid cell a formation slot { x, y } stands on.
	/// </summary>
	public static string getFormationPositionName(int[] position)
	{
		return formationPositionNames[position[1], position[0]];
	}
}
