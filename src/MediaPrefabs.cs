using UnityEngine;

/// <summary>
/// Sits on the UI object and holds the prefabs the inbox instantiates. A prefab the scene did not
/// assign is loaded from Resources by name.
/// </summary>
public class MediaPrefabs : MonoBehaviour
{
	public GameObject messageQPanel;

	void Awake()
	{
		if (messageQPanel == null)
		{
			messageQPanel = Resources.Load<GameObject>("Prefabs/MessageQPanel");
		}
	}
}
