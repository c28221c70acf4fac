/*
 * An enemy that waits until the runner enters a box in its local space, then walks toward it on
 * the ground plane. It stops when the runner dies, when StopAttack is called, or when it dies. The
 * walking sound fades toward full volume while approaching and toward silence otherwise.
 */
using UnityEngine;
using DG.Tweening;

public class Scorpion : Enemy
{
	private enum Status
	{
		IDLE,
		APPROACHING,
		STOPPED
	}

	public ScorpionAnimation scorpionAnimation;
	public GameObject shadow;
	public AudioSource walkSound;
	public AudioSource attackSound;

	const float scorpionSpeed = 4f;
	const float forwardSpeed = 8f;

	/// <summary>
	/// These are the detection box bounds in the scorpion's local axes; the z range spans from 30
	/// units back to 3 forward.
	/// </summary>
	Vector3 approachDistanceMax = new Vector3(3f, 4f, 0f);
	Vector3 approachDistanceMin = new Vector3(-3f, -1f, -30f);

    float walkSoundVolume;

	Collider[] triggers;

	Status status;

	Leo leo;
	Transform leoTransform;

	public override void Awake ()
	{
		base.Awake ();

		// Inactive children are included, so every trigger is switched together on death and
		// reset.
		triggers = GetComponentsInChildren<Collider> (true);
        walkSoundVolume = walkSound.volume;
	}

	public void OnEnable ()
	{
		Reset ();
	}

	public void Start ()
	{
		leo =  Leo.instance;
		leoTransform = leo.transform;
	}

	public void Update ()
	{
        float walkVolume = (status == Status.APPROACHING) ? walkSoundVolume : 0f;
        // Lerping at rate 10 fades the sound quickly, and the fade keeps running even while
        // stopped.
        walkSound.volume = Mathf.Lerp(walkSound.volume, walkVolume, 10f * Time.deltaTime);

        if (status == Status.STOPPED)
			return;

		Vector3 relativePosition = leoTransform.position - transform.position;
		Vector3 localRelativePosition = transform.InverseTransformVector (relativePosition);

		switch (status)
		{
			case Status.IDLE:
				scorpionAnimation.StopWalking();
				if (leo.status != Leo.LeoStatus.DEAD && 
				    localRelativePosition.x > approachDistanceMin.x && localRelativePosition.x < approachDistanceMax.x &&
				    localRelativePosition.y > approachDistanceMin.y && localRelativePosition.y < approachDistanceMax.y &&
				    localRelativePosition.z > approachDistanceMin.z && localRelativePosition.z < approachDistanceMax.z)
				{
					status = Status.APPROACHING;
				}
				break;
			case Status.APPROACHING:
				scorpionAnimation.StartWalking();
				if (leo.status == Leo.LeoStatus.DEAD)
				{
					status = Status.IDLE;
				}
				else
				{
					relativePosition.y = 0;
					Vector3 direction = relativePosition.normalized;

					// The forward axis is turned toward the opposite of the movement direction.
					transform.forward = Vector3.Lerp (transform.forward, -direction, Time.deltaTime * forwardSpeed);

					transform.position += direction * Time.deltaTime * scorpionSpeed;

					// A squared distance under 5 means within about 2.24 units. The attack sound
					// is not restarted while it is still playing.
					if (relativePosition.sqrMagnitude < 5 && !attackSound.isPlaying)
						attackSound.Play();
				}
				break;
		}
	}

	public void Reset ()
	{
		// OnEnable runs this, so a reused scorpion returns to idle with its triggers and shadow
		// restored.
		status = Status.IDLE;
		scorpionAnimation.Reset ();
		for (int i = 0; i < triggers.Length; i++)
		{
			triggers[i].enabled = true;	
		}
        walkSound.volume = 0f;
		shadow.SetActive (true);
    }

	public override void StopAttack ()
	{
		status = Status.STOPPED;
		scorpionAnimation.StopWalking ();
	}

	public override void Die ()
	{
		DisappearObstacle();
	}

	public override void DisappearObstacle ()
	{
		status = Status.STOPPED;
		scorpionAnimation.StartFlashing ();
		// Disabling the triggers ends all contact with the runner after death.
		for (int i = 0; i < triggers.Length; i++)
		{
			triggers[i].enabled = false;	
		}
		shadow.SetActive (false);
	}

	public override void Pause ()
	{
		status = Status.STOPPED;
		scorpionAnimation.Pause();
	}

	public override void Resume ()
	{
		// Resume returns to idle, so the detection check runs again.
		status = Status.IDLE;
		scorpionAnimation.Resume ();
	}
}
