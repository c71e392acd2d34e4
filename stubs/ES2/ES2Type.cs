// Stands in for Easy Save 2's ES2Type: the base of the ES2UserType_ classes that save one type.
// ES2 finds every subclass itself (see ES2TypeRegistry) and keys it by the type given to the
// constructor.
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class ES2Type
{
	internal readonly Type type;

	public ES2Type(Type type)
	{
		this.type = type;
	}

	public virtual void Write(object data, ES2Writer writer)
	{
	}

	public virtual object Read(ES2Reader reader)
	{
		return null;
	}

	public virtual void Read(ES2Reader reader, object c)
	{
	}

	/// <summary>
	/// A component type is looked up in the scene first and otherwise added to a new GameObject
	/// named after the type; any other type is constructed.
	/// </summary>
	public static T GetOrCreate<T>()
	{
		if (typeof(Component).IsAssignableFrom(typeof(T)))
		{
			Object existing = Object.FindObjectOfType(typeof(T));
			if (existing != null)
				return (T)(object)existing;
			return (T)(object)new GameObject(typeof(T).Name).AddComponent(typeof(T));
		}
		return (T)Activator.CreateInstance(typeof(T), true);
	}
}
