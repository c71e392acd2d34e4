// Stands in for TextMeshPro's TMPro.TMP_Text: a text component, printed by the frame loop's `show` like
// UnityEngine.UI.Text.
using UnityEngine.UI;

namespace TMPro
{
	public abstract class TMP_Text : MaskableGraphic
	{
		public string text { get; set; } = string.Empty;
	}
}
