/*
 * Checks how UserData keeps coins, records, missions, power-up levels and the tutorial flag in
 * PlayerPrefs. It covers moving the old "coins" key into a base, saving coins as a delta from that
 * base, merging a cloud payload, and Reset.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class UserDataTests
{
	/// <summary>
	/// Engine.Reset runs before each test, so stored keys from one test do not reach the next.
	/// </summary>
	public UserDataTests()
	{
		Engine.Reset();
	}

	[Fact]
	public void OldCoinsKeyMigratesToTheBaseAndSaveKeepsTheDelta()
	{
		PlayerPrefs.SetString("coins", "120");
		UserData.Load();
		Assert.Equal(120, UserData.coins);
		Assert.False(PlayerPrefs.HasKey("coins"));
		Assert.Equal("120", PlayerPrefs.GetString("coinsBase"));

		UserData.coins = 150;
		UserData.missions = new List<MissionId> { MissionId.COINS_50, MissionId.DISTANCE_200 };
		UserData.Save();
		// The delta is coins minus base: 150 − 120 = 30.
		Assert.Equal("30", PlayerPrefs.GetString("coinsDelta"));

		// Zeroing coins first shows that Load rebuilds 150 from base 120 plus delta 30.
		UserData.coins = 0;
		UserData.Load();
		Assert.Equal(150, UserData.coins);
		Assert.Equal(new[] { MissionId.COINS_50, MissionId.DISTANCE_200 }, UserData.missions);
	}

	[Fact]
	public void CloudMergeKeepsTheLargerValuesAndTheLocalCoinDelta()
	{
		PlayerPrefs.SetString("coinsBase", "100");
		PlayerPrefs.SetString("coinsDelta", "30");
		PlayerPrefs.SetString("coinRecord", "500");
		PlayerPrefs.SetString("distanceRecord", "200");
		// Missions are stored as their ushort numbers.
		PlayerPrefs.SetString("missions", ((ushort)MissionId.COINS_50).ToString());
		PlayerPrefs.SetInt("POWER_UP_" + PowerUpType.GEM, 1);
		PlayerPrefs.SetInt("POWER_UP_" + PowerUpType.BATS, 4);
		UserData.Load();

		// Entries are "key:type=value", joined by "|".
		string cloud = "coins:string=1000|coinRecord:string=300|distanceRecord:string=900|missions:string="
			+ (ushort)MissionId.POINTS_1500 + "|POWER_UP_" + PowerUpType.GEM + ":int=3|POWER_UP_" + PowerUpType.BATS + ":int=2";
		UserData.DeserializePlayerPrefs(Encoding.UTF8.GetBytes(cloud));

		// Cloud coins 1000 plus the local delta 30 give 1030.
		Assert.Equal(1030, UserData.coins);
		// Records and power-up levels keep the larger side: 500 over 300, 900 over 200, gem 3 over
		// 1, bats 4 over 2. Missions from both sides are kept.
		Assert.Equal(500, UserData.coinRecord);
		Assert.Equal(900, UserData.distanceRecord);
		Assert.Equal(3, UserData.powerUpGemLevel);
		Assert.Equal(4, UserData.powerUpBatsLevel);
		Assert.Contains(MissionId.COINS_50, UserData.missions);
		Assert.Contains(MissionId.POINTS_1500, UserData.missions);
	}

	[Fact]
	public void ResetClearsRecordsMissionsAndTutorialButKeepsCoinsAndPowerUps()
	{
		PlayerPrefs.SetString("coinsBase", "70");
		PlayerPrefs.SetString("pointRecord", "9000");
		PlayerPrefs.SetString("missions", ((ushort)MissionId.COINS_50).ToString());
		PlayerPrefs.SetInt("tutorialShown", 1);
		PlayerPrefs.SetInt("POWER_UP_" + PowerUpType.COINS, 2);

		// Reset clears point records, missions and the tutorial flag; coins 70 and power-up level
		// 2 stay.
		UserData.Reset();
		UserData.Load();

		Assert.Equal(70, UserData.coins);
		Assert.Equal(2, UserData.powerUpCoinsLevel);
		Assert.Equal(0, UserData.pointRecord);
		Assert.Empty(UserData.missions);
		Assert.False(UserData.tutorialShown);
	}
}
