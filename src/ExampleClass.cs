using UnityEngine;

/// <summary>
/// A component SeController adds to its own object at the start of a match; it does nothing of
/// its own.
/// </summary>
public class ExampleClass : MonoBehaviour
{
}
