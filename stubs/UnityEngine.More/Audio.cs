// Stands in for Unity's audio: AudioSource, AudioClip and the namespace UnityEngine.Audio. No sound is
// played here; a source keeps what it was asked (its clip, volume, looping, and playing or not).
namespace UnityEngine
{
	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }
		public float volume { get; set; } = 1f;
		public bool loop { get; set; }
		public bool isPlaying { get; private set; }

		bool paused;

		public void Play()
		{
			isPlaying = true;
			paused = false;
		}

		public void Stop()
		{
			isPlaying = false;
			paused = false;
		}

		public void Pause()
		{
			paused = paused || isPlaying;
			isPlaying = false;
		}

		public void UnPause()
		{
			if (paused)
			{
				isPlaying = true;
				paused = false;
			}
		}
	}
}

namespace UnityEngine.Audio
{
	// UI.cs imports this namespace but asks nothing of it; a namespace is seen from another assembly
	// only through a type in it, hence the marker.
	internal static class NamespaceMarker
	{
	}
}
