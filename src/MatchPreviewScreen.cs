using UnityEngine;

/// <summary>
/// The club game's match preview: the same screen as the international one, which it draws with.
/// </summary>
public class MatchPreviewScreen : MatchPreviewScreenInternational
{
}
