// Stands in for Unity's AsyncOperation and UnityEngine.SceneManagement (SceneManager, Scene,
// LoadSceneMode). Scenes are not written here: loading one (single mode) destroys the objects of the old
// one but those kept by DontDestroyOnLoad, makes it the active scene on the next frame and raises
// sceneLoaded, where the host builds what that scene would hold.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine
{
	// Work that finishes on a later frame, such as a scene load.
	public class AsyncOperation
	{
		readonly int startFrame = Time.frameCount;
		readonly System.Action onDone;
		bool activate = true;
		bool done;

		internal AsyncOperation(System.Action onDone)
		{
			this.onDone = onDone;
			AsyncOperationRunner.Watch(this);
		}

		// While false, the operation stops at progress 0.9 and does not finish.
		public bool allowSceneActivation
		{
			get
			{
				return activate;
			}
			set
			{
				activate = value;
				Step();
			}
		}

		public bool isDone
		{
			get
			{
				Step();
				return done;
			}
		}

		public float progress
		{
			get
			{
				Step();
				return done ? 1f : (Time.frameCount > startFrame ? 0.9f : 0f);
			}
		}

		internal void Step()
		{
			if (done || !activate || Time.frameCount <= startFrame)
			{
				return;
			}
			done = true;
			if (onDone != null)
			{
				onDone();
			}
		}
	}

	// Finishes pending operations once a frame, so a scene load happens even when nobody polls it.
	sealed class AsyncOperationRunner : MonoBehaviour
	{
		static AsyncOperationRunner runner;
		readonly List<AsyncOperation> pending = new List<AsyncOperation>();

		// True while an operation that may finish is still pending, such as a scene load asked for.
		internal static bool Loading
		{
			get { return runner != null && runner.pending.Exists(operation => operation.allowSceneActivation); }
		}

		internal static void Watch(AsyncOperation operation)
		{
			if (runner == null)
			{
				GameObject holder = new GameObject("AsyncOperations");
				Object.DontDestroyOnLoad(holder);
				runner = holder.AddComponent<AsyncOperationRunner>();
			}
			runner.pending.Add(operation);
		}

		void Update()
		{
			foreach (AsyncOperation operation in pending.ToArray())
			{
				if (operation.isDone)
				{
					pending.Remove(operation);
				}
			}
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode
	{
		Single,
		Additive
	}

	public struct Scene
	{
		public string name { get; private set; }

		internal Scene(string name)
		{
			this.name = name;
		}
	}

	public static class SceneManager
	{
		// The game starts in its generated main scene, which its restart code reloads by this name.
		static Scene active = new Scene("SP_Generated_Scene");

		public static event UnityAction<Scene, LoadSceneMode> sceneLoaded;

		public static Scene GetActiveScene()
		{
			return active;
		}

		public static void LoadScene(string sceneName)
		{
			LoadSceneAsync(sceneName, LoadSceneMode.Single);
		}

		public static AsyncOperation LoadSceneAsync(string sceneName, LoadSceneMode mode)
		{
			// A scene is named by its file name, without folders.
			Scene scene = new Scene(sceneName.Substring(sceneName.LastIndexOf('/') + 1));
			return new AsyncOperation(() =>
			{
				if (mode == LoadSceneMode.Single)
				{
					Host.UnloadScene();
					active = scene;
				}
				if (sceneLoaded != null)
				{
					sceneLoaded(scene, mode);
				}
			});
		}

		// Nothing of a scene is held apart here, so unloading one only takes its frame.
		public static AsyncOperation UnloadSceneAsync(string sceneName)
		{
			return new AsyncOperation(null);
		}
	}
}
