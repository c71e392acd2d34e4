/// <summary>
/// A club's scout. The club career's staff are not part of this port: international scouting
/// reports come from the national team's own staff, so no scout is ever found.
/// </summary>
public class Scout
{
}
