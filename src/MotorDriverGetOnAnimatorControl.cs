/*
 * Moves this object from its pose at BeginGetOn onto a target's pose over a set time, then reports
 * that it is done. While isGettingOn is set, Update adds Time.deltaTime and interpolates toward
 * the target's current pose. On completion it sets hasGetOn, clears isGettingOn and calls the
 * callback once. Init clears both flags, which also stops a move that is under way.
 */
using UnityEngine;
using System;

public class MotorDriverGetOnAnimatorControl : MonoBehaviour
{
    public bool isGettingOn;

    public bool hasGetOn;

    private float getOnDuration;

    private float getOnTime;

    private Transform getOnEndTarget;

    private Vector3 startPosition;

    private Quaternion startRotation;

    private Action getOnDone;

    public void Init()
    {
        isGettingOn = false;
        hasGetOn = false;
    }

    /// <summary>
    /// Moves the rider onto endTarget over duration seconds, then calls onDone.
    /// </summary>
    public void BeginGetOn(float duration, Transform endTarget, Action onDone)
    {
        getOnDuration = duration;
        getOnTime = 0;
        getOnEndTarget = endTarget;
        getOnDone = onDone;
        startPosition = transform.position;
        startRotation = transform.rotation;
        hasGetOn = false;
        isGettingOn = true;
    }

    void Update()
    {
        if (!isGettingOn)
        {
            return;
        }

        getOnTime += Time.deltaTime;
        // With duration 2, percent is 0.25 after 0.5 s; a duration of 0 or less finishes on the
        // first Update.
        float percent = getOnDuration > 0 ? Mathf.Clamp01(getOnTime / getOnDuration) : 1;

        // Without a target nothing moves, but the move still finishes after the duration.
        if (getOnEndTarget != null)
        {
            transform.position = Vector3.Lerp(startPosition, getOnEndTarget.position, percent);
            transform.rotation = Quaternion.Lerp(startRotation, getOnEndTarget.rotation, percent);
        }

        if (percent >= 1)
        {
            hasGetOn = true;
            // Flags are set before the callback, so a callback that calls BeginGetOn again starts
            // a fresh move that stays running.
            isGettingOn = false;
            if (getOnDone != null)
            {
                getOnDone();
            }
        }
    }
}
