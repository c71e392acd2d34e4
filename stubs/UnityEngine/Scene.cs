// Stands in for the Unity engine's scene and script lifecycle (the other half of Host): the root objects,
// Awake/OnEnable/OnDisable/OnDestroy as objects are added, switched on and off, moved and destroyed, and
// the calls of the scripts' message methods.
using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
	public static partial class Host
	{
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();

		internal static void QueueDestroy(Object target)
		{
			destroyQueue.Add(target);
		}

		static void DestroyQueued()
		{
			while (destroyQueue.Count > 0)
			{
				Object[] queued = destroyQueue.ToArray();
				destroyQueue.Clear();
				foreach (Object target in queued)
				{
					if (target.IsDestroyed())
					{
						continue;
					}
					if (target is GameObject node)
					{
						DestroyObject(node);
					}
					else if (target is Transform)
					{
						Debug.LogError("Destroying the transform component is not permitted; destroy the GameObject instead.");
					}
					else if (target is Component component)
					{
						if (component is MonoBehaviour script && script.awoken && script.enabledState && component.owner.ActiveInScene)
						{
							Call(script, "OnDisable");
						}
						Ended(component);
						component.owner.components.Remove(component);
					}
					else
					{
						target.destroyed = true;
					}
				}
			}
		}

		static void DestroyObject(GameObject node)
		{
			if (node.ActiveInScene)
			{
				foreach (GameObject active in ActiveNodes(node))
				{
					Disable(active);
				}
			}
			foreach (GameObject part in Tree(node))
			{
				foreach (Component component in part.components.ToArray())
				{
					Ended(component);
				}
				part.destroyed = true;
			}
			Detach(node);
		}

		static void Ended(Component component)
		{
			if (component is MonoBehaviour script)
			{
				StopCoroutines(script);
				if (script.awoken)
				{
					Call(script, "OnDestroy");
				}
			}
			component.destroyed = true;
		}

		static void StopCoroutines(MonoBehaviour script)
		{
			foreach (Coroutine coroutine in coroutines)
			{
				if (ReferenceEquals(coroutine.owner, script))
				{
					coroutine.done = true;
				}
			}
		}

		internal static readonly HashSet<GameObject> kept = new HashSet<GameObject>();

		// A scene loaded in the single mode destroys every root object not kept by DontDestroyOnLoad,
		// at once, so the new scene's objects never meet the old ones.
		internal static void UnloadScene()
		{
			foreach (GameObject root in roots.ToArray())
			{
				if (!kept.Contains(root) && !root.IsDestroyed())
				{
					DestroyObject(root);
				}
			}
		}

		internal static void Detach(GameObject node)
		{
			Transform parent = node.rectTransform.parentTransform;
			if (parent is null)
			{
				roots.Remove(node);
			}
			else
			{
				parent.children.Remove(node.rectTransform);
			}
			node.rectTransform.parentTransform = null;
		}

		internal static void Reattach(GameObject node, Transform parent)
		{
			Detach(node);
			node.rectTransform.parentTransform = parent;
			bool asset = parent is not null && parent.owner.asset;
			foreach (GameObject part in Tree(node))
			{
				part.asset = asset;
			}
			if (parent is null)
			{
				roots.Add(node);
			}
			else
			{
				parent.children.Add(node.rectTransform);
			}
		}

		// Makes a change to the hierarchy or active state, then calls OnDisable on the scripts that
		// stopped being active and Awake/OnEnable on those that became active.
		internal static void ChangeActive(GameObject node, Action change)
		{
			List<GameObject> before = ActiveNodes(node);
			change();
			List<GameObject> after = ActiveNodes(node);
			HashSet<GameObject> wasActive = new HashSet<GameObject>(before, ReferenceEqualityComparer.Instance);
			HashSet<GameObject> isActive = new HashSet<GameObject>(after, ReferenceEqualityComparer.Instance);
			foreach (GameObject gone in before)
			{
				if (!isActive.Contains(gone))
				{
					Disable(gone);
				}
			}
			foreach (GameObject come in after)
			{
				if (!wasActive.Contains(come))
				{
					Enable(come);
				}
			}
		}

		static List<GameObject> ActiveNodes(GameObject node)
		{
			List<GameObject> active = new List<GameObject>();
			if (node.ActiveInScene)
			{
				CollectActive(node, active);
			}
			return active;
		}

		static void CollectActive(GameObject node, List<GameObject> active)
		{
			active.Add(node);
			foreach (Transform child in node.rectTransform.children)
			{
				if (child.owner.activeSelfState)
				{
					CollectActive(child.owner, active);
				}
			}
		}

		static void Enable(GameObject node)
		{
			foreach (Component component in node.components.ToArray())
			{
				if (component is MonoBehaviour script && !script.IsDestroyed() && node.ActiveInScene)
				{
					Wake(script);
				}
			}
		}

		static void Wake(MonoBehaviour script)
		{
			if (!script.awoken)
			{
				script.awoken = true;
				Call(script, "Awake");
			}
			if (script.enabledState && !script.IsDestroyed() && script.owner.ActiveInScene)
			{
				Call(script, "OnEnable");
			}
		}

		static void Disable(GameObject node)
		{
			foreach (Component component in node.components.ToArray())
			{
				if (component is MonoBehaviour script && !script.IsDestroyed())
				{
					if (script.awoken && script.enabledState)
					{
						Call(script, "OnDisable");
					}
					StopCoroutines(script);
				}
			}
		}

		internal static void OnAdded(Component component)
		{
			if (component is MonoBehaviour script)
			{
				behaviours.Add(script);
				if (component.owner.ActiveInScene)
				{
					Wake(script);
				}
			}
		}

		// Makes a component or asset with its own parameterless constructor, as Unity does.
		internal static object Create(Type type)
		{
			try
			{
				return Activator.CreateInstance(type, true);
			}
			catch (MissingMethodException)
			{
				return RuntimeHelpers.GetUninitializedObject(type);
			}
		}

		// Calls a script's own message method (Awake, Start, Update...) if it has one; an exception is
		// logged and the frame goes on, as in Unity.
		internal static object Call(MonoBehaviour script, string message)
		{
			Type type = script.GetType();
			if (!methods.TryGetValue((type, message), out MethodInfo method))
			{
				for (Type t = type; method is null && t is not null && t != typeof(MonoBehaviour); t = t.BaseType)
				{
					method = t.GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
				}
				methods[(type, message)] = method;
			}
			if (method is null)
			{
				return null;
			}
			try
			{
				return method.Invoke(script, null);
			}
			catch (TargetInvocationException e)
			{
				LogException(e.InnerException);
				return null;
			}
		}

		static void Guard(Action action)
		{
			try
			{
				action();
			}
			catch (Exception e)
			{
				LogException(e);
			}
		}

		internal static void LogException(Exception e)
		{
			// Writes the exception to standard error after an "Exception: " prefix, where Unity's
			// Debug.LogException sends it to the Unity console and player log.
			Console.Error.WriteLine("Exception: " + e);
		}

		// The object and its descendants, parents first.
		internal static List<GameObject> Tree(GameObject node)
		{
			List<GameObject> nodes = new List<GameObject>();
			AddTree(node, nodes);
			return nodes;
		}

		static void AddTree(GameObject node, List<GameObject> nodes)
		{
			nodes.Add(node);
			foreach (Transform child in node.rectTransform.children)
			{
				AddTree(child.owner, nodes);
			}
		}

		internal static List<GameObject> SceneObjects()
		{
			List<GameObject> nodes = new List<GameObject>();
			foreach (GameObject root in roots)
			{
				AddTree(root, nodes);
			}
			return nodes;
		}

		internal static IEnumerable<Component> ActiveComponents()
		{
			foreach (GameObject node in SceneObjects())
			{
				if (node.ActiveInScene)
				{
					foreach (Component component in node.components.ToArray())
					{
						if (!component.destroyed)
						{
							yield return component;
						}
					}
				}
			}
		}

		// Follows parts[1..] down from node by name, without supplying; null when the path is missing
		// (or, with activeOnly, inactive).
		internal static GameObject Walk(GameObject node, string[] parts, bool activeOnly)
		{
			for (int i = 1; i < parts.Length && node is not null; i++)
			{
				GameObject next = null;
				foreach (Transform child in node.rectTransform.children)
				{
					if (child.owner.name == parts[i] && (!activeOnly || child.owner.activeSelfState))
					{
						next = child.owner;
						break;
					}
				}
				node = next;
			}
			return node;
		}
	}
}
