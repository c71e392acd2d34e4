/// <summary>
/// Message types the inbox maps to a view of the competition's player stats. In the
/// international game they are the types of the leading-player messages: top scorer, top
/// assister, player of the month and most clean sheets.
/// </summary>
public static class MessageTypes
{
	public const int Reputation = (int)InternationalMessageType.N_LEADING_GOALSCORER;
	public const int Sync = (int)InternationalMessageType.N_LEADING_ASSISTER;
	public const int Injury = (int)InternationalMessageType.N_PLAYER_OF_MONTH;
	public const int WageIncrease = (int)InternationalMessageType.N_LEADING_CS;
}

/// <summary>
/// Variants of the squad deadline message; the text switch matches these values.
/// </summary>
public enum MessageSubTypes
{
	Default = 0,
	HighRatedPlayers = 1,
	HighRatedPlayersMultiple = 2,
	OneInjuredPlayer = 3,
	InjuredPlayers = 4
}

/// <summary>
/// The media shown beside a message in the inbox (Message.InfoBoxType).
/// </summary>
public static class InfoBoxType
{
	public const int OK = 0;             // text only
	public const int Suspension = 1;     // own country's flag
	public const int MatchReport = 2;    // flags of Params[0] and [1], match report of Params[5]
	public const int Scouting = 3;       // button to the squad selection screen
	public const int ScoutingLetter = 4; // flags of Params[0] and [1], scout report button
	public const int InjuryBox = 5;      // player Params[0], treatment offers for Params[3] days
	public const int WageIncrease = 6;   // player card of Params[0]
	public const int Knockout = 7;       // button to the knockout view
	public const int Prize = 8;          // player card of Params[0], button to the player stats
	public const int Trophy = 9;         // player card of Params[0]
	public const int KO = 10;            // flags of Params[0] and [1], button to the knockout view
	public const int Group = 11;         // button to the group tables
}

/// <summary>
/// The info box each kind of international message asks for, as the InfoBoxType it is shown
/// with.
/// </summary>
public enum MessageInfoBox
{
	FrankAlderia = InfoBoxType.Scouting,
	PlayerOfTheMonth = InfoBoxType.Prize,
	Injured = InfoBoxType.InjuryBox,
	ClubRival = InfoBoxType.MatchReport,
	Trophy = InfoBoxType.Scouting,
	ImportantDate = InfoBoxType.OK,
	Quarters = InfoBoxType.KO,
	Last16 = InfoBoxType.Group,
	Nov = InfoBoxType.KO,
	AnimatedTraining = InfoBoxType.WageIncrease,
	ScoutReport = InfoBoxType.ScoutingLetter,
	MediaQuestion = InfoBoxType.Trophy
}

/// <summary>
/// The international game's message types (Message.Type).
/// </summary>
public enum InternationalMessageType
{
	N_MANAGER_INTRO = 1,
	N_LEADING_GOALSCORER,
	N_PLAYER_OF_MONTH,
	N_LEADING_ASSISTER,
	N_LEADING_CS,
	N_PLAYER_INJURED,
	N_TEAM_SHOCK_RESULT,
	N_UPCOMING_FAVOURITES,
	N_ELIMINATED_FROM_COMP,
	N_UPCOMING_NEW_COMP,
	N_DEADLINE_APPROACHING,
	N_DEADLINE_REACHED,
	N_DEADLINE_PASSED,
	N_END_GROUP_STAGE,
	N_TEAM_FINISH_GROUP,
	N_END_LAST16,
	N_END_QUARTERS,
	N_END_SEMIS,
	N_TRAINING_GOOD_PLAYER_MATCH,
	N_TRAINING_GOOD_PLAYER_GOAL,
	N_TRAINING_BAD_PLAYER_MATCH,
	N_TRAINING_BAD_PLAYER_CONCEDE,
	N_FINAL_SCOUT_REPORT,
	N_RED_CARD_COUNCIL_RESPONSE,
	N_RED_CARD_MEDIA_QUESTION_ONLY,
	N_RED_CARD_MEDIA_QUESTION_AND_COUNCIL
}
