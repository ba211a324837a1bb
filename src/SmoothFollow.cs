using UnityEngine;

public class SmoothFollow : MonoBehaviour
{
    public Transform target;

    // Name of the current camera view.
    public string cameraName;

    public float distance = 10;

    public float height = 5;

    // Degrees about the world up axis, added to the target's yaw.
    public float angleOffset;

    public float rotationDamping = 3;

    public float heightDamping = 2;

    void LateUpdate()
    {
        UpdateCamera(false);
    }

    /// <summary>
    /// Places the camera behind the target at distance and height, turned by angleOffset, and
    /// looks at it; eases there unless immediately.
    /// </summary>
    public void UpdateCamera(bool immediately)
    {
        if (target == null)
        {
            return;
        }

        Quaternion wantedRotation = Quaternion.Euler(0, target.eulerAngles.y + angleOffset, 0);
        float wantedHeight = target.position.y + height;

        Quaternion currentRotation = wantedRotation;
        float currentHeight = wantedHeight;
        if (!immediately)
        {
            currentRotation = Quaternion.Lerp(Quaternion.Euler(0, transform.eulerAngles.y, 0), wantedRotation, rotationDamping * Time.deltaTime);
            currentHeight = Mathf.Lerp(transform.position.y, wantedHeight, heightDamping * Time.deltaTime);
        }

        Vector3 position = target.position - currentRotation * Vector3.forward * distance;
        position.y = currentHeight;
        transform.position = position;

        if (target.position != position)
        {
            transform.forward = target.position - position;
        }
    }
}
