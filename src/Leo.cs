/*
 * Controls the runner. Each frame the caller passes input to UpdateLeo, which advances a
 * TrackPathFollower, resolves jump, slide, shoot and lane moves, integrates gravity into a
 * separate altitude, and smooths the transform toward the follower. Trigger callbacks decide what
 * each contact means: sliding under an obstacle, then super run, then shield are checked before a
 * hit kills the runner. Counters, sounds and HUD live on the EgyxosGame passed to Initialize,
 * which must run before Reset or UpdateLeo because both use it and the follower.
 */
using UnityEngine;

public class Leo : CachedBehaviour
{
	public enum LeoStatus
	{
		IDLE,
		RUNNING,
		JUMPING,
		SLIDING,
		FALLING,
		DEAD
	}

	public float runSpeed = 7f;
	public float fastRunSpeed = 12f;
	public float jumpImpulse;
	public float slidingDuration;
	public float slidingUnderPassageDuration;
	public float fallingStartSpeed = -1f;

	private float positionSpeed = 8f;
	private float forwardSpeed = 5f;

	/// <summary>
	/// These hold seconds since the last scorpion or bat kill. Starting above comboTime means the
	/// first kill of a run never counts as a combo.
	/// </summary>
	private float scorpionComboTimer = 5f;
	private float batComboTimer = 5f;
	private float comboTime = 3f;

	/// <summary>
	/// Base super-run length in seconds, extended by the super-run power-up percentage.
	/// </summary>
	private float fastRunTime = 10f;

	/// <summary>
	/// The ground probe starts half this length above the feet and points down, so it finds floor
	/// up to 0.125 below them.
	/// </summary>
	const float rayLength = 0.25f;
	protected const float maxBeamLength = 50f;
	protected const float beamLapse = 0.4f;

	public LeoAnimation leoAnimation;

	private bool wasShooting;

	private TrackPathFollower pathFollower;

	/// <summary>
	/// Height added to the follower's position each frame, integrated from speed.y.
	/// </summary>
	private float altitude;
	protected float slidingTimer;
	private bool initialized;

	private int floorLayer, wallLayer, enemyLayer;
	private int floorLayerMask, wallLayerMask, enemyLayerMask;

	public LeoStatus status;

	protected float inAirTimer;

	public static Leo instance;
	public CapsuleCollider collider;
	public Transform beamStart;
	protected int beamLayerMask;
	protected float lastBeamTime;
	protected Vector2 speed;
	/// <summary>
	/// These are set and cleared by trigger enter and exit. Secret passage and bat keep a slide
	/// going, ravine switches ground detection to a raycast, and abyss removes ground entirely.
	/// </summary>
	protected bool inSecretPassage, underBat, ravine, abyss;
	protected EgyxosGame game;

	protected Vector3 oldPosition;
	protected int footstep;

	private bool shieldOn;
	private int shieldDuration;

	private bool superRunOn;
	private float superRunTimer;

	private SuperRunManager superRunManager;

	/// <summary>
	/// The locks block player input for jump, slide or lane changes. The force counters queue moves
	/// that UpdateLeo performs regardless of the locks or input.
	/// </summary>
	private bool slideLocked;
	private bool jumpLocked;
	private bool lineRotationLocked;
	private int forceGoLeft;
	private int forceGoRight;
	private int forceJump;
	private int forceSlide;

	public bool forceMovementEnabled;

	public override void Awake()
	{
		base.Awake();

		// Published statically so each Scorpion can find the runner in its Start.
		instance = this;
	}

	public void Initialize(EgyxosGame game)
	{
		this.game = game;

		floorLayer = LayerMask.NameToLayer("Floor");
		wallLayer = LayerMask.NameToLayer("Wall");
		enemyLayer = LayerMask.NameToLayer("Enemy");

		floorLayerMask = 1 << floorLayer;
		wallLayerMask = 1 << wallLayer;
		enemyLayerMask = 1 << enemyLayer;

		// The beam mask lets a shot stop on walls and floor as well as on enemies.
		beamLayerMask = enemyLayerMask | wallLayerMask | floorLayerMask;

		initialized = true;

		pathFollower = new TrackPathFollower();

		// Each time the follower moves onto a new piece, the piece just left is scored by
		// CheckLastPiece.
		pathFollower.changeCurrentPieceEvent += CheckLastPiece;

		leoAnimation.Initialize();
		leoAnimation.footstepListener += OnFootstep;

		superRunManager = new SuperRunManager(this);

		Reset();
	}

	public void Reset()
	{
		// only when the gameobject is active on enable it will reset automatically (this avoid atomatic true when we change scenes)
		if (gameObject.activeInHierarchy)
		{
			leoAnimation.Reset();
			leoAnimation.HelmetIdle();
		}

		pathFollower.SetSpeed(0f);
		transform.position = pathFollower.GetPosition();
		transform.forward = pathFollower.GetFollowerForward();

		if (gameObject.activeInHierarchy)
			status = LeoStatus.IDLE;

		speed = Vector2.zero;
		altitude = 0f;
		inSecretPassage = false;
		underBat = false;
		ravine = false;
		abyss = false;
		inAirTimer = 0f;

		scorpionComboTimer = 5f;
		batComboTimer = 5f;

		lastBeamTime = 0f;

		leoAnimation.ShadowShow();

		ShieldReset();

		superRunOn = false;
		game.SetGlowOff();

		slideLocked = false;
		jumpLocked = false;
		lineRotationLocked = false;
		forceGoLeft = 0;
		forceGoRight = 0;
		forceJump = 0;
		forceSlide = 0;

		forceMovementEnabled = false;

		wasShooting = false;
	}

	public TrackPathFollower GetPathFollower()
	{
		return pathFollower;
	}

	public float UpdateLeo(PlayerInput input, float delta)
	{
		Ray ray = new Ray(transform.position + ((rayLength / 2) * Vector3.up), Vector3.down);
		Debug.DrawLine(ray.origin, ray.origin + rayLength * ray.direction);

		// On ordinary ground, altitude alone decides contact. Over an abyss there is never ground,
		// and in a ravine contact needs an actual floor collider under the probe.
		bool onPlatform = (altitude <= 0);

		if (abyss)
		{
			onPlatform = false;
		}
		else if (ravine)
		{
			onPlatform = Physics.Raycast(ray, rayLength, floorLayerMask);
		}

		if (status == LeoStatus.IDLE || status == LeoStatus.RUNNING || status == LeoStatus.SLIDING)
		{
			if (!onPlatform)
			{
				// A 0.1 second grace period keeps a brief loss of contact from starting a fall.
				inAirTimer += delta;
				if (inAirTimer > 0.1f)
					Fall();
			}
			else
			{
				inAirTimer = 0f;
			}
		}

		if (status == LeoStatus.IDLE || status == LeoStatus.RUNNING)
		{
			// Idle and running are derived from follower speed every frame, using 0.1 as the
			// threshold.
			status = (pathFollower.GetSpeed() > 0.1f) ? LeoStatus.RUNNING : LeoStatus.IDLE;

			// Only one action happens per frame, in the order jump, slide, shoot. A queued forced
			// jump or slide runs even when input or locks would not allow it, and each use spends
			// one count.
			if ((input.up && !jumpLocked) || forceJump > 0)
			{
				Jump();
				if (forceJump > 0)
				{
					forceJump--;
				}
			}
			else if ((input.down && !slideLocked) || forceSlide > 0)
			{
				Slide();
				if (forceSlide > 0)
				{
					forceSlide--;
				}
			}
			else if (input.fire && ((Time.realtimeSinceStartup - lastBeamTime) > beamLapse))
			{
				Shoot();
			}
		}

		// Lane changes are ignored over an abyss. Left has priority over right, and forced counts
		// drain one step per frame.
		if (!abyss)
		{
			if ((input.left && !lineRotationLocked) || forceGoLeft > 0)
			{
				GoLeft();
				if (forceGoLeft > 0)
				{
					forceGoLeft--;
				}
			}
			else if((input.right && !lineRotationLocked) || forceGoRight > 0)
			{
				GoRight();
				if (forceGoRight > 0)
				{
					forceGoRight--;
				}
			}
		}

		pathFollower.UpdateMove(delta);

		if (status == LeoStatus.SLIDING)
		{
			slidingTimer -= delta;
			// A slide outlasts its timer while inside a secret passage or under a bat, and ends on
			// the first frame after both have been left.
			if (slidingTimer <= 0 && !inSecretPassage && !underBat)
				StopSliding();
		}

		// In the air, speed.y accumulates gravity. Landing happens only when not rising, so a jump
		// starting from the ground is not cancelled on its first frame.
		if (!onPlatform)
		{
			speed.y += Time.deltaTime * Physics.gravity.y;
		}
		else if (speed.y <= 0)
		{
			// In a ravine, altitude keeps the real height above the path instead of snapping back
			// to it.
			if (!ravine)
				altitude = 0;
			else
				altitude = transform.position.y - pathFollower.GetPosition().y;

			speed.y = 0;
			StopFalling();

			// Only a landing from a jump or fall switches back to running and plays the landing
			// sound.
			if (status == LeoStatus.JUMPING || status == LeoStatus.FALLING)
			{
				status = LeoStatus.RUNNING;
				game.landingSound.Play();
			}
		}

		altitude += speed.y * delta;

		Vector3 position = pathFollower.GetPosition();
		position.y += altitude;
		oldPosition = transform.position;

		// Lerping with delta times 8 for position and delta times 5 for facing spreads lane
		// changes and turns over several frames.
		transform.position = Vector3.Lerp(transform.position, position, delta * positionSpeed);
		transform.forward = Vector3.Lerp(transform.forward, pathFollower.GetFollowerForward(), delta * forwardSpeed);

		scorpionComboTimer += delta;
		batComboTimer += delta;

		// Only horizontal displacement is returned, so jumps and falls add nothing to the reported
		// distance.
		Vector3 movement = transform.position - oldPosition;
		movement.y = 0;

		if (superRunOn)
		{
			float oldTimer = superRunTimer;
			superRunTimer += delta;

			// Example: at power-up value 40 the run lasts 10 + 10 × 40 / 100 = 14 seconds.
			float superRunTime = fastRunTime + fastRunTime * GameplayData.PowerUpSuperRunValue() / 100; 

			if (superRunTimer >= superRunTime)
			{
				SuperRunOff();
			}
			else if (superRunTimer >= superRunTime - 2f && oldTimer < (superRunTime - 2f))
			{
				game.GlowOut();
			}
		}

		return movement.magnitude;
	}

	void OnFootstep()
	{
		int newfootstep = Random.Range(0, game.stepSounds.Length);
		// A repeat of the last step sound is swapped for its mirror index. With four sounds, a
		// second 1 in a row becomes 2.
		if (newfootstep == footstep) newfootstep = game.stepSounds.Length - newfootstep - 1;
		footstep = newfootstep;
		game.stepSounds[footstep].Play();
	}

	public void Update()
	{
		if (!initialized)
			return;

		// Animation speed is the follower speed as a fraction of fastRunSpeed, so normal running
		// at 7 plays at 7/12.
		leoAnimation.SetSpeed(pathFollower.GetSpeed() / fastRunSpeed);

		// The flash fires only on the frame shooting starts, not on every frame it lasts.
		if (leoAnimation.isShooting && !wasShooting)
			game.Flash();

		wasShooting = leoAnimation.isShooting;
	}

	public void StartRunning()
	{
		// Restarting after a stop keeps an active super run at fast speed.
		if (superRunOn)
		{
			StartSuperRunning();
		}
		else
		{
			StartStandartRunning();
		}
	}

	public void StartStandartRunning()
	{
		speed.x = runSpeed;
		pathFollower.SetSpeed(speed.x);
		leoAnimation.StartRunning();
	}

	public void StartSuperRunning()
	{
		speed.x = fastRunSpeed;
		pathFollower.SetSpeed(speed.x);
		leoAnimation.StartRunningFast();
	}

	public void StopRunning()
	{
		speed.x = 0f;
		pathFollower.SetSpeed(speed.x);
	}

	public void GoLeft()
	{
		pathFollower.GoLeft();
	}

	public void GoRight()
	{
		pathFollower.GoRight();
	}

	public void Jump()
	{
		leoAnimation.StartJumping();
		status = LeoStatus.JUMPING;
		// Jump only sets upward speed; UpdateLeo integrates it into altitude and later lands the
		// runner.
		speed.y = jumpImpulse;

		game.jumpSound.Play();
	}

	protected void StopFalling()
	{
		leoAnimation.StopFalling();
	}

	public void Slide()
	{
		leoAnimation.StartSliding();
		status = LeoStatus.SLIDING;
		slidingTimer = slidingDuration;
		
		game.slidingStartSound.Play();
	}

	protected void StopSliding()
	{
		leoAnimation.StopSliding();
		status = LeoStatus.RUNNING;
		
		game.slidingEndSound.Play();
	}

	protected void Fall()
	{
		leoAnimation.StartFalling();
		status = LeoStatus.FALLING;
		speed.y = fallingStartSpeed;
	}

	public void Shoot()
	{
		Vector3 point;
		RaycastHit hit;
		// The beam stops at the first enemy, wall or floor within 50 units. Only an enemy hit
		// kills and scores.
		if (Physics.Raycast(beamStart.position, beamStart.forward, out hit, maxBeamLength, beamLayerMask))
		{
			point = hit.point;
			if (hit.collider.gameObject.layer == enemyLayer)
			{
				Enemy enemy = hit.collider.GetComponent<Enemy>();
				// The hit collider may sit on a child of the enemy, so the parent chain is
				// searched as well.
				if (enemy == null)
					enemy = hit.collider.GetComponentInParent<Enemy>();

				if (enemy is Scorpion)
				{
					game.scorpionKilledCount++;
					// A kill within comboTime, 3 seconds, of the previous kill of the same kind
					// adds to that kind's combo count. Every kill restarts that kind's timer.
					if (scorpionComboTimer <= comboTime)
					{
						game.scorpionKilledComboCount++;
					}
					scorpionComboTimer = 0;
				}
				else if (enemy is Bat)
				{
					game.batKilledCount++;
					if (batComboTimer <= comboTime)
					{
						game.batKilledComboCount++;
					}
					batComboTimer = 0;
				}

				game.enemyKilledCount++;

				enemy.Die();
				// The drawn beam ends at the enemy's beam target rather than at the raw hit point.
				point = enemy.beamTarget.position;
			}
		}
		else
			point = beamStart.TransformPoint(0, 0, maxBeamLength);

		leoAnimation.Shoot(point);

		game.laserSound.Play();

		lastBeamTime = Time.realtimeSinceStartup;
	}

	private void Impact(bool metalObstacle, bool spikes)
	{
		// The DEAD check makes each hit count once, since OnTriggerStay reaches this every physics
		// frame while overlapping.
		if (status != LeoStatus.DEAD)
		{
			// Returning to last frame's position backs the runner out of the collider it entered.
			transform.position = oldPosition;

			status = LeoStatus.DEAD;
			if (spikes)
				leoAnimation.Thorns();
			else
				leoAnimation.Impact();
			leoAnimation.StopFalling();
			leoAnimation.StopSliding();
			pathFollower.SetSpeed(0);
			// The follower is moved to the same horizontal spot and keeps its own height, so
			// runner and follower stop together.
			Vector3 position = pathFollower.GetPosition();
			position.x = transform.position.x;
			position.z = transform.position.z;
			pathFollower.SetPosition(position);
			speed = Vector2.zero;

			if (metalObstacle)
				game.metalHitSound.Play();
			else
				game.hitSound.Play();

			superRunOn = false;
			game.SetGlowOff();
		}
	}

	public void Pause()
	{
		leoAnimation.Pause();
	}

	public void Resume()
	{
		leoAnimation.Resume();
	}

	private void OnTriggerEnter(Collider other)
	{
		// Entering is handled exactly like staying, so a contact is processed on its first frame
		// too.
		OnTriggerStay(other);
	}
	
	private void OnTriggerStay(Collider other)
	{
		switch (other.tag)
		{
			case "MetalImpact":
				// For each hazard, sliding under a slide-able one passes it. Otherwise super run
				// removes it, an active shield spends one charge and glows, and anything else is a
				// fatal hit.
				ObstacleCollider obstacleCollider = other.GetComponent<ObstacleCollider>();
				if (obstacleCollider)
				{
					if (status == LeoStatus.SLIDING && obstacleCollider.obstacle.sliding)
						break;

					if (superRunOn)
					{
						obstacleCollider.obstacle.DisappearObstacle();
					}
					else if (shieldOn)
					{
						shieldDuration--;
						if (shieldDuration <= 0)
						{
							ShieldOff();
						}
						game.Glow();
						obstacleCollider.obstacle.DisappearObstacle();
					}
					else
					{
						Impact(true, false);
					}
				}
				else
				{
					Impact(true, false);
				}

				break;
			case "Impact":
                if (other.gameObject.layer == enemyLayer)
				{
					Enemy enemy = other.GetComponent<Enemy>();
					// Unlike Shoot, only the collider's own object is searched for the Enemy here.
					if (status == LeoStatus.SLIDING && enemy.sliding)
						break;
					
					if (superRunOn)
					{
						enemy.Die();
					}
					else if (shieldOn)
					{
						enemy.Die();
						shieldDuration--;
						if (shieldDuration <= 0)
						{
							ShieldOff();
						}
						game.Glow();
					}
					else
					{
						enemy.StopAttack();
						Impact(false, false);
					}
				}
				else
				{
					Obstacle obstacle = other.GetComponent<Obstacle>();
					if (obstacle)
					{
						if (status == LeoStatus.SLIDING && obstacle.sliding)
							break;

						if (superRunOn)
						{
							obstacle.DisappearObstacle();
						}
						else if (shieldOn)
						{
							shieldDuration--;
							if (shieldDuration <= 0)
							{
								ShieldOff();	
							}
							game.Glow();
							obstacle.DisappearObstacle();
						}
						else
						{
							Impact(false, false);
						}
					}
					else
					{
						Impact(false, false);
					}
				}

				break;
			case "SecretPassage":
				if (status == LeoStatus.SLIDING)
				{
					// While sliding inside the passage, the slide timer is refilled every physics
					// frame, so the slide ends only after the runner leaves.
					inSecretPassage = true;
					slidingTimer = slidingUnderPassageDuration;
					pathFollower.ResetTurn();
				}
				else
				{
					Impact(false, false);
				}
				break;

			case "Spikes":
				Spikes spike = other.GetComponent<Spikes>();
				// Spikes cannot hurt while jumping; any other status, including falling, goes
				// through the usual checks.
				if (spike && status != LeoStatus.JUMPING)
				{
					if (superRunOn)
					{
						spike.DisappearObstacle();
					}
					else if (shieldOn)
					{
						shieldDuration--;
						if (shieldDuration <= 0)
						{
							ShieldOff();
						}
						game.Glow();
						spike.DisappearObstacle();
					}
					else
					{
						Impact(false, true);
					}
				}
				break;

			case "Bat":
				underBat = true;
				break;

			case "Ravine":
				ravine = true;
				break;

			// Entering an abyss marks the fall and hides the shadow; leaving its trigger is what
			// sets DEAD.
			case "Abyss":
				abyss = true;
				game.hasFallen = true;
				leoAnimation.ShadowHide();
				break;

			case "Collectible":
				Collectible collectible = other.GetComponent<Collectible>();
				Collect (collectible);
				break;

			case "TriggerSuperRun":
				// forceMovementEnabled makes each super-run trigger act once per stay, and leaving
				// the trigger clears it along with every lock.
				if (superRunOn && !forceMovementEnabled)
				{
					TriggerSpeedRun triggerSuperRun = other.GetComponent<TriggerSpeedRun>();
					if (triggerSuperRun != null)
					{
						forceMovementEnabled = true;
						superRunManager.ManageTrigger(triggerSuperRun);
					}
				}
				break;

			case "TriggerDisableJumpSlide":
				// Jump and slide are locked only during super run, but leaving the trigger
				// releases them in either case.
				if (superRunOn)
				{
					jumpLocked = true;
					slideLocked = true;
				}
				break;
		}
	}

	private void OnTriggerExit(Collider other)
	{
		switch (other.tag)
		{
			case "SecretPassage":
				inSecretPassage = false;
				break;

			case "Bat":
				underBat = false;
				break;

			case "Ravine":
				ravine = false;
				break;

			case "Abyss":
				status = LeoStatus.DEAD;
				break;
			
			case "Impact":
				if (other.gameObject.layer == enemyLayer)
				{
					Enemy enemy = other.GetComponent<Enemy>();
					// Leaving an enemy's trigger while sliding under it counts as an evade.
					if (status == LeoStatus.SLIDING && enemy.sliding)
					{
						game.evadedEnemyCount++;
					}
				}
				break;

			case "TriggerSuperRun":
				jumpLocked = false;
				slideLocked = false;
				lineRotationLocked = false;
				forceMovementEnabled = false;
				break;

			case "TriggerDisableJumpSlide":
				jumpLocked = false;
				slideLocked = false;
				break;
		}
	}

	private void Collect(Collectible collectible)
	{
		bool showGlow = false;

		switch (collectible.type)
		{
			case Collectible.Type.COIN:
				game.AddCoin();
				game.coinBlingSound.Play();
				break;

			case Collectible.Type.SHIELD:
				ShieldOn();
				showGlow = true;
				game.shieldBlingSound.Play();
				break;

			case Collectible.Type.AIR_GEM:
				game.menuController.hud.GemHolderSetAirGem();
				game.airGemCount++;
				showGlow = true;
				game.gemBlingSound.Play();
				break;

			case Collectible.Type.FIRE_GEM:
				game.menuController.hud.GemHolderSetFireGem();
				game.fireGemCount++;
				showGlow = true;
				game.gemBlingSound.Play();
				break;

			case Collectible.Type.WATER_GEM:
				game.menuController.hud.GemHolderSetWaterGem();
				game.waterGemCount++;
				showGlow = true;
				game.gemBlingSound.Play();
				break;
		}

		collectible.Collect();

		// Shields and gems glow but coins do not, and the glow is skipped in super run, where it
		// is already on.
		if (showGlow && ! superRunOn)
		{
			game.Glow();
		}
	}

	public int Lane
	{
		get { return pathFollower.GetCurrentLane(); }
	}

	private void CheckLastPiece(TrackPiece lastPiece)
	{
		// This runs for the piece just left, so passing a piece with an obstacle, an abyss or an
		// iron ball counts toward its statistic.
		if (lastPiece.ObstacleOnPiece())
		{
			game.obstaclesAvoidedCount++;
		}

		if (lastPiece.abyssPiece)
		{
			game.jumpAbyssCount++;
		}

		if (lastPiece.ObstacleIronBallOnPiece())
		{
			game.ironBallCount++;
		}
	}

	public void GoToCenterLane()
	{
		pathFollower.GoToCenterLane();
	}

	private void ShieldOn()
	{
		shieldOn = true;
		game.shieldCount++;
		game.shieldTimer = 0;

		// Each shield absorbs this many hits. Trigger handling decrements the count and turns the
		// shield off at zero.
		shieldDuration = GameplayData.PowerUpShieldDurationValue();

		leoAnimation.ShieldOn (true);
		game.menuController.hud.ShieldShow();
	}

	private void ShieldOff()
	{
		shieldOn = false;

		leoAnimation.ShieldOn (false);
		game.menuController.hud.ShieldHide();
	}

	private void ShieldReset()
	{
		// Unlike ShieldOff, this leaves the HUD untouched and is the variant Reset uses.
		shieldOn = false;

		leoAnimation.ShieldReset (false);
	}

	public bool IsShieldActive()
	{
		return shieldOn;
	}

	public void SuperRunOn()
	{
		game.startSound.Play();
		game.swordTheme.Stop();
		// Stopping first makes the theme restart from the beginning even if it is already playing.
		game.swordTheme.Play();

		superRunOn = true;
		superRunTimer = 0;
		StartSuperRunning();

		float superRunTime = fastRunTime + fastRunTime * GameplayData.PowerUpSuperRunValue() / 100; 

		game.menuController.hud.FeedbackShow(HUD.FeedbackType.FAST_RUN, superRunTime);
		game.SetGlowOn();
	}

	public void SuperRunOff()
	{
		superRunOn = false;
		// Ending a super run drops straight to normal speed and clears the HUD gem holder.
		StartStandartRunning();
		
		game.menuController.hud.GemHolderReset();
	}

	public bool IsSuperRunActive()
	{
		return superRunOn;
	}

	public void ForceGoToLane(int lane)
	{
		// Lane input stays locked until the runner leaves a super-run trigger or Reset runs.
		lineRotationLocked = true;

		// Rotando hacia la izquierda
		if (lane == -1)
		{
			// Steps left equal the current lane minus the target, so lane 1 needs two moves and
			// lane -1 needs none.
			forceGoLeft = Lane - lane;
		}
		// Rotando hacia el centro desde la derecha o desde la izquierda
		else if (lane == 0)
		{
			// Rotando al centro
			if (Lane == -1)
			{
				// Moving to the centre takes one step from either side; if already there, nothing
				// is queued.
				forceGoRight = 1;
			}
			else if (Lane == 1)
			{
				forceGoLeft = 1;
			}
		}
		// Rotando a la derecha
		else if (lane == 1)
		{
			// Mirror of the left case, so lane -1 needs two moves right.
			forceGoRight = lane - Lane;
		}
	}

	public void ForceRotateLeft()
	{
		// A forced turn is queued only when the follower reports it has not already turned.
		if (!pathFollower.AlreadyTurned())
		{
			forceGoLeft = 1;
		}
	}

	public void ForceRotateRight()
	{
		if (!pathFollower.AlreadyTurned())
		{
			forceGoRight = 1;
		}
	}

	public void ForceJump()
	{
		// Locking both actions keeps player input from replacing the queued move. The locks clear
		// on leaving a super-run or disable trigger.
		slideLocked = true;
		jumpLocked = true;
		forceJump = 1;
	}

	public void ForceSlide()
	{
		slideLocked = true;
		jumpLocked = true;
		forceSlide = 1;
	}
}
