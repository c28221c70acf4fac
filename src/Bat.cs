/*
 * Runs a bat enemy as a small state machine in Update. The bat waits idle until Leo enters a box
 * in the bat's local space. It then flies horizontally toward him and attacks once he is within
 * two units, going back to idle if he gets behind it. StopAttack, Die, DisappearObstacle and Pause
 * all set the stopped state, which halts movement and fades the flying sound out, while Reset and
 * Resume return the bat to idle.
 */
using UnityEngine;

public class Bat : Enemy
{
	public BatAnimation batAnimation;
	public GameObject shadow;

	public AudioSource flySound;
	public AudioSource attackSound;
	/// <summary>
	/// Inspector volume of the flying sound, read in Awake before Reset (run from OnEnable) zeroes
	/// it, so Update can fade back up to it.
	/// </summary>
	private float flySoundVolume;

	/// <summary>
	/// Includes colliders on inactive children, so Reset and DisappearObstacle toggle every trigger
	/// under the bat.
	/// </summary>
	private Collider[] triggers;
	private Status status;
	private Leo leo;
	private Transform leoTransform;

	private float batSpeed = 4;
	private float forwardSpeed = 8;

	private Vector3 approachDistanceMax = new Vector3(1.5f, 4, 0.0f);
	private Vector3 approachDistanceMin = new Vector3(-1.5f, -1, -20.0f);
	private float attackSqrDistance = 4;

	private enum Status
	{
		IDLE,
		APPROACHING,
		ATTACKING,
		STOPPED
	}

	public override void Awake()
	{
		base.Awake();
		triggers = GetComponentsInChildren<Collider>(true);
		flySoundVolume = flySound.volume;
	}

	public void OnEnable()
	{
		Reset();
	}

	public void Start()
	{
		leo = Leo.instance;
		leoTransform = leo.transform;
	}
	
	public void Update()
	{		
		// The flying sound eases toward its stored volume, or toward silence when stopped, closing
		// a fraction of 10 × deltaTime of the gap each frame.
		float flySoundVolumeTarget = (status != Status.STOPPED) ? flySoundVolume : 0;
		flySound.volume = Mathf.Lerp(flySound.volume, flySoundVolumeTarget, 10 * Time.deltaTime);

		if (status == Status.STOPPED || leo.status == Leo.LeoStatus.DEAD) return;

		Vector3 diff = leoTransform.position - transform.position;
		Vector3 localDiff = transform.InverseTransformVector(diff);

		// Leo counts as in range only inside the open box x in (-1.5, 1.5), y in (-1, 4), z in
		// (-20, 0), measured in the bat's own axes.
		if (status == Status.IDLE) {
			if (localDiff.x > approachDistanceMin.x && localDiff.x < approachDistanceMax.x &&
			    localDiff.y > approachDistanceMin.y && localDiff.y < approachDistanceMax.y &&
			    localDiff.z > approachDistanceMin.z && localDiff.z < approachDistanceMax.z) {
				status = Status.APPROACHING;
				attackSound.Play();
			}
		} else {
			if (status == Status.ATTACKING) {
				batAnimation.Attack();
				if (!attackSound.isPlaying)
					attackSound.Play();
			} else {
				// Zeroing y keeps the bat at its height and makes the turn and move purely
				// horizontal; the attack distance below then also ignores height in this branch.
				diff.y = 0;
				Vector3 forward = diff.normalized;
				// The bat faces away from Leo, so while chasing him Leo lies on its local negative
				// z side.
				transform.forward = Vector3.Lerp(transform.forward, -forward, Time.deltaTime * forwardSpeed);
				transform.position += forward * Time.deltaTime * batSpeed;
			}
			
			// Positive local z means Leo has passed behind the bat; otherwise a squared distance
			// above 4 (beyond 2 units) keeps it approaching.
			if (localDiff.z > 0) {
				status = Status.IDLE;
			} else if (diff.sqrMagnitude > attackSqrDistance) {
				status = Status.APPROACHING;
			} else {
				status = Status.ATTACKING;
			}
		}
	}

	public void Reset()
	{
		status = Status.IDLE;
		batAnimation.Reset();
		for (int i = 0; i < triggers.Length; ++i)
			triggers[i].enabled = true;
		flySound.volume = 0;
		shadow.SetActive(true);
	}

	public override void StopAttack()
	{
		status = Status.STOPPED;
	}

	public override void Die()
	{
		DisappearObstacle();
	}

	public override void DisappearObstacle()
	{
		status = Status.STOPPED;
		batAnimation.StartFlashing();
		for (int i = 0; i < triggers.Length; ++i)
			triggers[i].enabled = false;
		shadow.SetActive(false);
	}

	public override void Pause()
	{
		status = Status.STOPPED;
		batAnimation.Pause();
	}

	public override void Resume()
	{
		status = Status.IDLE;
		batAnimation.Resume();
	}
}
