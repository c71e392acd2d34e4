/// <summary>The achievements that count progress (stats) rather than unlock at once.</summary>
public enum AchievementType
{
	// Clean sheets kept in a row.
	MATCH_CLEAN_SHEET_2
}
