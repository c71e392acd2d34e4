/*
 * Plain data record describing one saved game and the file holding its data.
 */
using System;

public class SaveMetadata 
{
	public string Name;
	public string ClubBadge;
	public DateTime GameDate;
	public DateTime SaveDate;
	public string BuildVersion;
	public string DataFileName;
	public int Balance;
	public int LeaguePosition;
	public int clubId;

	public SaveMetadata()
	{
		
	}
}
