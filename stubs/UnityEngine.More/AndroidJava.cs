// Stands in for Unity's AndroidJavaObject and AndroidJavaClass (calls into Android's Java). There is no
// Java here: every call is recorded in AndroidJavaObject.calls and logged, and a call answering a Java
// object answers a new stand-in object, other answers are the type's default.
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static readonly List<string> calls = new List<string>();

		protected readonly string javaName;

		public AndroidJavaObject(string className, params object[] args)
		{
			javaName = className;
			Record("new", args);
		}

		// A Java object or class that is named only, not created.
		protected AndroidJavaObject(string javaName, bool named)
		{
			this.javaName = javaName;
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
		}

		public T Call<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return Answer<T>(methodName);
		}

		protected void Record(string member, object[] args)
		{
			string call = javaName + "." + member + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Debug.Log("java: " + call);
		}

		protected T Answer<T>(string member)
		{
			if (typeof(T) == typeof(AndroidJavaObject))
			{
				return (T)(object)new AndroidJavaObject(javaName + "." + member, true);
			}
			return default(T);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
			: base(className, true)
		{
		}

		public T GetStatic<T>(string fieldName)
		{
			Record(fieldName, new object[0]);
			return Answer<T>(fieldName);
		}

		public T CallStatic<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return Answer<T>(methodName);
		}
	}
}
