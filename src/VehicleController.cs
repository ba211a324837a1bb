/*
 * Moves a Rigidbody vehicle from the Vertical and Horizontal input axes each frame while isCanUse
 * is set: steering turns it about world up, and throttle sets its velocity along its facing.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class VehicleController : MonoBehaviour
{
    public bool isCanUse;

    public float maxSpeed = 20;

    public float turnSpeed = 60;

    private Rigidbody rigid;

    private bool wasInUse;

    void Awake()
    {
        rigid = gameObject.GetComponent<Rigidbody>();
    }

    /// <summary>
    /// Drives from the input axes only while isCanUse is set; clearing it stops the vehicle.
    /// </summary>
    void Update()
    {
        if (!isCanUse)
        {
            // Velocity is zeroed only on the first frame after use ends, so physics can move the
            // body freely afterwards.
            if (wasInUse && rigid != null)
            {
                rigid.velocity = Vector3.zero;
            }
            wasInUse = false;
            return;
        }
        wasInUse = true;

        float throttle = CrossPlatformInputManager.GetAxis("Vertical");
        float steer = CrossPlatformInputManager.GetAxis("Horizontal");

        transform.Rotate(Vector3.up * steer * turnSpeed * Time.deltaTime, Space.World);

        if (rigid != null)
        {
            rigid.velocity = transform.forward * throttle * maxSpeed;
        }
    }
}
