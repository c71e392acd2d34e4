using UnityEngine;

/// <summary>
/// The club game's match report: the same screen as the international one, which it draws with.
/// </summary>
public class MatchReportScreen : MatchReportScreenInt
{
}
