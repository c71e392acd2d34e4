/// <summary>
/// An entry of a managed club's shortlist of players to watch, keyed by player ID in the club's
/// PlayerShortlist; being in the list is what counts.
/// </summary>
public class PlayerShortlist
{
}
