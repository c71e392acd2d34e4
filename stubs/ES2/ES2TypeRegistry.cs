// Part of the Easy Save 2 stand-in: finds the ES2UserType_ classes. Every loaded assembly is
// scanned for non-abstract ES2Type subclasses with a parameterless constructor; each is created
// once and registered under the type it passed to ES2Type(Type). Assemblies loaded later are
// scanned when a lookup misses.
using System;
using System.Collections.Generic;
using System.Reflection;

internal static class ES2TypeRegistry
{
	static readonly Dictionary<Type, ES2Type> types = new Dictionary<Type, ES2Type>();
	static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
	static int assemblyCount = -1;

	public static ES2Type Find(Type type)
	{
		lock (types)
		{
			ES2Type es2Type;
			if (types.TryGetValue(type, out es2Type))
				return es2Type;
			Assembly[] assemblies = AppDomain.CurrentDomain.GetAssemblies();
			if (assemblies.Length != assemblyCount)
			{
				assemblyCount = assemblies.Length;
				foreach (Assembly assembly in assemblies)
				{
					if (scanned.Add(assembly))
						Scan(assembly);
				}
			}
			types.TryGetValue(type, out es2Type);
			return es2Type;
		}
	}

	static void Scan(Assembly assembly)
	{
		string name = assembly.GetName().Name;
		if (assembly.IsDynamic || name.StartsWith("System") || name.StartsWith("Microsoft") || name == "mscorlib" || name == "netstandard")
			return;
		Type[] candidates;
		try
		{
			candidates = assembly.GetTypes();
		}
		catch (ReflectionTypeLoadException e)
		{
			candidates = e.Types;
		}
		foreach (Type candidate in candidates)
		{
			if (candidate == null || candidate.IsAbstract || candidate.ContainsGenericParameters || !candidate.IsSubclassOf(typeof(ES2Type)) || candidate.GetConstructor(Type.EmptyTypes) == null)
				continue;
			ES2Type es2Type = (ES2Type)Activator.CreateInstance(candidate);
			types[es2Type.type] = es2Type;
		}
	}
}
