/*
 * Exercises EgyxosMissionManager alone, on an EgyxosGame whose object stays inactive, so only its
 * counters are used. Each test builds a fresh engine, game and manager in the constructor, hands
 * Initialize the missions already reached, then reselects the three offered ones. Check compares
 * the game's counters against the offered goals and raises missionUnlockListener.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class MissionTests
{
	EgyxosGame game;
	EgyxosMissionManager manager;

	public MissionTests()
	{
		Engine.Reset();
		// An inactive object holds the counters the missions read, without starting the game.
		GameObject holder = new GameObject("game");
		holder.SetActive(false);
		game = holder.AddComponent<EgyxosGame>();
		manager = new EgyxosMissionManager(game);
	}

	/// <summary>
	/// Reselects the offered missions and returns just their ids, in the manager's order.
	/// </summary>
	MissionId[] Offered()
	{
		manager.SelectLockedMissions();
		return manager.lockedMissions.Select(m => m.id).ToArray();
	}

	[Fact]
	public void SelectionOffersThreeLowestLevelsThenIdsAndOnlyTheHeadOfSortedCategories()
	{
		manager.Initialize(new List<MissionId>());
		MissionId[] offered = Offered();
		Assert.Equal(new[] { MissionId.COINS_50, MissionId.POINTS_1500, MissionId.DISTANCE_200 }, offered);
		Assert.All(manager.lockedMissions, m => Assert.Equal(1, m.level));
		// The second offered mission, POINTS_1500, gives the points category for the later check.
		MissionCategory points = manager.lockedMissions[1].category;

		manager.Initialize(new List<MissionId> { MissionId.COINS_50, MissionId.POINTS_1500 });
		offered = Offered();
		Assert.DoesNotContain(MissionId.COINS_50, offered);
		Assert.DoesNotContain(MissionId.COINS_150, offered);
		Assert.DoesNotContain(MissionId.POINTS_3000, offered);
		Assert.Equal(MissionId.DISTANCE_200, offered[0]);

		// Past 12000 points the point goals go on rising: 22000 comes before 30000.
		points.SetUnlockedMissions(new List<MissionId> { MissionId.POINTS_1500, MissionId.POINTS_3000, MissionId.POINTS_4500, MissionId.POINTS_6000, MissionId.POINTS_12000 });
		// With the five lower point goals unlocked, the category's head is 22000.
		Assert.Equal(MissionId.POINTS_22000, points.missions[0].id);
	}

	[Fact]
	public void AReachedMissionIsNotifiedOnceAndNotOfferedAgain()
	{
		manager.Initialize(new List<MissionId>());
		var reached = new List<MissionId>();
		manager.missionUnlockListener += m => reached.Add(m.id);
		manager.SelectLockedMissions();

		game.coins = 60;
		manager.Check();
		// A second Check with the same 60 coins must not notify COINS_50 again.
		manager.Check();

		Assert.Equal(new[] { MissionId.COINS_50 }, reached);
		MissionId[] offered = Offered();
		Assert.DoesNotContain(MissionId.COINS_50, offered);
		Assert.Contains(MissionId.POINTS_1500, offered);
	}
}
