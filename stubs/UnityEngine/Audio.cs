// Stand-in for UnityEngine's AudioSource, AudioListener and AudioClip: they keep their state and make no sound.
namespace UnityEngine
{
	public class AudioClip : Object { }

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;

		// True after Play until Stop.
		public bool isPlaying { get; private set; }

		public void Play() { isPlaying = true; }

		public void Stop() { isPlaying = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;

		static AudioListener() { Engine.OnReset += () => volume = 1f; }
	}
}
