/*
 * Rolling boulder obstacle. In IDLE it waits until Leo enters a box in the boulder's local space;
 * APPROACHING then rolls it along -forward at ballSpeed, spinning the pivot with the roll sound
 * on, until Leo is DEAD. STOPPED, set by Pause and DisappearObstacle, freezes it, and Resume and
 * Reset return it to IDLE.
 */
using UnityEngine;

public class ObstacleRockBall : Obstacle
{
	public ObstacleAnimation obstacleAnimation;
	public GameObject shadow;
	public Transform ballPivot;
	public AudioSource rollSound;

	private float ballSpeed = 4.5f;
	private Vector3 rotationSpeed = new Vector3(-90, 0, 0);

	private Vector3 approachDistanceMax = new Vector3(3, 4,0);
	private Vector3 approachDistanceMin = new Vector3(-3,-1,-30);

	private ObstacleRockBall.Status status;

	private Leo leo;
	private Transform leoTransform;

	private Collider[] triggers;

	public override void Awake ()
	{ 
		base.Awake();
		triggers = GetComponentsInChildren<Collider>(true);
	}
	
	public void Start()
	{
		// Leo.instance must exist by Start; Update reads leoTransform every frame unless STOPPED.
		leo = Leo.instance;
		leoTransform = leo.transform;
	}
	
	public void OnEnable()
	{
		Reset();
	}
	
	public void Update ()
	{
		if( status == Status.STOPPED )
		{
			return;
		}

		Vector3 difference = leoTransform.position - transform.position;
		// Expresses Leo's offset in the boulder's own axes, so the box test below follows the
		// boulder's facing.
		Vector3 relativePos = transform.InverseTransformVector(difference);

		switch(status)
		{

			case Status.IDLE:

				// The box is x in (-3,3), y in (-1,4), z in (-30,0). For example, Leo 20 units
				// behind on local z and 1 unit aside starts the roll.
				if( relativePos.x > approachDistanceMin.x && relativePos.x < approachDistanceMax.x 
					&& relativePos.y > approachDistanceMin.y && relativePos.y < approachDistanceMax.y 
					&& relativePos.z > approachDistanceMin.z && relativePos.z < approachDistanceMax.z )
				{
					rollSound.Play();
					status = Status.APPROACHING;
				}

				break;

			case Status.APPROACHING:

				if( leo.status == Leo.LeoStatus.DEAD )
				{
					rollSound.Stop();
					status = Status.IDLE;
					return;
				}

				ballPivot.Rotate(rotationSpeed*Time.deltaTime);
				// Moves 4.5 units per second toward -forward, the side the trigger box lies on.
				transform.position += -transform.forward*Time.deltaTime*ballSpeed;

				break;
		}
	}

	public void Reset()
	{
		status = Status.IDLE;
		rollSound.Stop();

		obstacleAnimation.Reset();
		for( int i = 0; i < triggers.Length; i++ )
		{
			triggers[i].enabled = true;
		}
		shadow.SetActive(true);
	}

	public override void DisappearObstacle ()
	{
		status = Status.STOPPED;
		rollSound.Stop();

		obstacleAnimation.StartFlashing();
		for( int i = 0; i < triggers.Length; i++ )
		{
			triggers[i].enabled = false;
		}
		shadow.SetActive(false);
	}

	public override void Pause ()
	{
		status = Status.STOPPED;
		rollSound.Stop();
	}

	public override void Resume ()
	{
		// Returns to IDLE rather than APPROACHING, so a paused boulder waits for Leo to re-enter
		// the box.
		status = Status.IDLE;
	}

	private enum Status
	{
		IDLE,
		APPROACHING,
		STOPPED
	}
}
