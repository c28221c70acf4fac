/*
 * Runs gameplay each frame. It advances distance by Leo's movement, adds one point for each whole
 * unit crossed, switches to stateDeath when Leo dies, and spawns obstacle groups and special
 * collectibles on their own timers. Holding one water, one air and one fire gem at once spends
 * them to start Leo's super run. Track color changes with each minute of game time, and a mission
 * message shown on entry is hidden after about two seconds.
 */
using UnityEngine;
using System.Collections.Generic;

public class StatePlay : EgyxosState
{
	protected HUD hud;

	private float spawnObstacleTimer;
	private float spawnObstacleTime = 5;
	private float spawnSpecialCollectibleTimer;
	private float spawnSpecialCollectibleTime = 20;
	private float shildPerc = 20;
	private float gemPerc = 50;
	/// <summary>
	/// The shield, gem and no-spawn values are relative weights, not percentages. The power-up
	/// bonuses raise the first two, so the total can exceed 100.
	/// </summary>
	private float noSpecialCollectible = 30;

	public bool missionShown;
	private float missionTimer;

	private List<Obstacle> obstacles = new List<Obstacle>();

	public StatePlay(EgyxosGame game) : base(game) {}

	public override void Enter()
	{
		game.gameThemeOn = true;
		game.leo.StartRunning();
		if(missionShown) {
			missionTimer = 2.0f;
		}
	}
	
	public override void Update (float delta)
	{
		game.UpdateGameLevel();

		int oldFloor = Mathf.FloorToInt(game.distance);
		game.input.UpdateInput(delta);
		game.distance += game.leo.UpdateLeo(game.input, delta);
		int newFloor = Mathf.FloorToInt(game.distance);
		// Points count whole floors crossed. A move from 9.8 to 11.2 gives floors 9 and 11, which
		// adds 2 points.
		game.points += (newFloor - oldFloor);
		
		// The state switches here, but the rest of this Update still runs this frame.
		if(game.leo.status == Leo.LeoStatus.DEAD) {
			game.currentState = game.stateDeath;
		}

		if(game.obstacles.Count > 0)
		{
			SpawnObstacle ( delta );
		}
		
		// A game time of 130 gives color index 2.
		game.trackManager.SetTrackColor((int) (game.GetGameTime() / 60));
		
		if(missionShown && game.menuController.hud.messagesOnScreen) {
			// This counts down with Time.deltaTime, not delta, and only while the HUD reports
			// messages on screen.
			missionTimer -= Time.deltaTime;
			if(missionTimer <= 0) {
				missionShown = false;
				game.menuController.hud.HideMessage();
			}
		}

		SpawnSpecialCollectible(delta);
		SpecialCollectibleCheck();
	}
	
	public void SpawnObstacle ( float delta )
	{
		spawnObstacleTimer += delta;
		
		if(spawnObstacleTimer >= spawnObstacleTime)
		{
			spawnObstacleTimer = 0;
			obstacles.Clear();
			int i = UnityEngine.Random.Range(0, game.obstacles.Count);
			for(int j = 0; j < game.obstacles[i].obstacles.Length; j++) 
			{
				Obstacle o = game.obstacles[i].obstacles[j];
				// Range(0, 100) returns 0 to 99. With a power-up value of 30, only 71 to 99 pass,
				// which is 29 chances in 100 to replace a scorpion or bat. The replacement takes
				// the first obstacle of group 1 or 3 for slot 0 and of group 0 or 3 for later
				// slots, so game.obstacles needs at least four groups.
				if((o is Scorpion && UnityEngine.Random.Range(0, 100) > (100 - GameplayData.PowerUpScorpionsValue())) ||
					(o is Bat && UnityEngine.Random.Range(0, 100) > (100 - GameplayData.PowerUpBatsValue()))) {
					if(j == 0) {
						o = UnityEngine.Random.Range(0, 2) == 0 ? game.obstacles[1].obstacles[0] : game.obstacles[3].obstacles[0];
					} else {
						o = UnityEngine.Random.Range(0, 2) == 0 ? game.obstacles[0].obstacles[0] : game.obstacles[3].obstacles[0];
					}
				}
				obstacles.Add(o);
			}
			game.trackManager.SpawnObstacles(obstacles);
		}
	}

	public void SpawnSpecialCollectible(float delta) {
		spawnSpecialCollectibleTimer += delta;
		
		if(spawnSpecialCollectibleTimer >= spawnSpecialCollectibleTime)
		{
			spawnSpecialCollectibleTimer = 0;
			// A shield power-up value of 50 turns the weight 20 into 30. If the roll lands in a
			// band whose power is already active, nothing spawns this cycle.
			float powerUpShieldBonus = shildPerc * (1.0f + GameplayData.PowerUpShieldPathValue()/100.0f);
			float powerUpGemBonus = gemPerc * (1.0f + GameplayData.PowerUpGemValue()/100.0f);
			float number = UnityEngine.Random.Range(0, powerUpShieldBonus + powerUpGemBonus + noSpecialCollectible);
			if(number < powerUpShieldBonus && game.leo.IsShieldActive() == false) {
				game.trackManager.SetCollectibleRandom(game.shieldPrefab);
			} else if(number >= powerUpShieldBonus && number < powerUpShieldBonus + powerUpGemBonus && game.leo.IsSuperRunActive() == false) {
				List<Collectible> collectibleChoose = new List<Collectible>();
				// Only gem kinds not currently held are candidates. When all three are held,
				// nothing spawns.
				if(game.waterGemCount < 1) {
				    collectibleChoose.Add(game.waterGemPrefab);
				}
				if(game.fireGemCount < 1) {
                    collectibleChoose.Add(game.fireGemPrefab);
                }
                if(game.airGemCount < 1) {
                    collectibleChoose.Add(game.airGemPrefab);
                }
                if(collectibleChoose.Count>0) {
                    game.trackManager.SetCollectibleRandom(collectibleChoose[UnityEngine.Random.Range(0, collectibleChoose.Count)]);
                }
			} 
		}
	}

	private void SpecialCollectibleCheck() {
		// Each count drops by one, so extra gems of one kind carry over to the next super run.
		if(game.waterGemCount >= 1 && game.airGemCount >= 1 && game.fireGemCount >= 1) {
			game.leo.SuperRunOn();
			game.waterGemCount--;
            game.airGemCount--;
            game.fireGemCount--;
		}
	}
}
