// Stands in for Unity's UnityEngine.EventSystems.UIBehaviour, the component base of the UI controls.
namespace UnityEngine.EventSystems
{
	public abstract class UIBehaviour : MonoBehaviour
	{
	}
}
