using UnityEngine;

/// <summary>
/// The contract page of a player profile (a field of the profile that no code draws here).
/// </summary>
public class PlayerProfileContractScreen : MonoBehaviour
{
}
