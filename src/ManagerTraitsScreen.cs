using UnityEngine;

/// <summary>
/// The club game's screen of the manager's traits (a field of UI that no code draws here).
/// </summary>
public class ManagerTraitsScreen : MonoBehaviour
{
}
