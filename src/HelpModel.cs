using System.Collections.Generic;

/// <summary>
/// The player's support tickets of this session: the bug reports sent through the help modal.
/// </summary>
public class HelpModel
{
	static HelpModel instance;

	public readonly List<string> SentReports = new List<string>();

	public static HelpModel GetInstance()
	{
		if (instance == null)
		{
			instance = new HelpModel();
		}
		return instance;
	}
}
