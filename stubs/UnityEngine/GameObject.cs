// Stands in for Unity's UnityEngine.GameObject: a named, tagged node of the scene holding components.
// Scenes and prefabs are not written here, so objects the scene would have held are supplied: GameObject.Find
// and Transform.Find make the missing objects of a path ("supplied" objects), Resources.Load makes prefab
// templates, and GetComponent on a supplied object adds the asked component when it is missing. Objects the
// code makes itself (new GameObject) behave as in Unity: GetComponent answers null and Find answers null when
// absent. Names with "(Clone)" are never supplied: only Instantiate makes those.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal readonly RectTransform rectTransform;
		internal bool activeSelfState = true;
		// supplied: stands for something the scene held; asset: a prefab template outside the scene;
		// fresh: supplied by the lookup that returned it and not used since; sought: that lookup was
		// GameObject.Find.
		internal bool supplied;
		internal bool asset;
		internal bool fresh;
		internal bool sought;
		string tagName = "Untagged";

		public GameObject()
			: this("New Game Object")
		{
		}

		public GameObject(string name)
			: this(name, null, false, false)
		{
		}

		internal GameObject(string name, Transform parent, bool supplied, bool asset)
		{
			base.name = name;
			this.supplied = supplied;
			this.asset = asset || (parent is not null && parent.owner.asset);
			rectTransform = new RectTransform();
			rectTransform.owner = this;
			components.Add(rectTransform);
			if (parent is not null)
			{
				rectTransform.parentTransform = parent;
				parent.children.Add(rectTransform);
			}
			else if (!this.asset)
			{
				Host.roots.Add(this);
			}
		}

		internal void Use()
		{
			fresh = false;
		}

		// Drops a supplied object that the code took for absent, so it does not stay beside the one the
		// code then builds.
		internal void Discard()
		{
			fresh = false;
			Host.Detach(this);
			destroyed = true;
		}

		internal override GameObject OwnerObject()
		{
			return this;
		}

		public override string name
		{
			get
			{
				return base.name;
			}
			set
			{
				Use();
				base.name = value;
			}
		}

		public string tag
		{
			get
			{
				return tagName;
			}
			set
			{
				Use();
				tagName = value;
			}
		}

		public Transform transform
		{
			get
			{
				Use();
				return rectTransform;
			}
		}

		public GameObject gameObject
		{
			get
			{
				Use();
				return this;
			}
		}

		public bool activeSelf
		{
			get
			{
				Use();
				return activeSelfState;
			}
		}

		// Active in this object's own tree (a prefab template's tree counts too).
		internal bool ActiveInTree
		{
			get
			{
				return !destroyed && activeSelfState && (rectTransform.parentTransform is null || rectTransform.parentTransform.owner.ActiveInTree);
			}
		}

		internal bool ActiveInScene
		{
			get
			{
				return !asset && ActiveInTree;
			}
		}

		public bool activeInHierarchy
		{
			get
			{
				Use();
				return ActiveInScene;
			}
		}

		public void SetActive(bool value)
		{
			Use();
			if (activeSelfState == value)
			{
				return;
			}
			Host.ChangeActive(this, () => activeSelfState = value);
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		public Component AddComponent(Type componentType)
		{
			Use();
			if (typeof(Transform).IsAssignableFrom(componentType))
			{
				return rectTransform;
			}
			Component component = (Component)Host.Create(componentType);
			component.owner = this;
			components.Add(component);
			Host.OnAdded(component);
			return component;
		}

		public T GetComponent<T>()
		{
			return (T)(object)GetComponent(typeof(T));
		}

		public Component GetComponent(Type type)
		{
			Use();
			foreach (Component component in components)
			{
				if (type.IsInstanceOfType(component) && !component.destroyed)
				{
					return component;
				}
			}
			return Supply(type);
		}

		public T[] GetComponents<T>()
		{
			Use();
			List<T> found = new List<T>();
			foreach (Component component in components)
			{
				if (component is T match && !component.destroyed)
				{
					found.Add(match);
				}
			}
			return found.ToArray();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			Use();
			foreach (GameObject node in Host.Tree(this))
			{
				if (!includeInactive && !node.ActiveInTree)
				{
					continue;
				}
				foreach (Component component in node.components)
				{
					if (component is T match && !component.destroyed)
					{
						return match;
					}
				}
			}
			// None on an active object: the object's own one, even while inactive, so that a supplied one
			// is not added again at each call.
			return (T)(object)GetComponent(typeof(T));
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			Use();
			List<T> found = new List<T>();
			foreach (GameObject node in Host.Tree(this))
			{
				if (!includeInactive && !node.ActiveInTree)
				{
					continue;
				}
				foreach (Component component in node.components)
				{
					if (component is T match && !component.destroyed)
					{
						found.Add(match);
					}
				}
			}
			return found.ToArray();
		}

		// On a supplied object a missing component is added, as the scene would have held it.
		Component Supply(Type type)
		{
			if (!supplied || destroyed || !typeof(Component).IsAssignableFrom(type) || type.IsAbstract)
			{
				return null;
			}
			return AddComponent(type);
		}

		// Finds an active object by name or path ("a/b/c"; a leading '/' means from a root). When
		// nothing by that path exists, active or not, the missing objects are supplied (see above).
		public static GameObject Find(string name)
		{
			string[] parts = name.Trim('/').Split('/');
			bool fromRoot = name.StartsWith("/");
			GameObject first = null;
			foreach (GameObject node in Host.SceneObjects())
			{
				if (node.name != parts[0] || (fromRoot && node.rectTransform.parentTransform is not null))
				{
					continue;
				}
				if (node.ActiveInScene)
				{
					GameObject match = Host.Walk(node, parts, true);
					if (match is not null)
					{
						match.Use();
						return match;
					}
				}
				if (first is null || (!first.ActiveInScene && node.ActiveInScene))
				{
					first = node;
				}
			}
			if (first is null)
			{
				if (parts[0].Contains("(Clone)"))
				{
					return null;
				}
				first = new GameObject(parts[0], null, true, false);
				if (parts.Length == 1)
				{
					first.fresh = true;
					first.sought = true;
					return first;
				}
			}
			else if (Host.Walk(first, parts, false) is not null || !first.ActiveInScene)
			{
				// It exists but is inactive; Unity's Find does not see inactive objects.
				return null;
			}
			Transform found = first.rectTransform.FindPath(parts, 1);
			if (found is not null)
			{
				found.owner.sought = found.owner.fresh;
			}
			return found is not null && found.owner.ActiveInScene ? found.owner : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject node in Host.SceneObjects())
			{
				if (node.ActiveInScene && node.tagName == tag)
				{
					found.Add(node);
				}
			}
			return found.ToArray();
		}
	}
}
