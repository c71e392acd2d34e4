using UnityEngine;

/// <summary>
/// The club game's matchday results and fixtures: the same screen as the international one, which
/// it draws with.
/// </summary>
public class MatchdayResultsFixturesScreen : MatchdayResultsFixturesScreenInt
{
}
