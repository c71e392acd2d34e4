/// <summary>
/// Fixture competition types (Fixture.competitiontype): 2 league, 3 domestic cup, 4 continental,
/// 5 friendly, 6 the international cup.
/// </summary>
public class Competition
{
	public const int COMPETITON_LEAGUE = 2;
	public const int COMPETITION_CUP = 3;

	public enum CompetitionType
	{
		CT_INTERNATIONAL = 6
	}
}

/// <summary>
/// The two kinds of fixture of the international game: friendlies take the league slot, and the
/// international cup's fixtures the cup slot.
/// </summary>
public enum CompetitionType
{
	LEAGUE = 5,
	Cup = 6
}
