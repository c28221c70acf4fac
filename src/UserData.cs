/*
 * Holds the player's settings and progress in static fields, saves them to PlayerPrefs with Save,
 * and reads them back with Load. It also turns them into a key:type=value text blob and merges
 * such a blob back in, for use with Google Play Games. Coins are stored as a base plus a local
 * delta, so a restored blob replaces the base while coins earned on this device since the last
 * sync are kept. The merge takes the larger value for power-up levels and records, and the union
 * for missions and used codes. shouldCommit marks local data as waiting for a cloud save, and
 * shouldCommitReset keeps a reset from being undone by cloud records until a save succeeds.
 * Initialize or Load must run before Save or SerializePlayerPrefs, because both loop over
 * missions.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

public class UserData
{
    private const string soundOnKey = "soundOn";
    private const string qualityLevelKey = "qualityLevel";
    private const string tutorialShownKey = "tutorialShown";
    private const string trailerShownKey = "trailerShown";
    /// <summary>
    /// Only read by the one-time migration in Load and used as the blob key for total coins; normal
    /// saves use the base and delta keys below.
    /// </summary>
    private const string coinsKey = "coins";
    private const string coinsBaseKey = "coinsBase";
    private const string coinsDeltaKey = "coinsDelta";
    private const string coinRecordKey = "coinRecord";
    private const string pointRecordKey = "pointRecord";
    private const string distanceRecordKey = "distanceRecord";
    private const string missionsKey = "missions";
    private const string languageKey = "language";

    public static bool soundOn;
    public static int qualityLevel;
    public static bool tutorialShown;
    public static bool trailerShown;
    /// <summary>
    /// Always equal to coinsBase plus the unsynced local delta when loaded; Save stores the
    /// difference, not this total.
    /// </summary>
    public static long coins;
    private static long coinsBase;
    public static long coinRecord;
    public static long distanceRecord;
    public static long pointRecord;
    public static List<MissionId> missions;
    private static SystemLanguage language;
	/// <summary>
	/// The setter also pushes the language name to Localization, so assigning through the property
	/// rather than the field is what changes the displayed text.
	/// </summary>
	public static SystemLanguage Language
	{
		get { return language; }
		set
		{ 
			language = value;
			Localization.language = language.ToString();
		}
	}

    public static int powerUpGemLevel;
    /// <summary>
    /// String concatenation uses the enum name, so the key is "POWER_UP_" followed by the
    /// PowerUpType member name.
    /// </summary>
    private static readonly string powerUpGemKey = "POWER_UP_" + PowerUpType.GEM;
    public static int powerUpCoinsLevel;
    private static readonly string powerUpCoinsKey = "POWER_UP_" + PowerUpType.COINS;
    public static int powerUpMultiplierLevel;
    private static readonly string powerUpMultiplierKey = "POWER_UP_" + PowerUpType.MULTIPLIER;
    public static int powerUpShieldPathLevel;
    private static readonly string powerUpShieldOnPathKey = "POWER_UP_" + PowerUpType.SHIELD_PATH;
    public static int powerUpShieldDurationLevel;
    private static readonly string powerUpShieldDurationKey = "POWER_UP_" + PowerUpType.SHIELD_DURATION;
    public static int powerUpSuperRunLevel;
    private static readonly string powerUpSuperRunKey = "POWER_UP_" + PowerUpType.SUPER_RUN;
    public static int powerUpScorpionsLevel;
    private static readonly string powerUpScorprionsKey = "POWER_UP_" + PowerUpType.SCORPIONS;
    public static int powerUpBatsLevel;
    private static readonly string powerUpBatsKey = "POWER_UP_" + PowerUpType.BATS;

    public static bool googlePlayGamesShow;
    public static bool googlePlayGamesAuthenticated;
    private static string googlePlayGamesShowKey = "googlePlayGamesShow";
    private static string googlePlayGamesAuthenticatedKey = "googlePlayGamesAuthenticated";

    public static string usedCodesKey = "productCodes";
    public static string russianUsedCodesKey = "russianUsedCodes";

    /// <summary>
    /// Set by every Save, and cleared only by SaveGameStatusResult after a successful cloud save.
    /// </summary>
    public static bool shouldCommit;
    private static string shouldCommitKey = "shouldCommit";
    /// <summary>
    /// Set by Reset; while it is true, DeserializePlayerPrefs does not merge cloud missions and
    /// records, so the cleared values are not brought back by taking the maximum.
    /// </summary>
    private static bool shouldCommitReset;
    private static string shouldCommitResetKey = "shouldCommitReset";

    private static string lastMagazineMonthKey = "lastMagazineMonth";

    private static bool initialized = false;

    private static int mLastMagazineMonth;

    private static Dictionary<string, int> hp;

    /// <summary>
    /// Runs Load only once, then seeds both code checkers with the used codes stored on the device.
    /// </summary>
    public static void Initialize()
    {
        if (!initialized)
        {
            Load();

            ProductCodeCheckLocal.Initialize(LoadUsedCodes());
            RussianProductCodeCheckLocal.Initialize(LoadRussianUsedCodes());

            initialized = true;
        }
    }

    /// <summary>
    /// Writes every field and calls PlayerPrefs.Save once at the end, so nothing written here is
    /// flushed before that point.
    /// </summary>
    public static void Save()
    {
        // impostazioni
        PlayerPrefs.SetInt(soundOnKey, soundOn ? 1 : 0);
        PlayerPrefs.SetInt(qualityLevelKey, qualityLevel);

        // tutorial
        PlayerPrefs.SetInt(tutorialShownKey, tutorialShown ? 1 : 0);
        PlayerPrefs.SetInt(trailerShownKey, trailerShown ? 1 : 0);

        // punti record
        PlayerPrefs.SetString(coinsBaseKey, coinsBase.ToString());
        // For example, base 100 and coins 130 store a delta of 30; Load adds them back to 130.
        var coinsDeltaNow = coins - coinsBase;
        PlayerPrefs.SetString(coinsDeltaKey, coinsDeltaNow.ToString());
        PlayerPrefs.SetString(coinRecordKey, coinRecord.ToString());
        PlayerPrefs.SetString(distanceRecordKey, distanceRecord.ToString());
        PlayerPrefs.SetString(pointRecordKey, pointRecord.ToString());

        // missioni
        string data = string.Empty;
        bool first = true;
        // Throws if missions is null, which is the case until Load has run.
        foreach (var missionId in missions)
        {
            if (!first)
                data += ",";
            data += ((ushort)missionId).ToString();
            first = false;
        }
        PlayerPrefs.SetString(missionsKey, data);

        // lingua
        PlayerPrefs.SetInt(languageKey, (int)language);

        // power up
        PlayerPrefs.SetInt(powerUpGemKey, powerUpGemLevel);
        PlayerPrefs.SetInt(powerUpCoinsKey, powerUpCoinsLevel);
        PlayerPrefs.SetInt(powerUpMultiplierKey, powerUpMultiplierLevel);
        PlayerPrefs.SetInt(powerUpShieldOnPathKey, powerUpShieldPathLevel);
        PlayerPrefs.SetInt(powerUpShieldDurationKey, powerUpShieldDurationLevel);
        PlayerPrefs.SetInt(powerUpSuperRunKey, powerUpSuperRunLevel);
        PlayerPrefs.SetInt(powerUpScorprionsKey, powerUpScorpionsLevel);
        PlayerPrefs.SetInt(powerUpBatsKey, powerUpBatsLevel);

        // google play games
        PlayerPrefs.SetInt(googlePlayGamesShowKey, googlePlayGamesShow ? 1 : 0);
        PlayerPrefs.SetInt(googlePlayGamesAuthenticatedKey, googlePlayGamesAuthenticated ? 1 : 0);

        // commit
        shouldCommit = true;
        PlayerPrefs.SetInt(shouldCommitKey, shouldCommit ? 1 : 0);
        PlayerPrefs.SetInt(shouldCommitResetKey, shouldCommitReset ? 1 : 0);

        PlayerPrefs.Save();
    }

    /// <summary>
    /// Handler passed to GooglePlayGamesManager.SaveGameStatus; a false result changes nothing, so
    /// the flags stay set and the next deserialize tries again.
    /// </summary>
    private static void SaveGameStatusResult(bool result)
    {
        if (result == true)
        {
            shouldCommit = false;
            shouldCommitReset = false;

            // After a successful cloud save the current total becomes the new base and the delta
            // drops to 0, e.g. coins 130 gives base 130 and delta 0.
            coinsBase = coins;
            PlayerPrefs.SetString(coinsBaseKey, coinsBase.ToString());
            long coinsDelta = 0;
            PlayerPrefs.SetString(coinsDeltaKey, coinsDelta.ToString());
            PlayerPrefs.SetInt(shouldCommitKey, shouldCommit ? 1 : 0);
            PlayerPrefs.SetInt(shouldCommitResetKey, shouldCommitReset ? 1 : 0);
            PlayerPrefs.Save();
        }
    }

    /// <summary>
    /// Rebuilds every field from PlayerPrefs, using defaults for keys that are missing: sound on,
    /// quality 1, shouldCommit on, and everything else zero or off.
    /// </summary>
    public static void Load()
    {
        // impostazioni
        soundOn = PlayerPrefs.GetInt(soundOnKey, 1) == 1;
        qualityLevel = PlayerPrefs.GetInt(qualityLevelKey, 1);

        // tutorial
        tutorialShown = PlayerPrefs.GetInt(tutorialShownKey, 0) == 1;
        trailerShown = PlayerPrefs.GetInt(trailerShownKey, 0) == 1;

        // punti record
        // migrazione totale monete per dare le base alla nuova lettura e cancallazione chiave vecchia
        if (PlayerPrefs.HasKey(coinsKey))
        {
            coins = 0;
            string coinsString = PlayerPrefs.GetString(coinsKey, String.Empty);
            // A value that fails to parse leaves coins at 0 because TryParse writes 0 on failure.
            long.TryParse(coinsString, out coins);
            coinsBase = coins;
            PlayerPrefs.SetString(coinsBaseKey, coinsBase.ToString());
            PlayerPrefs.SetString(coinsDeltaKey, "0");
            // Deleting the old key makes this branch run only once, and later loads use base plus
            // delta.
            PlayerPrefs.DeleteKey(coinsKey);
            PlayerPrefs.Save();
        }
        else
        {
            coinsBase = 0;
            string coinsBaseString = PlayerPrefs.GetString(coinsBaseKey, String.Empty);
            long.TryParse(coinsBaseString, out coinsBase);
            long coinsDelta = 0;
            string coinsDeltaString = PlayerPrefs.GetString(coinsDeltaKey, String.Empty);
            long.TryParse(coinsDeltaString, out coinsDelta);
            // For example, a base of 500 restored from the cloud plus a local delta of 30 gives
            // 530 coins.
            coins = coinsBase + coinsDelta;
        }
        string coinRecordString = PlayerPrefs.GetString(coinRecordKey, String.Empty);
        long.TryParse(coinRecordString, out coinRecord);
        string distanceRecordString = PlayerPrefs.GetString(distanceRecordKey, String.Empty);
        long.TryParse(distanceRecordString, out distanceRecord);
        string pointRecordString = PlayerPrefs.GetString(pointRecordKey, String.Empty);
        long.TryParse(pointRecordString, out pointRecord);

        // missioni
        string data = PlayerPrefs.GetString(missionsKey, string.Empty);
        missions = new List<MissionId>();
        // An empty string splits into one empty entry, which TryParse rejects, so no missions
        // gives an empty list; any other entry that does not parse is also skipped.
        foreach (var split in data.Split(new char[] { ',' }))
        {
            ushort id;
            if (ushort.TryParse(split, out id))
                missions.Add((MissionId)id);
        }

        // lingua
        language = (SystemLanguage)PlayerPrefs.GetInt(languageKey, -1);
        if (language == (SystemLanguage)(-1))
        {
            // alla prima apertura seleziono la lingua del sistema
            language = Application.systemLanguage;
            if (!Localization.HasLanguage(language.ToString()))
                language = SystemLanguage.English;
        }
        // Assigning through the property pushes the language to Localization even when it came
        // straight from PlayerPrefs.
        Language = language;

        // power up
        powerUpGemLevel = PlayerPrefs.GetInt(powerUpGemKey, 0);
        powerUpCoinsLevel = PlayerPrefs.GetInt(powerUpCoinsKey, 0);
        powerUpMultiplierLevel = PlayerPrefs.GetInt(powerUpMultiplierKey, 0);
        powerUpShieldPathLevel = PlayerPrefs.GetInt(powerUpShieldOnPathKey, 0);
        powerUpShieldDurationLevel = PlayerPrefs.GetInt(powerUpShieldDurationKey, 0);
        powerUpSuperRunLevel = PlayerPrefs.GetInt(powerUpSuperRunKey, 0);
        powerUpScorpionsLevel = PlayerPrefs.GetInt(powerUpScorprionsKey, 0);
        powerUpBatsLevel = PlayerPrefs.GetInt(powerUpBatsKey, 0);

        // google play games
        googlePlayGamesShow = PlayerPrefs.GetInt(googlePlayGamesShowKey, 1) == 1;
        googlePlayGamesAuthenticated = PlayerPrefs.GetInt(googlePlayGamesAuthenticatedKey, 0) == 1;

        // commit
        shouldCommit = PlayerPrefs.GetInt(shouldCommitKey, 1) == 1;
        shouldCommitReset = PlayerPrefs.GetInt(shouldCommitResetKey, 0) == 1;
    }

    /// <summary>
    /// Produces UTF-8 text of entries shaped like "soundOn:int=1", joined by '|' with no trailing
    /// separator. DeserializePlayerPrefs reads this format back. Tutorial, trailer, Google Play
    /// Games and commit flags are left out.
    /// </summary>
    public static byte[] SerializePlayerPrefs()
    {
        StringBuilder sbuild = new StringBuilder();
        
        // impostazioni
        sbuild.Append(soundOnKey).Append(":int").Append("=").Append(soundOn ? 1 : 0).Append('|');
        sbuild.Append(qualityLevelKey).Append(":int").Append("=").Append(qualityLevel).Append('|');

        // punti record
        sbuild.Append(coinsKey).Append(":string").Append("=").Append(coins).Append('|');
        sbuild.Append(coinRecordKey).Append(":string").Append("=").Append(coinRecord).Append('|');
        sbuild.Append(distanceRecordKey).Append(":string").Append("=").Append(distanceRecord).Append('|');
        sbuild.Append(pointRecordKey).Append(":string").Append("=").Append(pointRecord).Append('|');

        // missioni
        string data = string.Empty;
        bool first = true;
        foreach (var missionId in missions)
        {
            if (!first)
                data += ",";
            data += ((ushort)missionId).ToString();
            first = false;
        }
        sbuild.Append(missionsKey).Append(":string").Append("=").Append(data).Append('|');

        // lingua
        sbuild.Append(languageKey).Append(":int").Append("=").Append((int)language).Append('|');

        // power up
        sbuild.Append(powerUpGemKey).Append(":int").Append("=").Append(powerUpGemLevel).Append('|');
        sbuild.Append(powerUpCoinsKey).Append(":int").Append("=").Append(powerUpCoinsLevel).Append('|');
        sbuild.Append(powerUpMultiplierKey).Append(":int").Append("=").Append(powerUpMultiplierLevel).Append('|');
        sbuild.Append(powerUpShieldOnPathKey).Append(":int").Append("=").Append(powerUpShieldPathLevel).Append('|');
        sbuild.Append(powerUpShieldDurationKey).Append(":int").Append("=").Append(powerUpShieldDurationLevel).Append('|');
        sbuild.Append(powerUpSuperRunKey).Append(":int").Append("=").Append(powerUpSuperRunLevel).Append('|');
        sbuild.Append(powerUpScorprionsKey).Append(":int").Append("=").Append(powerUpScorpionsLevel).Append('|');
        sbuild.Append(powerUpBatsKey).Append(":int").Append("=").Append(powerUpBatsLevel).Append('|');

        //product codes
        sbuild.Append(usedCodesKey).Append(":string").Append("=").Append(SerializeUsedCodes(ProductCodeCheckLocal.UsedCodes)).Append('|');
        sbuild.Append(russianUsedCodesKey).Append(":string").Append("=").Append(SerializeUsedCodes(RussianProductCodeCheckLocal.UsedCodes));

        return Encoding.UTF8.GetBytes(sbuild.ToString());
    }

    /// <summary>
    /// Merges a blob from SerializePlayerPrefs into PlayerPrefs entry by entry, then calls Load so
    /// the fields reflect the merged values. The steps that call Load afterward run even for an
    /// empty blob.
    /// </summary>
    public static void DeserializePlayerPrefs(byte[] data)
    {
        if (data.Length > 0)
        {
            string split = Encoding.UTF8.GetString(data);
            var kvs = split.Split(new char[] { '|' });
            foreach (var kv in kvs)
            {
                var ts = kv.Split(new char[] { ':' });
                string key = ts[0];
                // Each entry is split at ':' and then at '=', so a value containing either
                // character is cut at that point.
                ts = ts[1].Split(new char[] { '=' });
                string atype = ts[0];
                string value = ts[1];

                // ristabilo chiave per sostituzione totale monete
                if (key == coinsKey)
                {
                    key = coinsBaseKey;
                }

                // Entries whose type is neither "int" nor "string" are skipped.
                switch (atype)
                {
                    case "int":
                        {
                            int val;
                            // Power-up levels take the larger of the cloud and local values, so a
                            // restore never lowers an upgrade. Other int keys such as sound,
                            // quality and language take the cloud value. The tutorial key is never
                            // written from cloud data.
                            if (int.TryParse(value, out val))
                            {
                                //controllo sui powerup
                                if (key == powerUpGemKey)
                                    val = Math.Max(val, powerUpGemLevel);
                                else if (key == powerUpCoinsKey)
                                    val = Math.Max(val, powerUpCoinsLevel);
                                else if (key == powerUpMultiplierKey)
                                    val = Math.Max(val, powerUpMultiplierLevel);
                                else if (key == powerUpShieldOnPathKey)
                                    val = Math.Max(val, powerUpShieldPathLevel);
                                else if (key == powerUpShieldDurationKey)
                                    val = Math.Max(val, powerUpShieldDurationLevel);
                                else if (key == powerUpSuperRunKey)
                                    val = Math.Max(val, powerUpSuperRunLevel);
                                else if (key == powerUpScorprionsKey)
                                    val = Math.Max(val, powerUpScorpionsLevel);
                                else if (key == powerUpBatsKey)
                                    val = Math.Max(val, powerUpBatsLevel);

                                // se il tutorial è gi fatto non devo fare overriding
                                // ci possono essere giocatori che salvano quasi subito e che hanno giocato su un altro account
                                if (key != tutorialShownKey)
                                    PlayerPrefs.SetInt(key, val);
                            }
                        }
                        break;
                    case "string":
                        {
                            // The cloud total becomes the new base while the stored local delta is
                            // kept, and Load then adds the two.
                            if (key == coinsBaseKey)
                            {
                                PlayerPrefs.SetString(key, value);
                            }
                            else if (key == missionsKey && !shouldCommitReset)
                            {
                                // The union of cloud and local mission IDs is stored; an empty
                                // cloud value adds an empty entry that Load later ignores.
                                var newData = new HashSet<string>(value.Split(new char[] { ',' }));
                                foreach (var missionId in missions)
                                {
                                    newData.Add(((ushort)missionId).ToString());
                                }
                                string newDataValue = string.Empty;
                                bool first = true;
                                foreach (var newId in newData)
                                {
                                    if (!first)
                                        newDataValue += ",";
                                    newDataValue += newId;
                                    first = false;
                                }
                                PlayerPrefs.SetString(key, newDataValue);
                            }
                            else if (key == coinRecordKey && !shouldCommitReset)
                            {
                                // The larger of the local and cloud record is kept, e.g. local
                                // 1200 and cloud "900" stores "1200".
                                PlayerPrefs.SetString(key, GetLongStringMaxValue(coinRecord, value));
                            }
                            else if (key == distanceRecordKey && !shouldCommitReset)
                            {
                                PlayerPrefs.SetString(key, GetLongStringMaxValue(distanceRecord, value));
                            }
                            else if (key == pointRecordKey && !shouldCommitReset)
                            {
                                PlayerPrefs.SetString(key, GetLongStringMaxValue(pointRecord, value));
                            }
                            else if (key == usedCodesKey && !string.IsNullOrEmpty(value))
                            {
                                // Each cloud code is passed to the checker, and then the checker's
                                // whole set is written back, so local codes are kept too.
                                var ValuesCloud = value.Split(new char[] { ',' });
                                foreach (var code in ValuesCloud)
                                {
                                    ProductCodeCheckLocal.UpdateUsedCode(code);
                                }

                                PlayerPrefs.SetString(usedCodesKey, SerializeUsedCodes(ProductCodeCheckLocal.UsedCodes));
                            }
                            else if (key == russianUsedCodesKey && !string.IsNullOrEmpty(value))
                            {
                                var ValuesCloud = value.Split(new char[] { ',' });
                                foreach (var code in ValuesCloud)
                                {
                                    RussianProductCodeCheckLocal.UpdateUsedCode(code);
                                }
                                
                                PlayerPrefs.SetString(russianUsedCodesKey, SerializeUsedCodes(RussianProductCodeCheckLocal.UsedCodes));
                            }
                        }
                        break;
                }
            }

            // PlayerPrefs.Save is not called here, so the merged values stay unflushed until the
            // next Save.
            Load();
        }

        // Pushes local state to the cloud only when the player is signed in and a commit is
        // pending, with SaveGameStatusResult handling the outcome.
        if (GooglePlayGamesManager.IsAuthenticated()
            && shouldCommit)
        {
            GooglePlayGamesManager.SaveGameStatus(SaveGameStatusResult);
        }
    }

    /// <summary>
    /// A cloud string that fails to parse counts as 0, so the local value wins.
    /// </summary>
    private static string GetLongStringMaxValue(long localValue, string stringValue)
    {
        long cloudValue;
        long.TryParse(stringValue, out cloudValue);
        long max = Math.Max(cloudValue, localValue);
        return max.ToString();
    }

    public static bool HasMission(MissionId id)
    {
        return missions.Contains(id);
    }

    /// <summary>
    /// Skips duplicates, so each mission appears at most once; the change is kept only after a
    /// later Save.
    /// </summary>
    public static void AddMission(MissionId id)
    {
        if (HasMission(id))
            return;

        missions.Add(id);
    }

    /// <summary>
    /// Load first replaces any unsaved in-memory changes with the stored values. The reset then
    /// clears the tutorial flag, records and missions but keeps coins, power-ups and settings, and
    /// Save writes the result.
    /// </summary>
    public static void Reset()
    {
        Load();
        tutorialShown = false;
        coinRecord = 0;
        distanceRecord = 0;
        pointRecord = 0;
        missions.Clear();
        shouldCommitReset = true;

        // The setter writes PlayerPrefs, and Save just below flushes it.
        lastMagazineMonth = 0;

        Save();
    }

#region Product Codes

    //Serialize an Hashset<string> in a string.
    //Each element will be divided by ','
    static string SerializeUsedCodes(HashSet<string> usedCodes)
    {
        // Codes are joined in the set's enumeration order, and an empty set gives an empty string.
        StringBuilder sbuild = new StringBuilder();

        bool first = true;
        foreach (var elem in usedCodes)
        {
            if (!first)
            {
                sbuild.Append(',');
            }

            sbuild.Append(elem);
            first = false;
        }

        return sbuild.ToString();
    }

    /// <summary>
    /// Writes without calling PlayerPrefs.Save, so the value is flushed only by a later
    /// PlayerPrefs.Save.
    /// </summary>
    public static void SaveUsedCode(HashSet<string> usedCodes)
    {
        PlayerPrefs.SetString(usedCodesKey, SerializeUsedCodes(usedCodes));
    }

    public static void SaveRussianUsedCode(HashSet<string> usedCodes)
    {
        PlayerPrefs.SetString(russianUsedCodesKey, SerializeUsedCodes(usedCodes));
    }

    static HashSet<string> LoadUsedCodes()
    {
        HashSet<string> usedCodes = new HashSet<string>();
        string data = PlayerPrefs.GetString(usedCodesKey, string.Empty);

        // A missing key gives an empty string, which splits into one empty entry, so the set then
        // holds an empty string.
        foreach (var split in data.Split(new char[] { ',' }))
        {
            usedCodes.Add(split);
        }

        return usedCodes;
    }

    static HashSet<string> LoadRussianUsedCodes()
    {
        HashSet<string> usedCodes = new HashSet<string>();
        string data = PlayerPrefs.GetString(russianUsedCodesKey, string.Empty);

        foreach (var split in data.Split(new char[] { ',' }))
        {
            usedCodes.Add(split);
        }

        return usedCodes;
    }
    #endregion

    #region MagazineCode
    public static int lastMagazineMonth {
        get {
            // Every read goes to PlayerPrefs, so the backing field only mirrors the most recent
            // read or write.
            mLastMagazineMonth = PlayerPrefs.GetInt(lastMagazineMonthKey, 0);
            return mLastMagazineMonth;
        }

        // Does not call PlayerPrefs.Save, so the month is flushed only by a later save.
        set {
            mLastMagazineMonth = value;
            PlayerPrefs.SetInt(lastMagazineMonthKey, mLastMagazineMonth);
        }
    }
    #endregion
}
