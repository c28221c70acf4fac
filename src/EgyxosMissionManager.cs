/*
 * Builds the mission catalogue for EgyxosGame as fixed arrays of mission objects, each given an
 * id, a name string, a level and, for all but the fall mission, a target number. Initialize wraps
 * every array in a MissionCategory and then hands over to the base manager, which attaches each
 * mission to this manager and its category and drops the ids already unlocked. Most categories are
 * marked sorted, so only their first remaining entry can be offered. The category constructor
 * copies each array into a new list, so removals during play never touch these arrays, and a later
 * Initialize starts again from the full set.
 */
using System.Collections.Generic;

public class EgyxosMissionManager : MissionManager {
    /// <summary>
    /// Each of these strings is passed as the name of every mission in its group and, with
    /// "_category" appended, names that group's category; the shown mission classes format that
    /// base name with their target through Localization.Format.
    /// </summary>
    private const string coinMissionNameFormat ="coin_mission";
    private const string pointMissionNameFormat = "point_mission";
    private const string distanceMissionNameFormat = "distance_mission";
    private const string timeMissionNameFormat = "time_mission";
    private const string obstacleMissionNameFormat = "obstacle_mission";
	private const string jumpAbyssMissionNameFormat = "jump_mission";
	private const string ironBallMissionNameFormat = "jump_mission";
	private const string scorpionMissionNameFormat = "scorpion_mission";
	private const string batMissionNameFormat = "bat_mission";
	private const string evadeEnemyMissionNameFormat = "evade_mission";
	private const string enemyMissionNameFormat = "enemy_mission";
	private const string multiplierMissionNameFormat = "multiplier_mission";
	/// <summary>
	/// Shared by both continue missions; their two categories get the suffixes "_category1" and
	/// "_category2" so the category names differ.
	/// </summary>
	private const string continueMissionNameFormat = "continue_mission";
	private const string shieldMissionNameFormat = "shield_mission";
	private const string shieldTimeMissionNameFormat = "shield_time_mission";

	/// <summary>
	/// Coin tiers, ascending both in level and in the fourth argument, which matches the number in
	/// each id. Because the category is sorted, only the first entry still in its list is offered:
	/// if COINS_50 and COINS_100 are already unlocked, SetUnlockedMissions removes them and
	/// COINS_150 at level 3 becomes the candidate. Keeping the entries in ascending order is what
	/// makes the tiers come up one at a time.
	/// </summary>
	private Mission[] coinMissions = new Mission[] {
		new CoinMission(MissionId.COINS_50, coinMissionNameFormat, 1, 50),
		new CoinMission(MissionId.COINS_100, coinMissionNameFormat, 2, 100),
		new CoinMission(MissionId.COINS_150, coinMissionNameFormat, 3, 150),
		new CoinMission(MissionId.COINS_200, coinMissionNameFormat, 4, 200),
		new CoinMission(MissionId.COINS_250, coinMissionNameFormat, 5, 250),
		new CoinMission(MissionId.COINS_300, coinMissionNameFormat, 6, 300),
		new CoinMission(MissionId.COINS_350, coinMissionNameFormat, 7, 350),
		new CoinMission(MissionId.COINS_400, coinMissionNameFormat, 8, 400),
		new CoinMission(MissionId.COINS_450, coinMissionNameFormat, 9, 450),
		new CoinMission(MissionId.COINS_500, coinMissionNameFormat, 10, 500),
		new CoinMission(MissionId.COINS_550, coinMissionNameFormat, 11, 550),
		new CoinMission(MissionId.COINS_650, coinMissionNameFormat, 12, 650),
		new CoinMission(MissionId.COINS_750, coinMissionNameFormat, 13, 750),
		new CoinMission(MissionId.COINS_850, coinMissionNameFormat, 14, 850),
		new CoinMission(MissionId.COINS_1000, coinMissionNameFormat, 15, 1000),
		new CoinMission(MissionId.COINS_1150, coinMissionNameFormat, 16, 1150),
		new CoinMission(MissionId.COINS_1300, coinMissionNameFormat, 17, 1300),
		new CoinMission(MissionId.COINS_1450, coinMissionNameFormat, 18, 1450),
		new CoinMission(MissionId.COINS_1600, coinMissionNameFormat, 19, 1600),
		new CoinMission(MissionId.COINS_1750, coinMissionNameFormat, 20, 1750)
	};
	/// <summary>
	/// Point tiers; PointMission is met once game.points is at least the target, so a run that
	/// reaches exactly 1500 points completes POINTS_1500. The target is taken as a long, though
	/// every value here fits in an int.
	/// </summary>
	private Mission[] pointMissions = new Mission[] {
		new PointMission(MissionId.POINTS_1500, pointMissionNameFormat, 1, 1500),
		new PointMission(MissionId.POINTS_3000, pointMissionNameFormat, 2, 3000),
		new PointMission(MissionId.POINTS_4500, pointMissionNameFormat, 3, 4500),
		new PointMission(MissionId.POINTS_6000, pointMissionNameFormat, 4, 6000),
		new PointMission(MissionId.POINTS_12000, pointMissionNameFormat, 5, 12000),
		new PointMission(MissionId.POINTS_22000, pointMissionNameFormat, 6, 22000),
		new PointMission(MissionId.POINTS_30000, pointMissionNameFormat, 7, 30000),
		new PointMission(MissionId.POINTS_34000, pointMissionNameFormat, 8, 34000),
		new PointMission(MissionId.POINTS_46000, pointMissionNameFormat, 9, 46000),
		new PointMission(MissionId.POINTS_57000, pointMissionNameFormat, 10, 57000),
		new PointMission(MissionId.POINTS_67000, pointMissionNameFormat, 11, 67000),
		new PointMission(MissionId.POINTS_75000, pointMissionNameFormat, 12, 75000),
		new PointMission(MissionId.POINTS_90000, pointMissionNameFormat, 13, 90000),
		new PointMission(MissionId.POINTS_105000, pointMissionNameFormat, 14, 105000),
		new PointMission(MissionId.POINTS_120000, pointMissionNameFormat, 15, 120000),
		new PointMission(MissionId.POINTS_135000, pointMissionNameFormat, 16, 135000),
		new PointMission(MissionId.POINTS_155000, pointMissionNameFormat, 17, 155000),
		new PointMission(MissionId.POINTS_175000, pointMissionNameFormat, 18, 175000),
		new PointMission(MissionId.POINTS_195000, pointMissionNameFormat, 19, 195000),
		new PointMission(MissionId.POINTS_220000, pointMissionNameFormat, 20, 220000)
	};
	/// <summary>
	/// Distance tiers in ascending order; as in every sorted category, a tier cannot be offered
	/// until each entry before it has left the category's list.
	/// </summary>
	private Mission[] distanceMissions = new Mission[] {
		new DistanceMission(MissionId.DISTANCE_200, distanceMissionNameFormat, 1, 200),
		new DistanceMission(MissionId.DISTANCE_300, distanceMissionNameFormat, 2, 300),
		new DistanceMission(MissionId.DISTANCE_400, distanceMissionNameFormat, 3, 400),
		new DistanceMission(MissionId.DISTANCE_600, distanceMissionNameFormat, 4, 600),
		new DistanceMission(MissionId.DISTANCE_700, distanceMissionNameFormat, 5, 700),
		new DistanceMission(MissionId.DISTANCE_1000, distanceMissionNameFormat, 6, 1000),
		new DistanceMission(MissionId.DISTANCE_1100, distanceMissionNameFormat, 7, 1100),
		new DistanceMission(MissionId.DISTANCE_1200, distanceMissionNameFormat, 8, 1200),
		new DistanceMission(MissionId.DISTANCE_1350, distanceMissionNameFormat, 9, 1350),
		new DistanceMission(MissionId.DISTANCE_1500, distanceMissionNameFormat, 10, 1500),
		new DistanceMission(MissionId.DISTANCE_1700, distanceMissionNameFormat, 12, 1700),
		new DistanceMission(MissionId.DISTANCE_1900, distanceMissionNameFormat, 13, 1900),
		new DistanceMission(MissionId.DISTANCE_2200, distanceMissionNameFormat, 14, 2200),
		new DistanceMission(MissionId.DISTANCE_2500, distanceMissionNameFormat, 15, 2500),
		new DistanceMission(MissionId.DISTANCE_2800, distanceMissionNameFormat, 16, 2800),
		new DistanceMission(MissionId.DISTANCE_3100, distanceMissionNameFormat, 17, 3100),
		new DistanceMission(MissionId.DISTANCE_3400, distanceMissionNameFormat, 18, 3400),
		new DistanceMission(MissionId.DISTANCE_3700, distanceMissionNameFormat, 19, 3700),
		new DistanceMission(MissionId.DISTANCE_4000, distanceMissionNameFormat, 20, 4000)
	};
	/// <summary>
	/// Time tiers start at level 2, so in the first selection TIME_30 ranks behind every level-1
	/// mission from the other categories and is not among the three picked.
	/// </summary>
	private Mission[] timeMissions = new Mission[] {
		new TimeMission(MissionId.TIME_30, timeMissionNameFormat, 2, 30),
		new TimeMission(MissionId.TIME_45, timeMissionNameFormat, 4, 45),
		new TimeMission(MissionId.TIME_60, timeMissionNameFormat, 6, 60),
		new TimeMission(MissionId.TIME_90, timeMissionNameFormat, 7, 90),
		new TimeMission(MissionId.TIME_120, timeMissionNameFormat, 8, 120),
		new TimeMission(MissionId.TIME_140, timeMissionNameFormat, 9, 140),
		new TimeMission(MissionId.TIME_160, timeMissionNameFormat, 10, 160),
		new TimeMission(MissionId.TIME_180, timeMissionNameFormat, 11, 180),
		new TimeMission(MissionId.TIME_200, timeMissionNameFormat, 12, 200),
		new TimeMission(MissionId.TIME_220, timeMissionNameFormat, 13, 220),
		new TimeMission(MissionId.TIME_240, timeMissionNameFormat, 14, 240),
		new TimeMission(MissionId.TIME_270, timeMissionNameFormat, 15, 270),
		new TimeMission(MissionId.TIME_300, timeMissionNameFormat, 16, 300),
		new TimeMission(MissionId.TIME_330, timeMissionNameFormat, 17, 330),
		new TimeMission(MissionId.TIME_360, timeMissionNameFormat, 18, 360),
		new TimeMission(MissionId.TIME_390, timeMissionNameFormat, 19, 390),
		new TimeMission(MissionId.TIME_430, timeMissionNameFormat, 20, 430)
	};
	/// <summary>
	/// Obstacle tiers; ObstacleMission is met when game.obstaclesAvoidedCount reaches the target,
	/// for example 4 avoided obstacles for AVOID_OBSTACLE_4, one of the level-1 missions.
	/// </summary>
	private Mission[] obstacleMissions = new Mission[] {
		new ObstacleMission(MissionId.AVOID_OBSTACLE_4, obstacleMissionNameFormat, 1, 4),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_12, obstacleMissionNameFormat, 4, 12),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_15, obstacleMissionNameFormat, 5, 15),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_25, obstacleMissionNameFormat, 6, 25),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_35, obstacleMissionNameFormat, 7, 35),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_40, obstacleMissionNameFormat, 8, 40),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_45, obstacleMissionNameFormat, 9, 45),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_50, obstacleMissionNameFormat, 10, 50),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_60, obstacleMissionNameFormat, 11, 60),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_70, obstacleMissionNameFormat, 12, 70),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_80, obstacleMissionNameFormat, 13, 80),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_90, obstacleMissionNameFormat, 14, 90),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_100, obstacleMissionNameFormat, 15, 100),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_110, obstacleMissionNameFormat, 16, 110),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_120, obstacleMissionNameFormat, 17, 120),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_130, obstacleMissionNameFormat, 18, 130),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_140, obstacleMissionNameFormat, 19, 140),
		new ObstacleMission(MissionId.AVOID_OBSTACLE_150, obstacleMissionNameFormat, 20, 150)
	};
	
	/// <summary>
	/// Abyss-jump tiers; each id's number equals its target, so JUMP_ABYSS_14 needs
	/// game.jumpAbyssCount to reach 14.
	/// </summary>
	private Mission[] jumpMissions = new Mission[] {
		new JumpAbyssMission(MissionId.JUMP_ABYSS_1, jumpAbyssMissionNameFormat, 2, 1),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_2, jumpAbyssMissionNameFormat, 3, 2),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_3, jumpAbyssMissionNameFormat, 4, 3),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_4, jumpAbyssMissionNameFormat, 5, 4),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_5, jumpAbyssMissionNameFormat, 6, 5),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_6, jumpAbyssMissionNameFormat, 8, 6),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_7, jumpAbyssMissionNameFormat, 9, 7),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_8, jumpAbyssMissionNameFormat, 10, 8),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_9, jumpAbyssMissionNameFormat, 11, 9),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_10, jumpAbyssMissionNameFormat, 12, 10),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_11, jumpAbyssMissionNameFormat, 13, 11),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_12, jumpAbyssMissionNameFormat, 14, 12),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_14, jumpAbyssMissionNameFormat, 15, 14),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_16, jumpAbyssMissionNameFormat, 16, 16),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_18, jumpAbyssMissionNameFormat, 17, 18),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_20, jumpAbyssMissionNameFormat, 18, 20),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_22, jumpAbyssMissionNameFormat, 19, 22),
		new JumpAbyssMission(MissionId.JUMP_ABYSS_24, jumpAbyssMissionNameFormat, 20, 24)
	};
	
	/// <summary>
	/// Iron ball tiers, met when game.ironBallCount reaches the target, for example 3 for
	/// IRON_BALL_3 at level 2.
	/// </summary>
	private Mission[] ironBallMissions = new Mission[] {
		new IronBallMission(MissionId.IRON_BALL_3, ironBallMissionNameFormat, 2, 3),
		new IronBallMission(MissionId.IRON_BALL_5, ironBallMissionNameFormat, 4, 5),
		new IronBallMission(MissionId.IRON_BALL_7, ironBallMissionNameFormat, 6, 7),
		new IronBallMission(MissionId.IRON_BALL_10, ironBallMissionNameFormat, 8, 10),
		new IronBallMission(MissionId.IRON_BALL_12, ironBallMissionNameFormat, 10, 12),
		new IronBallMission(MissionId.IRON_BALL_15, ironBallMissionNameFormat, 12, 15),
		new IronBallMission(MissionId.IRON_BALL_16, ironBallMissionNameFormat, 13, 16),
		new IronBallMission(MissionId.IRON_BALL_18, ironBallMissionNameFormat, 14, 18),
		new IronBallMission(MissionId.IRON_BALL_20, ironBallMissionNameFormat, 15, 20),
		new IronBallMission(MissionId.IRON_BALL_22, ironBallMissionNameFormat, 16, 22),
		new IronBallMission(MissionId.IRON_BALL_24, ironBallMissionNameFormat, 17, 24),
		new IronBallMission(MissionId.IRON_BALL_27, ironBallMissionNameFormat, 18, 27),
		new IronBallMission(MissionId.IRON_BALL_30, ironBallMissionNameFormat, 19, 30),
		new IronBallMission(MissionId.IRON_BALL_35, ironBallMissionNameFormat, 20, 35)
	};
	
	private Mission[] fireMissions = new Mission[] {};
	
	/// <summary>
	/// Scorpion tiers, compared with game.scorpionKilledCount; SCORPION_2 is met once at least two
	/// kills are counted.
	/// </summary>
	private Mission[] scorpionMissions = new Mission[] {
		new ScorpionMission(MissionId.SCORPION_2, scorpionMissionNameFormat, 2, 2),
		new ScorpionMission(MissionId.SCORPION_4, scorpionMissionNameFormat, 3, 4),
		new ScorpionMission(MissionId.SCORPION_6, scorpionMissionNameFormat, 5, 6),
		new ScorpionMission(MissionId.SCORPION_8, scorpionMissionNameFormat, 7, 8),
		new ScorpionMission(MissionId.SCORPION_10, scorpionMissionNameFormat, 8, 10),
		new ScorpionMission(MissionId.SCORPION_12, scorpionMissionNameFormat, 10, 12),
		new ScorpionMission(MissionId.SCORPION_15, scorpionMissionNameFormat, 12, 15),
		new ScorpionMission(MissionId.SCORPION_16, scorpionMissionNameFormat, 13, 16),
		new ScorpionMission(MissionId.SCORPION_18, scorpionMissionNameFormat, 14, 18),
		new ScorpionMission(MissionId.SCORPION_20, scorpionMissionNameFormat, 15, 20),
		new ScorpionMission(MissionId.SCORPION_22, scorpionMissionNameFormat, 16, 22),
		new ScorpionMission(MissionId.SCORPION_24, scorpionMissionNameFormat, 17, 24),
		new ScorpionMission(MissionId.SCORPION_27, scorpionMissionNameFormat, 18, 27),
		new ScorpionMission(MissionId.SCORPION_30, scorpionMissionNameFormat, 19, 30),
		new ScorpionMission(MissionId.SCORPION_35, scorpionMissionNameFormat, 20, 35)
	};
	
	/// <summary>
	/// Bat tiers, from level 2 with a target of 2 up to level 20 with a target of 33.
	/// </summary>
	private Mission[] batMissions = new Mission[] {
		new BatMission(MissionId.BAT_2, batMissionNameFormat, 2, 2),
		new BatMission(MissionId.BAT_4, batMissionNameFormat, 3, 4),
		new BatMission(MissionId.BAT_6, batMissionNameFormat, 5, 6),
		new BatMission(MissionId.BAT_8, batMissionNameFormat, 7, 8),
		new BatMission(MissionId.BAT_10, batMissionNameFormat, 9, 10),
		new BatMission(MissionId.BAT_14, batMissionNameFormat, 11, 14),
		new BatMission(MissionId.BAT_16, batMissionNameFormat, 14, 16),
		new BatMission(MissionId.BAT_18, batMissionNameFormat, 15, 18),
		new BatMission(MissionId.BAT_20, batMissionNameFormat, 16, 20),
		new BatMission(MissionId.BAT_22, batMissionNameFormat, 17, 22),
		new BatMission(MissionId.BAT_25, batMissionNameFormat, 18, 25),
		new BatMission(MissionId.BAT_28, batMissionNameFormat, 19, 28),
		new BatMission(MissionId.BAT_33, batMissionNameFormat, 20, 33)
	};
	
	/// <summary>
	/// Evade tiers, compared with game.evadedEnemyCount. Their levels and targets match the
	/// scorpion tiers entry for entry, so a scorpion mission and an evade mission of the same level
	/// are ordered only by MissionId value when lockedMissions is sorted.
	/// </summary>
	private Mission[] evadeMissions = new Mission[] {
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_2, evadeEnemyMissionNameFormat, 2, 2),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_4, evadeEnemyMissionNameFormat, 3, 4),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_6, evadeEnemyMissionNameFormat, 5, 6),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_8, evadeEnemyMissionNameFormat, 7, 8),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_10, evadeEnemyMissionNameFormat, 8, 10),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_12, evadeEnemyMissionNameFormat, 10, 12),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_15, evadeEnemyMissionNameFormat, 12, 15),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_16, evadeEnemyMissionNameFormat, 13, 16),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_18, evadeEnemyMissionNameFormat, 14, 18),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_20, evadeEnemyMissionNameFormat, 15, 20),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_22, evadeEnemyMissionNameFormat, 16, 22),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_24, evadeEnemyMissionNameFormat, 17, 24),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_27, evadeEnemyMissionNameFormat, 18, 27),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_30, evadeEnemyMissionNameFormat, 19, 30),
		new EvadeEnemyMission(MissionId.AVOID_ENEMY_35, evadeEnemyMissionNameFormat, 20, 35)
	};
	
	/// <summary>
	/// Enemy-kill tiers, compared with game.enemyKilledCount; levels rise by one per entry from 2
	/// to 20 while the targets grow from 4 to 70.
	/// </summary>
	private Mission[] enemyMissions = new Mission[] {
		new EnemyMission(MissionId.ENEMY_4, enemyMissionNameFormat, 2, 4),
		new EnemyMission(MissionId.ENEMY_6, enemyMissionNameFormat, 3, 6),
		new EnemyMission(MissionId.ENEMY_8, enemyMissionNameFormat, 4, 8),
		new EnemyMission(MissionId.ENEMY_10, enemyMissionNameFormat, 5, 10),
		new EnemyMission(MissionId.ENEMY_12, enemyMissionNameFormat, 6, 12),
		new EnemyMission(MissionId.ENEMY_14, enemyMissionNameFormat, 7, 14),
		new EnemyMission(MissionId.ENEMY_16, enemyMissionNameFormat, 8, 16),
		new EnemyMission(MissionId.ENEMY_18, enemyMissionNameFormat, 9, 18),
		new EnemyMission(MissionId.ENEMY_20, enemyMissionNameFormat, 10, 20),
		new EnemyMission(MissionId.ENEMY_22, enemyMissionNameFormat, 11, 22),
		new EnemyMission(MissionId.ENEMY_24, enemyMissionNameFormat, 12, 24),
		new EnemyMission(MissionId.ENEMY_28, enemyMissionNameFormat, 13, 28),
		new EnemyMission(MissionId.ENEMY_34, enemyMissionNameFormat, 14, 34),
		new EnemyMission(MissionId.ENEMY_40, enemyMissionNameFormat, 15, 40),
		new EnemyMission(MissionId.ENEMY_45, enemyMissionNameFormat, 16, 45),
		new EnemyMission(MissionId.ENEMY_50, enemyMissionNameFormat, 17, 50),
		new EnemyMission(MissionId.ENEMY_55, enemyMissionNameFormat, 18, 55),
		new EnemyMission(MissionId.ENEMY_60, enemyMissionNameFormat, 19, 60),
		new EnemyMission(MissionId.ENEMY_70, enemyMissionNameFormat, 20, 70)
	};
	
	/// <summary>
	/// Multiplier tiers, met when game.multiplier is at least the target. Because the first entry
	/// is at level 3, MULTIPLIER_2 enters the three selected missions only once fewer than three
	/// remaining candidates rank before it by level and id.
	/// </summary>
	private Mission[] multiplierMissions = new Mission[] {
		new MultiplierMission(MissionId.MULTIPLIER_2, multiplierMissionNameFormat, 3, 2),
		new MultiplierMission(MissionId.MULTIPLIER_3, multiplierMissionNameFormat, 5, 3),
		new MultiplierMission(MissionId.MULTIPLIER_4, multiplierMissionNameFormat, 7, 4),
		new MultiplierMission(MissionId.MULTIPLIER_5, multiplierMissionNameFormat, 9, 5),
		new MultiplierMission(MissionId.MULTIPLIER_6, multiplierMissionNameFormat, 12, 6),
		new MultiplierMission(MissionId.MULTIPLIER_7, multiplierMissionNameFormat, 16, 7),
		new MultiplierMission(MissionId.MULTIPLIER_8, multiplierMissionNameFormat, 18, 8),
		new MultiplierMission(MissionId.MULTIPLIER_9, multiplierMissionNameFormat, 20, 9)
	};

	/// <summary>
	/// A single mission with no target, met whenever game.hasFallen is true; its name string is a
	/// literal rather than one of the constants above.
	/// </summary>
	private Mission[] fallMissions = new Mission[] {
		new FallMission(MissionId.CARELESS_PHARAON, "fall_mission", 3)
	};

	/// <summary>
	/// The two continue missions sit in separate unsorted categories, so both can be candidates at
	/// once. In a single sorted category, IMMORTAL_PHARAON_2 would wait until IMMORTAL_PHARAON_1
	/// had left the list.
	/// </summary>
	private Mission[] continueMissions1 = new Mission[] {
		new ContinueMission(MissionId.IMMORTAL_PHARAON_1, continueMissionNameFormat, 2, 1)
	};
	
	/// <summary>
	/// At level 5, it ranks after IMMORTAL_PHARAON_1 at level 2 whenever both are candidates.
	/// </summary>
	private Mission[] continueMissions2 = new Mission[] {
		new ContinueMission(MissionId.IMMORTAL_PHARAON_2, continueMissionNameFormat, 5, 2)
	};
	
	/// <summary>
	/// Shield tiers, one entry for each value of the fourth argument from 1 to 15, with levels from
	/// 2 to 20.
	/// </summary>
	private Mission[] shieldMission = new Mission[]{
		new ShieldMission(MissionId.SHIELD_1, shieldMissionNameFormat, 2, 1),
		new ShieldMission(MissionId.SHIELD_2, shieldMissionNameFormat, 3, 2),
		new ShieldMission(MissionId.SHIELD_3, shieldMissionNameFormat, 5, 3),
		new ShieldMission(MissionId.SHIELD_4, shieldMissionNameFormat, 7, 4),
		new ShieldMission(MissionId.SHIELD_5, shieldMissionNameFormat, 8, 5),
		new ShieldMission(MissionId.SHIELD_6, shieldMissionNameFormat, 10, 6),
		new ShieldMission(MissionId.SHIELD_7, shieldMissionNameFormat, 12, 7),
		new ShieldMission(MissionId.SHIELD_8, shieldMissionNameFormat, 13, 8),
		new ShieldMission(MissionId.SHIELD_9, shieldMissionNameFormat, 14, 9),
		new ShieldMission(MissionId.SHIELD_10, shieldMissionNameFormat, 15, 10),
		new ShieldMission(MissionId.SHIELD_11, shieldMissionNameFormat, 16, 11),
		new ShieldMission(MissionId.SHIELD_12, shieldMissionNameFormat, 17, 12),
		new ShieldMission(MissionId.SHIELD_13, shieldMissionNameFormat, 18, 13),
		new ShieldMission(MissionId.SHIELD_14, shieldMissionNameFormat, 19, 14),
		new ShieldMission(MissionId.SHIELD_15, shieldMissionNameFormat, 20, 15)
	};
	
	/// <summary>
	/// Shield-time tiers with targets from 10 to 120; their levels match the shield tiers entry for
	/// entry.
	/// </summary>
	private Mission[] shieldTimeMission = new Mission[]{
		new ShieldTimeMission(MissionId.SHIELD_TIME_10, shieldTimeMissionNameFormat, 2, 10),
		new ShieldTimeMission(MissionId.SHIELD_TIME_15, shieldTimeMissionNameFormat, 3, 15),
		new ShieldTimeMission(MissionId.SHIELD_TIME_20, shieldTimeMissionNameFormat, 5, 20),
		new ShieldTimeMission(MissionId.SHIELD_TIME_25, shieldTimeMissionNameFormat, 7, 25),
		new ShieldTimeMission(MissionId.SHIELD_TIME_30, shieldTimeMissionNameFormat, 8, 30),
		new ShieldTimeMission(MissionId.SHIELD_TIME_35, shieldTimeMissionNameFormat, 10, 35),
		new ShieldTimeMission(MissionId.SHIELD_TIME_40, shieldTimeMissionNameFormat, 12, 40),
		new ShieldTimeMission(MissionId.SHIELD_TIME_50, shieldTimeMissionNameFormat, 13, 50),
		new ShieldTimeMission(MissionId.SHIELD_TIME_60, shieldTimeMissionNameFormat, 14, 60),
		new ShieldTimeMission(MissionId.SHIELD_TIME_70, shieldTimeMissionNameFormat, 15, 70),
		new ShieldTimeMission(MissionId.SHIELD_TIME_80, shieldTimeMissionNameFormat, 16, 80),
		new ShieldTimeMission(MissionId.SHIELD_TIME_90, shieldTimeMissionNameFormat, 17, 90),
		new ShieldTimeMission(MissionId.SHIELD_TIME_100, shieldTimeMissionNameFormat, 18, 100),
		new ShieldTimeMission(MissionId.SHIELD_TIME_110, shieldTimeMissionNameFormat, 19, 110),
		new ShieldTimeMission(MissionId.SHIELD_TIME_120, shieldTimeMissionNameFormat, 20, 120)
	};

    /// <summary>
    /// The base constructor has already created an empty category list; nothing is put into it
    /// until Initialize runs.
    /// </summary>
    public EgyxosMissionManager(EgyxosGame game) {
        this.game = game;
    }
    /// <summary>
    /// Set at construction; any caller can read it, but only this class and its subclasses can
    /// replace it.
    /// </summary>
    public EgyxosGame game { get; protected set; }
    /// <summary>
    /// Rebuilds the categories from the arrays, then lets the base class wire up the missions and
    /// strip the already-unlocked ids. SelectLockedMissions still has to be called before Check,
    /// because lockedMissions is only assigned there.
    /// </summary>
    public override void Initialize(List<MissionId> unlockedMissionIds){
		// Clearing first keeps a second call from appending a duplicate set of categories.
		missionCategories.Clear();

		// The order of categories here does not change which missions SelectLockedMissions picks,
		// because it re-sorts them by level and id. The bool says whether only the first remaining
		// mission of a category is offered (true) or all of them (false).
		missionCategories.AddRange(new MissionCategory[] {
			new MissionCategory(coinMissionNameFormat + "_category", true, coinMissions),
			new MissionCategory(pointMissionNameFormat + "_category", true, pointMissions),
			new MissionCategory(distanceMissionNameFormat + "_category", true, distanceMissions),
			new MissionCategory(timeMissionNameFormat + "_category", true, timeMissions),
			new MissionCategory(obstacleMissionNameFormat + "_category", true, obstacleMissions),
			
			new MissionCategory(jumpAbyssMissionNameFormat + "_category", true, jumpMissions),
			new MissionCategory("iron_ball_mission_category", true, ironBallMissions),
			new MissionCategory("fire_mission_category", true, fireMissions),
			new MissionCategory(scorpionMissionNameFormat + "_category", true, scorpionMissions),
			new MissionCategory(batMissionNameFormat + "_category", true, batMissions),
			new MissionCategory(evadeEnemyMissionNameFormat + "_category", true, evadeMissions),
			new MissionCategory(enemyMissionNameFormat + "_category", true, enemyMissions),
			new MissionCategory(multiplierMissionNameFormat + "_category", true, multiplierMissions),
			
			new MissionCategory("fall_mission_category", false, fallMissions),
			new MissionCategory(continueMissionNameFormat + "_category1", false, continueMissions1),
			new MissionCategory(continueMissionNameFormat + "_category2", false, continueMissions2),
			
			new MissionCategory(shieldMissionNameFormat + "_category", true, shieldMission),
			new MissionCategory(shieldTimeMissionNameFormat + "_category", true, shieldTimeMission)
		});
        // Must come after AddRange: the base method walks missionCategories, and before that point
        // the list has just been cleared.
        base.Initialize(unlockedMissionIds);
    }

}
