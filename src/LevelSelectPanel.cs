/*
 * A widget that runs the base widget teardown on destroy; its empty Awake override stops base
 * Awake from running.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;

public class LevelSelectPanel : milaTor.Widget.Widget
{
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    protected override void Awake()
    {
    }

    private void OnDestroy()
    {
        base.DestroyWidget();
    }
}
