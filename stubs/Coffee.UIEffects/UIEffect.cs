// Stands in for the UI effects package (Coffee.UIEffects). src/ imports the namespace but asks nothing of
// its components, so only the effect component itself is here; it draws nothing.
namespace Coffee.UIEffects
{
	public class UIEffect : UnityEngine.MonoBehaviour
	{
	}
}
