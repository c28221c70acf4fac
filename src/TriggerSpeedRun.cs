/*
 * Marks a scene object with the TriggerSpeedRunType that SuperRunManager.ManageTrigger acts on
 * during a super run.
 */
using UnityEngine;

public class TriggerSpeedRun : MonoBehaviour
{
	public TriggerSpeedRunType type;
}
