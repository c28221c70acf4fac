// Stand-in for Prime31's Google Play Games plug-in (PlayGameServices, GPGManager, GPGPlayerInfo, GPGSnapshot): a local player signs in and snapshots are kept in a file `snapshots` beside the PlayerPrefs file (in memory when that has no path); events on a later frame.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

namespace Prime31
{
	public enum GPGSnapshotConflictPolicy { MostRecentlyModified }

	public class GPGPlayerInfo
	{
		public override string ToString() { return "<GPGPlayerInfo> playerId: local, name: Player"; }
	}

	public class GPGSnapshot
	{
		public byte[] snapshotData { get; set; }
	}

	public static class GPGManager
	{
		public static event Action<string> authenticationSucceededEvent;
		public static event Action<string> authenticationFailedEvent;
		public static event Action<GPGSnapshot> loadSnapshotSucceededEvent;
		public static event Action<string> loadSnapshotFailedEvent;
		public static event Action saveSnapshotSucceededEvent;
		public static event Action<string> saveSnapshotFailedEvent;
		public static event Action<GPGPlayerInfo, string> loadPlayerCompletedEvent;

		// A new start has no listeners left.
		static GPGManager() { Engine.OnReset += () => { authenticationSucceededEvent = authenticationFailedEvent = loadSnapshotFailedEvent = saveSnapshotFailedEvent = null; loadSnapshotSucceededEvent = null; saveSnapshotSucceededEvent = null; loadPlayerCompletedEvent = null; }; }

		internal static void SignedIn() { Engine.Defer(() => authenticationSucceededEvent?.Invoke("local")); }
		internal static void Loaded(byte[] data) { Engine.Defer(() => loadSnapshotSucceededEvent?.Invoke(new GPGSnapshot { snapshotData = data })); }
		internal static void Saved() { Engine.Defer(() => saveSnapshotSucceededEvent?.Invoke()); }
	}

	public static class PlayGameServices
	{
		// The phone has a Google account, so the silent sign-in succeeds too (the game's Login button only makes that call).
		static readonly Dictionary<string, byte[]> memory = new Dictionary<string, byte[]>();

		static PlayGameServices() { Engine.OnReset += memory.Clear; }

		public static void attemptSilentAuthentication() { GPGManager.SignedIn(); }

		public static void authenticate() { GPGManager.SignedIn(); }

		public static GPGPlayerInfo getLocalPlayerInfo() { return new GPGPlayerInfo(); }

		// A snapshot never saved loads with no data, as one opened with create-if-missing.
		public static void loadSnapshot(string name)
		{
			byte[] data;
			GPGManager.Loaded(Read().TryGetValue(name, out data) ? data : new byte[0]);
		}

		public static void saveSnapshot(string name, bool createIfMissing, byte[] data, string description, GPGSnapshotConflictPolicy policy)
		{
			var store = Read();
			store[name] = data;
			string file = SnapshotsFile();
			if (file != null)
				File.WriteAllLines(file, store.Select(e => e.Key + "\t" + Convert.ToBase64String(e.Value)));
			GPGManager.Saved();
		}

		static string SnapshotsFile() { return PlayerPrefs.path == null ? null : Path.Combine(Path.GetDirectoryName(Path.GetFullPath(PlayerPrefs.path)), "snapshots"); }

		static Dictionary<string, byte[]> Read()
		{
			string file = SnapshotsFile();
			return file == null ? memory : File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t')).ToDictionary(e => e[0], e => Convert.FromBase64String(e[1])) : new Dictionary<string, byte[]>();
		}
	}
}
