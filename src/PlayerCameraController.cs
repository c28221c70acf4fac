/*
 * Places the camera each LateUpdate from an offset and rotation in Leo's local space, plus a
 * sideways lane shift. ToHomePosition snaps to a fixed title view without following.
 * ToGamePosition turns following on and starts DOTween tweens that carry offset and rotation
 * through two stairs views to the standard view. After that, LateUpdate blends toward the sliding
 * or standard view based on Leo's status. Start must run first, since it caches Leo.
 */
using UnityEngine;
using DG.Tweening;

public class PlayerCameraController : CachedBehaviour 
{
	public Transform coinTarget;
	public Camera gameCamera;
	
	public float maxLaneDisplacement = 1;
	
	private Leo player;
	private Transform playerTransform;
	
	private Vector3 offset;
	private Quaternion rotation;
	private float laneDisplacement;
	private bool followPlayer;
	private bool readLeoStatus;
	
	private Vector3 titleOffset = new Vector3(0, 1.5f, -1.8f);
	private Quaternion titleRotation = Quaternion.Euler(15, 0, 0);
	
	private Vector3 standardOffset = new Vector3(0, 2.4f, -2.2f);
	private Quaternion standardRotation = Quaternion.Euler(20, 0, 0);
	
	private Vector3 slidingOffset = new Vector3(0, 0.1f, -3.5f);
	private Quaternion slidingRotation = Quaternion.Euler(5, 0, 0);

	private Vector3 initialStairsOffset = new Vector3(0, 1.5f, 2.2f);
	private Quaternion initialStairsRotation = Quaternion.Euler(15, 180, 0);
	
	private Vector3 middleStairsOffset = new Vector3(1.6f, 1.35f, 0);
	private Quaternion middleStairsRotation = Quaternion.Euler(20, -90, 0);


	
	public static PlayerCameraController Instance { get; private set; }
	
	private void Start () 
	{
		Instance = this;
		player = Leo.instance;
		playerTransform = player.transform;
		followPlayer = false;
	}
	
	public void ToHomePosition()
	{
		followPlayer = false;
		transform.position = playerTransform.TransformPoint(titleOffset);
		transform.rotation = playerTransform.rotation*titleRotation;
		laneDisplacement = 0;
	}
	
	public void ToGamePosition()
	{
		followPlayer = true;
		offset = playerTransform.InverseTransformPoint(transform.position);
		rotation = Quaternion.Inverse(playerTransform.rotation)*transform.rotation;
		laneDisplacement = 0;
		readLeoStatus = false;
		
		FromInitializeToGamePosition();
	}

	public void ToInitialStairs()
	{
	}

	private void FromInitializeToGamePosition()
	{
		offset = initialStairsOffset;
		rotation = initialStairsRotation;
		gameCamera.clearFlags = CameraClearFlags.Skybox;

		// The stairs view holds for 9 s, moves to the side view over 1.5 s, then to standard over
		// 1.5 s, so readLeoStatus turns true about 12 s after ToGamePosition.
		float delayTime = 9;
		float time = 1.5f;

		// Initial to Middle
		DOTween.To(() => offset, 
		           (Vector3 middleOffset) => offset = middleOffset, 
		           middleStairsOffset, time).SetDelay(delayTime).SetEase(Ease.Linear);
		// SetOptions(true) takes the shortest rotation. The second leg is chained to this rotation
		// tween's completion, not to the offset tween.
		DOTween.To(() => rotation, 
		           (Quaternion middleRotation) => rotation = middleRotation, 
		           middleStairsRotation.eulerAngles, time).SetDelay(delayTime).SetEase(Ease.Linear).SetOptions(true).OnComplete(() => {
		                   // The skybox is drawn only during the stairs views; from here on the
		                   // camera clears to a solid colour.
		                   gameCamera.clearFlags = CameraClearFlags.SolidColor;
						           DOTween.To(() => offset, 
						                      (Vector3 endOffset) => offset = endOffset, 
						                      standardOffset, time).SetEase(Ease.InOutSine);
						           DOTween.To(() => rotation, 
						                      (Quaternion endRotation) => rotation = endRotation, 
						                      standardRotation.eulerAngles, time).SetEase(Ease.InOutSine).SetOptions(true).OnComplete(() => {
						                      		readLeoStatus = true;
						                      });
				});;
	}
	
	public void Reset()
	{
		// Snaps to the standard view with no lane shift and leaves followPlayer and readLeoStatus
		// as they are.
		offset = standardOffset;
		rotation = standardRotation;
		laneDisplacement = 0;
	}
	
	public void LateUpdate () 
	{
		if( !followPlayer )
		{
			return;
		}

		// Until the intro tweens finish, status is ignored so the tweens alone drive offset and
		// rotation.
		if( readLeoStatus )
		{
			switch(player.status)
			{
			case Leo.LeoStatus.DEAD:
				// Freezes the camera where it was when Leo died, lane shift included.
				return;
			case Leo.LeoStatus.SLIDING:
				offset = Vector3.Lerp(offset, slidingOffset, 2*Time.deltaTime);
				rotation = Quaternion.Lerp(rotation, slidingRotation, 8*Time.deltaTime);
				break;
			default:
				offset = Vector3.Lerp(offset, standardOffset, Time.deltaTime);
				rotation = Quaternion.Slerp(rotation, standardRotation, 4*Time.deltaTime);
				break;
			}
		}
		
		// The shift runs opposite the lane: with maxLaneDisplacement 1 and Lane 1 the target is
		// -1, approached at rate 2·deltaTime.
		laneDisplacement = Mathf.Lerp(laneDisplacement, -maxLaneDisplacement*player.Lane, 2*Time.deltaTime);
		// Offset and shift are applied in Leo's local space, so the camera turns with him.
		transform.position = playerTransform.TransformPoint(offset + Vector3.right*laneDisplacement);
		transform.rotation = playerTransform.rotation*rotation;
	}
}
