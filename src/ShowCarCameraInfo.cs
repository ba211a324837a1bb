/*
 * Each time the component is enabled, the main camera tweens over 0.5 seconds to a stored position
 * and rotation. The ReadTarget context menu captures the camera's current pose into those fields.
 */
using UnityEngine;
using DG.Tweening;

public class ShowCarCameraInfo : MonoBehaviour
{
    public Vector3 targetPosition;
    public Vector3 targetRotation;
    // Use this for initialization
    void Start()
    {

    }

    void OnEnable()
    {
        Camera.main.transform.DOMove(targetPosition, 0.5f);
        Camera.main.transform.DORotate(targetRotation, 0.5f);
    }

    [ContextMenu("ReadTarget")]
    void ReadTargetCamera()
    {
        targetPosition = Camera.main.transform.position;
        targetRotation = Camera.main.transform.rotation.eulerAngles;
    }
}
