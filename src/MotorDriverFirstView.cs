/*
 * Each frame this aligns the transform's forward with its hierarchy root's forward, then applies
 * targetRotationOffset as a local Euler rotation; the editor's Reset and Start both cache the two
 * transforms.
 */
using UnityEngine;

public class MotorDriverFirstView : MonoBehaviour
{
    public Vector3 targetRotationOffset;
    public Transform rootTransform;
    public Transform currentTransform;

    public void Reset()
    {
        Init();
    }
    public void Init()
    {
        rootTransform = transform.root;
        currentTransform = transform;
    }

    void Start()
    {
        Init();
    }

    void Update()
    {
       FreshRotation();
    }

    public void FreshRotation()
    {
        currentTransform.forward = rootTransform.forward;
        transform.Rotate(targetRotationOffset, Space.Self);
    }

}
