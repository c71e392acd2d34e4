// Stands in for Unity's QualitySettings, ShadowQuality, RenderSettings, SleepTimeout and RectOffset: plain
// values kept as set; nothing is rendered here.
namespace UnityEngine
{
	public enum ShadowQuality
	{
		Disable,
		HardOnly,
		All
	}

	public static class QualitySettings
	{
		public static ShadowQuality shadows { get; set; } = ShadowQuality.All;
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }
		public static float fogDensity { get; set; } = 0.01f;
	}

	public sealed class SleepTimeout
	{
		public const int NeverSleep = -1;
	}

	public class RectOffset
	{
		public int left { get; set; }
		public int right { get; set; }
		public int top { get; set; }
		public int bottom { get; set; }

		public RectOffset()
		{
		}

		public RectOffset(int left, int right, int top, int bottom)
		{
			this.left = left;
			this.right = right;
			this.top = top;
			this.bottom = bottom;
		}
	}
}
