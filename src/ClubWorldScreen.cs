using UnityEngine;

/// <summary>
/// The club game's world map of the countries to pick a club from (a field of UI that no code
/// draws here).
/// </summary>
public class ClubWorldScreen : MonoBehaviour
{
}
