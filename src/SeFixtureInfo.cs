/// <summary>
/// The fixture as the live match engine gets it: InternationalGame.LoadFixtureToSE fills it with the
/// two team sheets (players are 1-based, slot 0 empty: 1 is the keeper, 2 to 11 the rest of the
/// starting eleven, 12 up the bench), their instructions and the rules for a draw.
/// </summary>
public class SeFixtureInfo
{
	public SeFixtureInfoData fixtureInfo = new SeFixtureInfoData();

	public class SeFixtureInfoData
	{
		public int seed;
		public string date = string.Empty;
		public string stadium = string.Empty;
		public int capacity;
		public int attendance;
		public SeFixtureInfoTeamData home;
		public SeFixtureInfoTeamData away;
		/// <summary>
		/// A draw after 90 minutes goes to extra time, then (if penalties) to a shootout.
		/// </summary>
		public bool extraTime;
		public bool penalties;
		/// <summary>
		/// Second leg of a tie: the draw is then decided on aggregate with the first leg's scores,
		/// given in the first leg's home-away order.
		/// </summary>
		public bool isLeg2;
		public int leg1HomeScore;
		public int leg1AwayScore;
	}

	public class SeFixtureInfoTeamData
	{
		public SePlayerInfo[] players;
		public int clubDataID;
		public string name = string.Empty;
		public string manager = string.Empty;
		public string kitID = string.Empty;
		public string kitIDAway = string.Empty;
		public string colour = string.Empty;
		public string numberColour = string.Empty;
		public string colourAway = string.Empty;
		public string numberColourAway = string.Empty;
		public bool isAI;
		public int formationID;
		public cInstructions inst;
	}

	/// <summary>
	/// One player of a team sheet. Attributes run from 0 to 20; keepers carry the keeping ones
	/// and outfield players the others, the rest are 0.
	/// </summary>
	public class SePlayerInfo
	{
		public int id;
		public string foreName = string.Empty;
		public string surName = string.Empty;
		/// <summary>
		/// Position bit mask; bit 0 (value 1) is the goalkeeper.
		/// </summary>
		public int pos;
		public int injType;
		public string foot = "r";
		public float rating;
		public float fitness = 100;
		public float height = 1.8f;
		public float weight = 75;

		public float aggression;
		public float composure;
		public float concentration;
		public float pace;
		public float strength;
		public float aerialAbility;
		public float leadership;
		public float positioning;

		public float commandOfArea;
		public float distribution;
		public float handling;
		public float oneOnOnes;
		public float shotStopping;
		public float savingPenalties;

		public float flair;
		public float marking;
		public float tackling;
		public float creativity;
		public float movement;
		public float finishing;
		public float dribbling;
		public float longshots;
		public float crossing;
		public float control;
		public float longPassing;
		public float passing;
		public float corners;
		public float freekicks;
		public float penalties;
		public float stamina;
		public float workRate;
	}
}
