using UnityEngine;

/// <summary>
/// The club game's assistant manager screen (a field of UI that no code draws here).
/// </summary>
public class AssistantScreen : MonoBehaviour
{
}
