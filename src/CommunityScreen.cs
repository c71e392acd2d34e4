using UnityEngine;

/// <summary>
/// The club game's community links screen (a field of UI that no code draws here).
/// </summary>
public class CommunityScreen : MonoBehaviour
{
}
