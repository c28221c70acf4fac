/*
 * Wraps Play Games Services sign-in and cloud save behind static flags. Init starts silent sign-in
 * once and subscribes the handlers below to GPGManager events; those handlers clear the pending
 * flags set by Authenticate, SaveGameStatus and LoadGameStatus, so Init must run first or the
 * flags never reset. Save and load use the same snapshot name and block each other while either is
 * pending. Loaded bytes go to UserData, and save results go to the stored callback.
 */
using System;

using UnityEngine;
using Prime31;

public class GooglePlayGamesManager
{
	static bool silentAuthentication;
	static bool authenticatingRequest = false;

	static GPGPlayerInfo playerInfo;
	static bool authenticated = false;

	static bool saving;
	static bool loading;

	static Action<bool> saveCallback;

	static bool initialized = false;

	public static void Init()
	{
		if (!initialized)
		{
			initialized = true;
			
			PlayGameServices.attemptSilentAuthentication();
			
			// we keep track of the authentication state so we only do certain things once we've been authenticated and
			// don't attempt to do things when we havent been authenticated yet
			silentAuthentication = true;
			// Marking a request pending here makes Authenticate do nothing until a success or
			// failure event clears the flag.
			authenticatingRequest = true;
			
			// Listen for all events
			GPGManager.authenticationSucceededEvent += AuthenticationSucceededEvent;
			GPGManager.authenticationFailedEvent += AuthenticationFailedEvent;
			GPGManager.loadSnapshotSucceededEvent += LoadSnapshotSucceededEvent;
			GPGManager.loadSnapshotFailedEvent += LoadSnapshotFailedEvent;
			GPGManager.saveSnapshotSucceededEvent += SaveSnapshotSucceededEvent;
			GPGManager.saveSnapshotFailedEvent += SaveSnapshotFailedEvent;
			GPGManager.loadPlayerCompletedEvent += LoadPlayerCompletedEvent;
		}
	}

	public static bool IsAuthenticated()
	{
		return authenticated;
	}

	public static bool OnAuthentication()
	{
		return authenticatingRequest;
	}

	public static void Authenticate()
	{
		if (!authenticatingRequest && !authenticated)
		{
			PlayGameServices.authenticate();
			authenticatingRequest = true;
		}	
	}

    public static void SaveGameStatus(Action<bool> callback = null)
    {
        // Only one snapshot operation runs at a time; a call made while one is pending is dropped,
        // and its callback is neither stored nor invoked.
        if (!saving && !loading)
        {
            byte[] data = UserData.SerializePlayerPrefs();
            PlayGameServices.saveSnapshot("SaveGame", true, data, "SaveGame", GPGSnapshotConflictPolicy.MostRecentlyModified);
            saving = true;
            // Only the latest callback is kept; the save success handler calls it with true and
            // the failure handler with false.
            saveCallback = callback;
        }
    }

    public static void LoadGameStatus()
    {
        if (!loading && !saving)
        {
            PlayGameServices.loadSnapshot("SaveGame");
            loading = true;
        }
    }

	static void AuthenticationSucceededEvent(string param)
	{
		playerInfo = PlayGameServices.getLocalPlayerInfo();
		
		silentAuthentication = false;
		authenticated = true;
		authenticatingRequest = false;
	}

	static void AuthenticationFailedEvent(string error)
	{
		Debug.Log("authenticationFailedEvent: " + error);
		silentAuthentication = false;
		authenticated = false;
		authenticatingRequest = false;
	}

	static void LoadSnapshotSucceededEvent(GPGSnapshot snapshot)
	{
		// The flag is cleared before deserializing, so a throw from UserData still leaves later
		// loads possible.
		loading = false;
		UserData.DeserializePlayerPrefs(snapshot.snapshotData);
	}

	static void LoadSnapshotFailedEvent(string error)
	{
		Debug.Log("loadSnapshotFailedEvent: " + error);
		loading = false;
	}

	static void SaveSnapshotSucceededEvent()
	{
		saving = false;

        if (saveCallback != null)
        {
            saveCallback(true);
        }
	}
	
	static void SaveSnapshotFailedEvent(string error)
	{
		Debug.Log("saveSnapshotFailedEvent: " + error);
		saving = false;

        if (saveCallback != null)
        {
            saveCallback(false);
        }
	}

	static void LoadPlayerCompletedEvent( GPGPlayerInfo player, string error )
	{
		if( player != null )
		{
			Prime31.Utils.logObject(player);
		}
		else
		{
			Debug.Log(error);
		}
		
		// A failed load stores null here and replaces any info set at sign-in.
		playerInfo = player;
	}

}
