using UnityEngine;

/// <summary>
/// Audio clip localization script. Attach it to an audio clip and the audio source will receive the localized version.
/// </summary>
[RequireComponent(typeof(AudioSource))]
[ExecuteInEditMode]
public class AudioClipLocalize : MonoBehaviour
{
	[System.Serializable]
	public struct AudioClipLocalization
	{
		public string language;
		public AudioClip clip;
	}

	public AudioClip defaultClip;
	public AudioClipLocalization[] clips;

	bool mStarted = false;

	/// <summary>
	/// OnLocalize runs on re-enable only after Start, so the first call happens in Start.
	/// </summary>
	void OnEnable () { if (mStarted) OnLocalize(); }
	void Start () { mStarted = true; OnLocalize(); }

	/// <summary>
	/// Replace the audio clip on the AudioSource with one specific to the set language.
	/// </summary>
	void OnLocalize()
	{
		AudioSource aSrc = GetComponent<AudioSource>();
		// The default clip is kept when no entry matches the current language. The first matching
		// entry wins.
		aSrc.clip = defaultClip;

		string lang = Localization.language;

		for (int i = 0; i < clips.Length; ++i)
		{
			if (clips[i].language == lang)
			{
				aSrc.clip = clips[i].clip;
				break;
			}
		}
	}
}
