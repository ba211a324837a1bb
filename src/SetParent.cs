/*
 * At Awake or Start, depending on initInAwake, reparents the object to transform.root's parent.
 * Because the root has no parent, this moves the object to the top level of the scene.
 */
using UnityEngine;

public class SetParent : MonoBehaviour
{
    public bool initInAwake = false;
    public void Awake()
    {
        if (initInAwake)
        {
            Init();
        }
    }

    void Start()
    {
        if (!initInAwake)
        {
            Init();
        }
    }

    void Init()
    {
        transform.parent = transform.root.parent;
    }
}
