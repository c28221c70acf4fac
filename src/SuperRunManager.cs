/*
 * Turns super-run triggers into forced moves for Leo. The choice depends on the trigger type and
 * on Leo's lane, where -1 is left, 0 is center and 1 is right, as the ForceGoToLane arguments
 * show.
 */
using UnityEngine;

public class SuperRunManager
{
	private Leo leo;

	public SuperRunManager(Leo leo)
	{
		this.leo = leo;
	}

	public void ManageTrigger(TriggerSpeedRun trigger)
	{
		switch(trigger.type)
		{
			case TriggerSpeedRunType.JUMP:
				leo.ForceJump();
				break;
			case TriggerSpeedRunType.LANE_LEFT:
				leo.ForceGoToLane(-1);
				break;
			case TriggerSpeedRunType.LANE_CENTER:
				leo.ForceGoToLane(0);
				break;
			case TriggerSpeedRunType.LANE_RIGHT:
				leo.ForceGoToLane(1);
				break;
			case TriggerSpeedRunType.LANE_LEFT_LANE_RIGHT:
				// Leo stays in his edge lane if he is in one. From the center he goes to a random
				// side.
				if(leo.Lane == 1) {
					leo.ForceGoToLane(1);
				} else if(leo.Lane == -1) {
					leo.ForceGoToLane(-1);
				} else {
					leo.ForceGoToLane(UnityEngine.Random.Range(0, 2) == 0 ? 1 : -1);
				}
				break;
			case TriggerSpeedRunType.ROTATE_LEFT:
				leo.ForceRotateLeft();
				break;
			case TriggerSpeedRunType.ROTATE_RIGHT:
				leo.ForceRotateRight();
				break;
			// The forward variants rotate only from the matching edge lane. Otherwise Leo keeps
			// running straight.
			case TriggerSpeedRunType.ROTATE_LEFT_FORWARD:
				if(leo.Lane == -1) {
					leo.ForceRotateLeft();
				}
				break;
			case TriggerSpeedRunType.ROTATE_RIGHT_FORWARD:
				if(leo.Lane == 1) {
					leo.ForceRotateRight();
				}
				break;
			case TriggerSpeedRunType.ROTATE_LEFT_ROTATE_RIGHT:
				if(leo.Lane == -1) {
					leo.ForceRotateLeft();
				} else if(leo.Lane == 1) {
					leo.ForceRotateRight();
				} else {
					// From the center lane the turn direction is chosen at random, with even odds.
					if(UnityEngine.Random.Range(0, 2) == 0) {
						leo.ForceRotateLeft();
					} else {
						leo.ForceRotateRight();
					}
				}
				break;
			case TriggerSpeedRunType.ROTATE_LEFT_ROTATE_RIGHT_FORWARD:
				if(leo.Lane == -1) {
					leo.ForceRotateLeft();
				} else if(leo.Lane == 1) {
					leo.ForceRotateRight();
				}
				break;
			case TriggerSpeedRunType.SLIDE:
				leo.ForceSlide();
				break;
			case TriggerSpeedRunType.ROTATE_LEFT_SLIDE:
				// In the slide variants Leo slides in every lane except the turning one.
				if(leo.Lane == -1) {
					leo.ForceRotateLeft();
				} else {
					leo.ForceSlide();
				}
				break;
			case TriggerSpeedRunType.ROTATE_RIGHT_SLIDE:
				if(leo.Lane == 1) {
					leo.ForceRotateRight();
				} else {
					leo.ForceSlide();
				}
				break;
			case TriggerSpeedRunType.ROTATE_LEFT_ROTATE_RIGHT_SLIDE:
				if(leo.Lane == -1) {
					leo.ForceRotateLeft();
				} else if(leo.Lane == 1) {
					leo.ForceRotateRight();
				} else {
					leo.ForceSlide();
				}
				break;
			// FORWARD does nothing. Any type without a case also falls through the switch with no
			// action.
			case TriggerSpeedRunType.FORWARD:
				break;
		}
	}
}
