/*
 * Receives animator event calls by method name and forwards each to its delegate, doing nothing
 * when none is assigned.
 */
using UnityEngine;

public class LabyrinthExternalEvent : MonoBehaviour
{
    public System.Action transformationEvent;
    public System.Action exitAnimationEvent;

    void OnTransformationStart()
    {
        if (transformationEvent != null)
            transformationEvent();
    }

    void OnExitAnimationEnd()
    {
        if (exitAnimationEvent != null)
            exitAnimationEvent();
    }
}
