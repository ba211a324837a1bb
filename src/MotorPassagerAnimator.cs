using UnityEngine;

public class MotorPassagerAnimator : MonoBehaviour
{
    // The passenger's IK; the driver fills its entries and drives its animator.
    public AnimatorIKControl passagerIkAnimator;

    public bool isGetOn;
}
