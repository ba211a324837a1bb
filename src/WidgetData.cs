/*
 * Serializable entry that links a WidgetName id to a prefab path and a pool-on-load flag.
 */
using milaTor.Widget;
using System;
using UnityEngine;

[Serializable]
public class WidgetData
{
    public WidgetName Id;
    public string perfabPath;  // perfab Path
    public bool PoolOnLoad;
}
