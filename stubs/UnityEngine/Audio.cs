// Stand-in for UnityEngine's AudioSource, AudioListener and AudioClip: they keep their state and make no sound.
namespace UnityEngine
{
	public class AudioClip : Object
	{
		// Seconds; 0 = plays until stopped.
		public float length;
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public float volume = 1f;
		bool playing;
		float end;

		// True after Play until Stop, or until the clip's length has passed when it has one.
		public bool isPlaying { get { return playing && (clip == null || clip.length <= 0f || Time.realtimeSinceStartup < end); } }

		public void Play() { playing = true; end = Time.realtimeSinceStartup + (clip == null ? 0f : clip.length); }

		public void Stop() { playing = false; }
	}

	public class AudioListener : Behaviour
	{
		public static float volume = 1f;

		static AudioListener() { Engine.OnReset += () => volume = 1f; }
	}
}
