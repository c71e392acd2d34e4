using UnityEngine;

/// <summary>
/// A player shirt on a tactics pitch that can be dragged onto another: its player, his place in
/// the line-up, the slot it sits in, and what has happened to it in the match.
/// </summary>
public class DragDropElement : MonoBehaviour
{
	public int playerID;
	public int lineupIndex;
	public GameObject parentGameObject;
	public bool subbedOff;
	public bool swapped;
}
