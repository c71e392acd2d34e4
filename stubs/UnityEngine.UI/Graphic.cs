// Stands in for Unity's UnityEngine.UI Graphic, MaskableGraphic, Text and Image: components that hold what
// would be drawn. Nothing is drawn here; the frame loop's `show` prints the Text of active objects.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public abstract class Graphic : UIBehaviour
	{
		public Color color { get; set; } = Color.white;
	}

	public abstract class MaskableGraphic : Graphic
	{
	}

	public class Text : MaskableGraphic
	{
		public string text { get; set; } = string.Empty;
	}

	public class Image : MaskableGraphic
	{
		public Sprite sprite { get; set; }

		// Share of the image shown, 0 to 1, for filled bars.
		public float fillAmount { get; set; } = 1f;
	}
}
