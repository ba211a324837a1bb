/*
 * One IK goal for AnimatorIKControl: the goal, its target transform and its weight.
 */
using UnityEngine;

[System.Serializable]
public class IKConfigure
{
    public AvatarIKGoal targetIk;
    public Transform targetTransform;
    public float weight;
}
