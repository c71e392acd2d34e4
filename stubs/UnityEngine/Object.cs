// Stands in for Unity's UnityEngine.Object: the base of every engine object. A destroyed object compares
// equal to null, as in Unity. An object that the stand-in supplied for a lookup and that the code has not
// used yet (see GameObject.Find) answers "== null" with true and is dropped, so code that checks for an
// absent object before building it builds it; "!= null", "if (obj)" and any use keep it, but for one that
// GameObject.Find supplied those checks answer that it is absent too: a search of the scene for an object
// that nothing built finds nothing, as in Unity, while a prefab's child asked by Transform.Find is kept.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		string objectName = string.Empty;
		internal bool destroyed;

		public virtual string name
		{
			get { return objectName; }
			set { objectName = value; }
		}

		// True when the object is gone for "== null": destroyed, or supplied and not used yet.
		internal bool AbsentForEquality()
		{
			GameObject owner = OwnerObject();
			if (owner is not null && owner.fresh)
			{
				owner.Discard();
			}
			return IsDestroyed();
		}

		// True when the object is there for "!= null" and "if (obj)" (see above).
		internal bool PresentForTest()
		{
			GameObject owner = OwnerObject();
			if (owner is not null && owner.fresh && owner.sought)
			{
				return !AbsentForEquality();
			}
			if (owner is not null)
			{
				owner.fresh = false;
			}
			return !IsDestroyed();
		}

		internal virtual bool IsDestroyed()
		{
			return destroyed;
		}

		internal virtual GameObject OwnerObject()
		{
			return null;
		}

		public static bool operator ==(Object x, Object y)
		{
			if (x is null)
			{
				return y is null || y.AbsentForEquality();
			}
			if (y is null)
			{
				return x.AbsentForEquality();
			}
			return ReferenceEquals(x, y);
		}

		public static bool operator !=(Object x, Object y)
		{
			if (x is null)
			{
				return y is not null && y.PresentForTest();
			}
			if (y is null)
			{
				return x.PresentForTest();
			}
			return !ReferenceEquals(x, y);
		}

		public static implicit operator bool(Object exists)
		{
			return exists is not null && exists.PresentForTest();
		}

		public override bool Equals(object other)
		{
			return ReferenceEquals(this, other);
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		// Destroys the object at the end of the current frame, as Unity does.
		public static void Destroy(Object obj)
		{
			if (obj is null || obj.IsDestroyed())
			{
				return;
			}
			Host.QueueDestroy(obj);
		}

		// Keeps the object's root when a scene is loaded in the single mode.
		public static void DontDestroyOnLoad(Object target)
		{
			GameObject node = target as GameObject ?? (target as Component)?.gameObject;
			if (node is not null)
			{
				Transform root = node.rectTransform;
				while (root.parentTransform is not null)
				{
					root = root.parentTransform;
				}
				Host.kept.Add(root.owner);
			}
		}

		public static T Instantiate<T>(T original) where T : Object
		{
			return (T)Clone(original, null);
		}

		public static T Instantiate<T>(T original, Transform parent) where T : Object
		{
			return (T)Clone(original, parent);
		}

		public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object
		{
			return (T)Clone(original, parent);
		}

		static Object Clone(Object original, Transform parent)
		{
			if (original is null)
			{
				throw new ArgumentException("The Object you want to instantiate is null.");
			}
			if (original is GameObject go)
			{
				return Cloner.CloneObject(go, parent);
			}
			if (original is Component component)
			{
				GameObject copy = Cloner.CloneObject(component.gameObject, parent);
				int index = component.gameObject.components.IndexOf(component);
				return copy.components[index];
			}
			Object plain = (Object)original.MemberwiseClone();
			plain.name = original.name + "(Clone)";
			return plain;
		}

		public static Object FindObjectOfType(Type type)
		{
			foreach (Component component in Host.ActiveComponents())
			{
				if (type.IsInstanceOfType(component))
				{
					return component;
				}
			}
			return null;
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			List<T> found = new List<T>();
			foreach (Component component in Host.ActiveComponents())
			{
				if (component is T match)
				{
					found.Add(match);
				}
			}
			return found.ToArray();
		}
	}
}
