/*
 * Serializable record holding a sprite with integer minimum width and height values.
 */
using UnityEngine;

[System.Serializable]
public class ImageNumberFontChar
{
    public Sprite source;
    public int minWidth;
    public int minHeight;
}
