// Stands in for Unity's UnityEngine.Transform, RectTransform and Rect: the parent and children of an object,
// its place, scale and turn, and the UI layout values. Every object's transform is a RectTransform here.
// Positions add up along the parents; turns and scales of the parents are not applied to them. On a
// supplied object (see GameObject) Find and GetChild supply the missing children.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Transform : Component, IEnumerable
	{
		internal Transform parentTransform;
		internal readonly List<Transform> children = new List<Transform>();
		Vector3 localPositionValue;
		Vector3 localScaleValue = new Vector3(1f, 1f, 1f);
		Quaternion localRotationValue = Quaternion.identity;

		public Transform parent
		{
			get
			{
				owner.Use();
				return parentTransform;
			}
			set
			{
				SetParent(value);
			}
		}

		public void SetParent(Transform parent)
		{
			SetParent(parent, true);
		}

		public void SetParent(Transform parent, bool worldPositionStays)
		{
			owner.Use();
			Vector3 world = position;
			Host.ChangeActive(owner, () => Host.Reattach(owner, parent));
			if (worldPositionStays)
			{
				position = world;
			}
		}

		public int childCount
		{
			get
			{
				owner.Use();
				return children.Count;
			}
		}

		public Transform GetChild(int index)
		{
			owner.Use();
			while (owner.supplied && index >= children.Count && !owner.destroyed)
			{
				new GameObject(children.Count.ToString(), this, true, false);
			}
			return children[index];
		}

		List<Transform> Siblings()
		{
			if (parentTransform is not null)
			{
				return parentTransform.children;
			}
			return Host.roots.ConvertAll(root => (Transform)root.rectTransform);
		}

		public int GetSiblingIndex()
		{
			owner.Use();
			return Siblings().IndexOf(this);
		}

		public void SetSiblingIndex(int index)
		{
			owner.Use();
			if (parentTransform is null)
			{
				if (Host.roots.Remove(owner))
				{
					Host.roots.Insert(System.Math.Clamp(index, 0, Host.roots.Count), owner);
				}
				return;
			}
			parentTransform.children.Remove(this);
			parentTransform.children.Insert(System.Math.Clamp(index, 0, parentTransform.children.Count), this);
		}

		public void SetAsFirstSibling()
		{
			SetSiblingIndex(0);
		}

		// Looks a child up by name or path ("a/b/c"), inactive children included, as Unity does.
		public Transform Find(string n)
		{
			owner.Use();
			return FindPath(n.Split('/'), 0);
		}

		internal Transform FindPath(string[] parts, int start)
		{
			Transform current = this;
			bool made = false;
			for (int i = start; i < parts.Length; i++)
			{
				Transform next = null;
				foreach (Transform child in current.children)
				{
					if (child.owner.name == parts[i])
					{
						next = child;
						break;
					}
				}
				made = next is null;
				if (made)
				{
					if (!current.owner.supplied || current.owner.destroyed || parts[i].Contains("(Clone)"))
					{
						return null;
					}
					next = new GameObject(parts[i], current, true, false).rectTransform;
				}
				else
				{
					next.owner.Use();
				}
				current = next;
			}
			current.owner.fresh = made;
			return current;
		}

		public Vector3 localPosition
		{
			get
			{
				return localPositionValue;
			}
			set
			{
				owner.Use();
				localPositionValue = value;
			}
		}

		public Vector3 position
		{
			get
			{
				return parentTransform is null ? localPositionValue : parentTransform.position + localPositionValue;
			}
			set
			{
				localPosition = parentTransform is null ? value : value - parentTransform.position;
			}
		}

		public Vector3 localScale
		{
			get
			{
				return localScaleValue;
			}
			set
			{
				owner.Use();
				localScaleValue = value;
			}
		}

		public Quaternion localRotation
		{
			get
			{
				return localRotationValue;
			}
			set
			{
				owner.Use();
				localRotationValue = value;
			}
		}

		public Quaternion rotation
		{
			get
			{
				return parentTransform is null ? localRotationValue : parentTransform.rotation * localRotationValue;
			}
			set
			{
				localRotation = parentTransform is null ? value : Quaternion.Inverse(parentTransform.rotation) * value;
			}
		}

		/// <summary>
		/// Unity's Translate(Vector3) moves along the object's own axes by default (Space.Self).
		/// This stub adds the vector straight to localPosition and does not turn it by the object's
		/// rotation.
		/// </summary>
		public void Translate(Vector3 translation)
		{
			localPosition = localPositionValue + translation;
		}

		public void Rotate(Vector3 eulers)
		{
			localRotation = localRotationValue * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}

		internal void CopyPlacement(Transform from)
		{
			localPositionValue = from.localPositionValue;
			localScaleValue = from.localScaleValue;
			localRotationValue = from.localRotationValue;
		}

		// Walks the children by index, as Unity's enumerator does.
		public IEnumerator GetEnumerator()
		{
			for (int i = 0; i < children.Count; i++)
			{
				yield return children[i];
			}
		}
	}

	public sealed class RectTransform : Transform
	{
		Vector2 anchorMinValue = new Vector2(0.5f, 0.5f);
		Vector2 anchorMaxValue = new Vector2(0.5f, 0.5f);
		Vector2 sizeDeltaValue = new Vector2(100f, 100f);
		/// <summary>
		/// The pivot is fixed at the centre for every object here, whereas Unity's RectTransform
		/// lets each object set its own pivot. The offsets and the rect are therefore always
		/// measured from the centre.
		/// </summary>
		static readonly Vector2 pivot = new Vector2(0.5f, 0.5f);

		public Vector2 anchorMin
		{
			get { return anchorMinValue; }
			set { anchorMinValue = value; }
		}

		public Vector2 anchorMax
		{
			get { return anchorMaxValue; }
			set { anchorMaxValue = value; }
		}

		public Vector2 sizeDelta
		{
			get { return sizeDeltaValue; }
			set { sizeDeltaValue = value; }
		}

		/// <summary>
		/// Here anchoredPosition is just the x and y of localPosition, whatever the anchors are. In
		/// Unity it is measured from the anchors' reference point, so the two values differ once
		/// the anchors sit away from the parent's pivot.
		/// </summary>
		public Vector2 anchoredPosition
		{
			get
			{
				return new Vector2(localPosition.x, localPosition.y);
			}
			set
			{
				localPosition = new Vector3(value.x, value.y, localPosition.z);
			}
		}

		public Vector2 offsetMin
		{
			get
			{
				return anchoredPosition - Scale(sizeDeltaValue, pivot);
			}
			set
			{
				Vector2 change = value - offsetMin;
				sizeDeltaValue = sizeDeltaValue - change;
				anchoredPosition = anchoredPosition + Scale(change, new Vector2(1f - pivot.x, 1f - pivot.y));
			}
		}

		public Vector2 offsetMax
		{
			get
			{
				return anchoredPosition + Scale(sizeDeltaValue, new Vector2(1f - pivot.x, 1f - pivot.y));
			}
			set
			{
				Vector2 change = value - offsetMax;
				sizeDeltaValue = sizeDeltaValue + change;
				anchoredPosition = anchoredPosition + Scale(change, pivot);
			}
		}

		// The size is the parent's size between the anchors plus sizeDelta; a root fills the screen.
		public Rect rect
		{
			get
			{
				Vector2 parentSize = parentTransform is RectTransform parentRect ? parentRect.rect.size : new Vector2(Screen.width, Screen.height);
				Vector2 size = Scale(parentSize, anchorMaxValue - anchorMinValue) + sizeDeltaValue;
				return new Rect(-size.x * pivot.x, -size.y * pivot.y, size.x, size.y);
			}
		}

		internal void CopyLayout(RectTransform from)
		{
			anchorMinValue = from.anchorMinValue;
			anchorMaxValue = from.anchorMaxValue;
			sizeDeltaValue = from.sizeDeltaValue;
		}

		static Vector2 Scale(Vector2 a, Vector2 b)
		{
			return new Vector2(a.x * b.x, a.y * b.y);
		}
	}

	public struct Rect
	{
		public float x;
		public float y;
		public float width;
		public float height;

		public Rect(float x, float y, float width, float height)
		{
			this.x = x;
			this.y = y;
			this.width = width;
			this.height = height;
		}

		public Vector2 size
		{
			get { return new Vector2(width, height); }
		}
	}
}
