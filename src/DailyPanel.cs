/*
 * A panel widget that calls the base widget teardown when destroyed and tweens a background mask
 * on request; its empty Awake override keeps base Awake from running.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;

public class DailyPanel : Widget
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

    public void showMask()
    {
        UITween.ShowTween("bgMask");
    }    
}
