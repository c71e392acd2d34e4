using UnityEngine;

/// <summary>
/// The club game's debug view of the schedule (a field of UI that no code draws here).
/// </summary>
public class ScheduleDebugScreen : MonoBehaviour
{
}
