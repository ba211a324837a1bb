/*
 * Drives the Animator's IK goals from a list of entries and can hide every renderer under this
 * object. Unity calls OnAnimatorIK in its IK pass; there each entry sets the position and rotation
 * weight of its goal and, when it has a target transform, moves the goal to that transform's pose.
 * SetIkControlWeight changes every entry's weight at once.
 */
using UnityEngine;
using System.Collections.Generic;

public class AnimatorIKControl : MonoBehaviour
{
    public Animator animator;

    public List<IKConfigure> iKConfigures = new List<IKConfigure>();

    public void DisableRender()
    {
        // This also finds this object's own renderers; inactive children are skipped by default,
        // so their renderers are left as they are.
        Renderer[] renderers = gameObject.GetComponentsInChildren<Renderer>();
        for (int i = 0; i < renderers.Length; i++)
        {
            renderers[i].enabled = false;
        }
    }

    public void SetIkControlWeight(float weight)
    {
        // One value covers both weights of every goal: 0 leaves the animated pose, 1 puts the goal
        // fully on its target.
        for (int i = 0; i < iKConfigures.Count; i++)
        {
            iKConfigures[i].weight = weight;
        }
    }

    /// <summary>
    /// Applies every entry to its IK goal; an entry without a target only sets the weights.
    /// </summary>
    void OnAnimatorIK(int layerIndex)
    {
        if (animator == null)
        {
            return;
        }

        for (int i = 0; i < iKConfigures.Count; i++)
        {
            IKConfigure configure = iKConfigures[i];
            animator.SetIKPositionWeight(configure.targetIk, configure.weight);
            animator.SetIKRotationWeight(configure.targetIk, configure.weight);
            if (configure.targetTransform != null)
            {
                animator.SetIKPosition(configure.targetIk, configure.targetTransform.position);
                animator.SetIKRotation(configure.targetIk, configure.targetTransform.rotation);
            }
        }
    }
}
