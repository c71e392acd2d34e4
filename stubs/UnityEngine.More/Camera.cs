// Stands in for Unity's Camera, Canvas, CanvasGroup, Ray, RaycastHit2D and Physics2D. Nothing is rendered
// here: the screen maps one to one onto the world, and a ray hits only what the typed drag command points at.
namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public float fieldOfView { get; set; } = 60f;
		public float orthographicSize { get; set; } = 5f;

		// The enabled camera tagged MainCamera; the scene would hold one, so it is supplied when
		// missing.
		public static Camera main
		{
			get
			{
				foreach (Camera camera in Object.FindObjectsOfType<Camera>())
				{
					if (camera.enabled && camera.gameObject.tag == "MainCamera")
					{
						return camera;
					}
				}
				GameObject supplied = new GameObject("Main Camera");
				supplied.tag = "MainCamera";
				return supplied.AddComponent<Camera>();
			}
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return position;
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return new Ray(position, Vector3.forward);
		}
	}

	public class Canvas : Behaviour
	{
		public Camera worldCamera { get; set; }
	}

	public class CanvasGroup : Behaviour
	{
	}

	public struct Ray
	{
		public Vector3 origin { get; set; }
		public Vector3 direction { get; set; }

		public Ray(Vector3 origin, Vector3 direction)
		{
			this.origin = origin;
			this.direction = direction.normalized;
		}
	}

	public struct RaycastHit2D
	{
		public Transform transform { get; set; }
	}

	// No 2D colliders exist here: a cast hits the object under the typed drag command's pointer, if any.
	public static class Physics2D
	{
		public static RaycastHit2D[] GetRayIntersectionAll(Ray ray, float distance)
		{
			return Host.PointerHits();
		}

		public static RaycastHit2D[] RaycastAll(Vector2 origin, Vector2 direction)
		{
			return Host.PointerHits();
		}
	}
}
