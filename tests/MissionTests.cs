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

		manager.Initialize(new List<MissionId> { MissionId.COINS_50, MissionId.POINTS_1500 });
		offered = Offered();
		Assert.DoesNotContain(MissionId.COINS_50, offered);
		Assert.DoesNotContain(MissionId.COINS_150, offered);
		Assert.DoesNotContain(MissionId.POINTS_3000, offered);
		Assert.Equal(MissionId.DISTANCE_200, offered[0]);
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
		manager.Check();

		Assert.Equal(new[] { MissionId.COINS_50 }, reached);
		MissionId[] offered = Offered();
		Assert.DoesNotContain(MissionId.COINS_50, offered);
		Assert.Contains(MissionId.POINTS_1500, offered);
	}
}
