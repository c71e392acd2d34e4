// Stands in for Unity's UnityEngine.UI layout components (LayoutElement, VerticalLayoutGroup,
// GridLayoutGroup), ScrollRect, CanvasScaler and AspectRatioFitter: they keep the sizes they are given;
// nothing is laid out or scaled here.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
	public class LayoutElement : UIBehaviour
	{
		public float minHeight { get; set; } = -1f;
	}

	public abstract class LayoutGroup : UIBehaviour
	{
		public RectOffset padding { get; set; } = new RectOffset();
	}

	public abstract class HorizontalOrVerticalLayoutGroup : LayoutGroup
	{
		public float spacing { get; set; }
	}

	public class VerticalLayoutGroup : HorizontalOrVerticalLayoutGroup
	{
	}

	public class GridLayoutGroup : LayoutGroup
	{
		public Vector2 cellSize { get; set; } = new Vector2(100f, 100f);
		public Vector2 spacing { get; set; } = Vector2.zero;
	}

	public class ScrollRect : UIBehaviour
	{
		// 1 is the top of the content, 0 the bottom.
		public float verticalNormalizedPosition { get; set; } = 1f;
	}

	public class CanvasScaler : UIBehaviour
	{
		public enum ScaleMode
		{
			ConstantPixelSize,
			ScaleWithScreenSize,
			ConstantPhysicalSize
		}

		public ScaleMode uiScaleMode { get; set; } = ScaleMode.ConstantPixelSize;
		public Vector2 referenceResolution { get; set; } = new Vector2(800f, 600f);
		public float scaleFactor { get; set; } = 1f;
	}

	public class AspectRatioFitter : UIBehaviour
	{
	}
}
