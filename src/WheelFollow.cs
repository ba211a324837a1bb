/*
 * Every frame copies the WheelCollider's world position and rotation onto this object, so it
 * tracks the wheel's suspension and spin.
 */
using UnityEngine;

public class WheelFollow : MonoBehaviour
{
    public WheelCollider wheel;
    private Vector3 pos;
    private Quaternion rot;
    // Use this for initialization
    void Start()
    {
    }

    void Update()
    {
        wheel.GetWorldPose(out pos, out rot);
        transform.position = pos;
        transform.rotation = rot;
    }
}
