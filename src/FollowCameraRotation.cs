/*
 * While the SmoothFollow camera's view name equals rotationCameraViewName, forces a camera update
 * every frame and spins the view by growing angleOffset at rotationSpeed degrees per second. Any
 * other view resets the offset to zero, so the next rotation view starts from the unrotated angle.
 */
using UnityEngine;

public class FollowCameraRotation : MonoBehaviour {

    public SmoothFollow targetSmoothFollowCamera;

    public Camera targetCamera;

    public Transform normalTargetCameraParent;

    public Transform firstViewTargetCameraParent;

    public string rotationCameraViewName = "RotationCamera";

    public float rotationSpeed = 90;

    public bool rotationIgnoreTimeScale = true;

    public float currentAngleOffset;

	/// <summary>
	/// Reset runs when the component is added or reset in the editor, linking the SmoothFollow on
	/// the same object.
	/// </summary>
	void Reset () {
        targetSmoothFollowCamera = gameObject.GetComponent<SmoothFollow>();

	}


	void Start () {
	
	}
	
	void Update () {

        if (targetSmoothFollowCamera==null)
        {
            return;
        }

        if (targetSmoothFollowCamera.cameraName == rotationCameraViewName)
        {

            targetSmoothFollowCamera.UpdateCamera(true);

            // Unscaled time keeps the spin independent of Time.timeScale, so it continues even at
            // a zero time scale.
            if (rotationIgnoreTimeScale)
            {
                currentAngleOffset += rotationSpeed * Time.unscaledDeltaTime;
            }
            else
            {
                currentAngleOffset += rotationSpeed * Time.deltaTime;
            }

            targetSmoothFollowCamera.angleOffset = currentAngleOffset;
        }
        else
        {
            currentAngleOffset = 0;
            targetSmoothFollowCamera.angleOffset = 0;
        }
    }
}
