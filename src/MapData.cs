/*
 * One entry vector with parallel arrays of exit yaws and exit vectors.
 */
using UnityEngine;
[System.Serializable]
public class MapData
{
    public Vector2 inMap;
    public float[] outRotate;
    public Vector2[] outMap;
}
