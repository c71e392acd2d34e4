// Stands in for the mouse pointer, for code that reads Input and casts Physics2D rays itself (drag and
// drop): the typed command `drag FROM TO` presses on the object at path FROM, moves the pointer away while
// the button is held for half a second, and lets go over the object at path TO. Input reads the button and
// the pointer's position from here, and a Physics2D cast hits the object under the pointer.
namespace UnityEngine
{
	public static partial class Host
	{
		const double DragSeconds = 0.5;

		static GameObject pointerOver;
		static bool pointerHeld;
		static int pointerPressFrame;
		static Vector3 pointerPosition;

		internal static bool PointerHeld
		{
			get { return pointerHeld; }
		}

		internal static bool PointerPressed
		{
			get { return pointerHeld && frameCount == pointerPressFrame; }
		}

		internal static Vector3 PointerPosition
		{
			get { return pointerPosition; }
		}

		internal static RaycastHit2D[] PointerHits()
		{
			if (pointerOver is null || !pointerOver.ActiveInScene)
			{
				return new RaycastHit2D[0];
			}
			return new RaycastHit2D[] { new RaycastHit2D { transform = pointerOver.transform } };
		}

		static void Drag(string rest)
		{
			int end = rest.StartsWith("\"") ? rest.IndexOf('"', 1) + 1 : rest.IndexOf(' ');
			if (end <= 0)
			{
				output.WriteLine("error: drag needs two paths");
				return;
			}
			GameObject from = Target(Unquote(rest.Substring(0, end)));
			GameObject to = from is null ? null : Target(Unquote(rest.Substring(end).Trim()));
			if (to is null)
			{
				return;
			}
			pointerOver = from;
			pointerPosition = Vector3.zero;
			pointerHeld = true;
			pointerPressFrame = frameCount + 1;
			Frame();
			pointerPosition = new Vector3(10f, 10f, 0f);
			RunFor(DragSeconds);
			pointerOver = to;
			pointerHeld = false;
			Frame();
			pointerOver = null;
			Settle();
		}
	}
}
