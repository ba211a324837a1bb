using UnityEngine;
using System.Collections.Generic;

public class ToggleRenderEnable : MonoBehaviour
{
    public List<Renderer> targetRenderers = new List<Renderer>();
    public bool initInAwake = false;
    public bool initInStart = false;
    public bool targetRendererEnableFlag = false;
    // Use this for initialization
    void Awake()
    {
        // Either flag, or both, may be set. The same state is then applied once in Awake and again
        // in Start.
        if (initInAwake)
        {
            ToggleRender(targetRendererEnableFlag);
        }
    }

    void Start()
    {
        if (initInStart)
        {
            ToggleRender(targetRendererEnableFlag);
        }

    }

    [ContextMenu("GetRendererList")]
    public void GetRendererList()
    {
        targetRenderers.Clear();
        // This includes the renderer on this object itself and on active children only, since
        // GetComponentsInChildren skips inactive objects by default.
        targetRenderers.AddRange(gameObject.GetComponentsInChildren<Renderer>());
    }

    public void ToggleRender(bool flag)
    {
        for (int index = 0; index < targetRenderers.Count; index++)
        {
            targetRenderers[index].enabled = flag;
        }
    }
}
