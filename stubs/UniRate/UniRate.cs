// Stand-in for the UniRate rating prompt: counts app starts in PlayerPrefs and raises OnPromptedForRating once usesUntilPrompt is reached.
using System;
using UnityEngine;

public class UniRate : MonoBehaviour
{
	const string usesKey = "UniRateUses", stoppedKey = "UniRateStopped";
	const int usesUntilPrompt = 10;

	public static UniRate Instance { get; private set; }

	public event Action OnPromptedForRating;

	static UniRate() { Engine.OnReset += () => Instance = null; }

	void Awake() { Instance = this; }

	void Start()
	{
		if (PlayerPrefs.GetInt(stoppedKey, 0) == 1)
			return;
		int uses = PlayerPrefs.GetInt(usesKey, 0) + 1;
		PlayerPrefs.SetInt(usesKey, uses);
		PlayerPrefs.Save();
		if (uses >= usesUntilPrompt)
			Engine.Defer(() => OnPromptedForRating?.Invoke());
	}

	void UniRateUserWantToRate()
	{
		// This only logs the store link, while the real prompt opens the store.
		Debug.Log("UniRate: opening market://details?id=com.example.runner");
		Stop();
	}

	void UniRateUserWantRemind()
	{
		PlayerPrefs.SetInt(usesKey, 0);
		PlayerPrefs.Save();
	}

	void UniRateUserDeclinedPrompt() { Stop(); }

	void Stop()
	{
		PlayerPrefs.SetInt(stoppedKey, 1);
		PlayerPrefs.Save();
	}
}
