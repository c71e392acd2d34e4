using UnityEngine;

/// <summary>
/// A player's profile in a modal or card: the same screen as the international one, which it
/// draws with.
/// </summary>
public class PlayerProfileScreen : PlayerProfileScreenInternational
{
}
