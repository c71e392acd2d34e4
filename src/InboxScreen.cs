using UnityEngine;

/// <summary>
/// The club game's inbox screen. The club game is not rebuilt here, so drawing only records that
/// it was drawn.
/// </summary>
public class InboxScreen : MonoBehaviour
{
	public bool drawn;

	public void DrawInboxScreen()
	{
		DrawInbox();
	}

	public void DrawInbox()
	{
		drawn = true;
	}
}
