// Stands in for Unity's UnityEngine.Component, Behaviour and MonoBehaviour: what is attached to a
// GameObject, and the scripts whose Awake, OnEnable, Start, Update, OnDisable and OnDestroy the stand-in
// frame loop (Host) calls as Unity does, with their coroutines.
using System;
using System.Collections;

namespace UnityEngine
{
	public class Component : Object
	{
		internal GameObject owner;

		internal override GameObject OwnerObject()
		{
			return owner;
		}

		internal override bool IsDestroyed()
		{
			return destroyed || (owner is not null && owner.destroyed);
		}

		public GameObject gameObject
		{
			get
			{
				owner?.Use();
				return owner;
			}
		}

		public Transform transform
		{
			get
			{
				owner?.Use();
				return owner?.rectTransform;
			}
		}

		public override string name
		{
			get
			{
				return owner is null ? base.name : owner.name;
			}
			set
			{
				if (owner is null)
				{
					base.name = value;
				}
				else
				{
					owner.name = value;
				}
			}
		}

		public string tag
		{
			get
			{
				return gameObject.tag;
			}
			set
			{
				gameObject.tag = value;
			}
		}

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public T[] GetComponents<T>()
		{
			return gameObject.GetComponents<T>();
		}

		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentInChildren<T>(includeInactive);
		}

		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			return gameObject.GetComponentsInChildren<T>(includeInactive);
		}
	}

	public class Behaviour : Component
	{
		internal bool enabledState = true;

		public bool enabled
		{
			get
			{
				return enabledState;
			}
			set
			{
				if (enabledState == value)
				{
					return;
				}
				enabledState = value;
				if (this is MonoBehaviour script && script.awoken && owner is not null && owner.ActiveInScene && !IsDestroyed())
				{
					if (value)
					{
						Host.Call(script, "OnEnable");
					}
					else
					{
						Host.Call(script, "OnDisable");
					}
				}
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken;
		internal bool started;

		public static void print(object message)
		{
			Debug.Log(message);
		}

		// Runs the routine at once up to its first yield, then on later frames, as Unity does. Unity
		// refuses to start one on an inactive object; so does this.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (routine is null)
			{
				throw new NullReferenceException("routine is null");
			}
			if (owner is not null && !owner.ActiveInScene)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine coroutine = new Coroutine(this, routine);
			Host.coroutines.Add(coroutine);
			Host.Step(coroutine);
			return coroutine;
		}

		public void StopCoroutine(Coroutine routine)
		{
			if (routine is not null)
			{
				routine.done = true;
			}
		}
	}
}
