// Stands in for the copying done by Unity's Object.Instantiate: the object, its children and their
// components are copied. Component fields are copied as Unity's serialization would: plain values, strings,
// engine-object references (those pointing inside the copied tree point at the copies), arrays and lists.
// Other class fields (events, dictionaries, delegates...) keep what the new component's constructor gave
// them, so listeners added at run time are not shared with the original.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	static class Cloner
	{
		internal static GameObject CloneObject(GameObject original, Transform parent)
		{
			original.Use();
			Dictionary<object, object> copies = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			List<(Component, Component)> pairs = new List<(Component, Component)>();
			GameObject copy = CopyTree(original, copies, pairs);
			copy.name = original.name + "(Clone)";
			foreach ((Component from, Component to) in pairs)
			{
				CopyFields(from, to, copies);
			}
			foreach ((Component from, Component to) in pairs)
			{
				if (to is MonoBehaviour script)
				{
					Host.behaviours.Add(script);
				}
			}
			// Built outside the scene; placing it runs Awake and OnEnable on what becomes active.
			Host.ChangeActive(copy, () => Host.Reattach(copy, parent));
			return copy;
		}

		static GameObject CopyTree(GameObject original, Dictionary<object, object> copies, List<(Component, Component)> pairs)
		{
			GameObject copy = new GameObject(original.name, null, original.supplied, true);
			copy.activeSelfState = original.activeSelfState;
			copy.tag = original.tag;
			copy.rectTransform.CopyPlacement(original.rectTransform);
			copy.rectTransform.CopyLayout(original.rectTransform);
			copies[original] = copy;
			copies[original.rectTransform] = copy.rectTransform;
			foreach (Component component in original.components)
			{
				if (component is Transform || component.destroyed)
				{
					continue;
				}
				Component made = (Component)Host.Create(component.GetType());
				made.owner = copy;
				copy.components.Add(made);
				copies[component] = made;
				pairs.Add((component, made));
			}
			foreach (Transform child in original.rectTransform.children)
			{
				GameObject childCopy = CopyTree(child.owner, copies, pairs);
				childCopy.rectTransform.parentTransform = copy.rectTransform;
				copy.rectTransform.children.Add(childCopy.rectTransform);
			}
			return copy;
		}

		static void CopyFields(Component from, Component to, Dictionary<object, object> copies)
		{
			if (from is Behaviour behaviour)
			{
				((Behaviour)to).enabledState = behaviour.enabledState;
			}
			for (Type type = from.GetType(); type != typeof(MonoBehaviour) && type != typeof(Behaviour) && type != typeof(Component); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object value = field.GetValue(from);
					if (value is null || value is string || value.GetType().IsValueType)
					{
						field.SetValue(to, value);
					}
					else if (value is Object engineObject)
					{
						field.SetValue(to, Remap(engineObject, copies));
					}
					else if (value is Array array)
					{
						Array copied = (Array)array.Clone();
						for (int i = 0; i < copied.Length; i++)
						{
							if (copied.GetValue(i) is Object item)
							{
								copied.SetValue(Remap(item, copies), i);
							}
						}
						field.SetValue(to, copied);
					}
					else if (value is IList list && value.GetType().IsGenericType && value.GetType().GetGenericTypeDefinition() == typeof(List<>))
					{
						IList copied = (IList)Activator.CreateInstance(value.GetType());
						foreach (object item in list)
						{
							copied.Add(item is Object engineItem ? Remap(engineItem, copies) : item);
						}
						field.SetValue(to, copied);
					}
				}
			}
		}

		static object Remap(Object value, Dictionary<object, object> copies)
		{
			return copies.TryGetValue(value, out object copy) ? copy : value;
		}
	}
}
