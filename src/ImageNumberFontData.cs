using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Digit sprites of an ImageNumberFont: fontChars[i] draws the character charSet[i].
/// </summary>
public class ImageNumberFontData : MonoBehaviour {

    public string charSet = "0123456789";
    public List<ImageNumberFontChar> fontChars = new List<ImageNumberFontChar>();

    /// <summary>
    /// One sprite per character of text, in order. A character without an entry gives null, so
    /// its slot is hidden and the slots still line up with the text's indices.
    /// </summary>
    public List<Sprite> GetSourceSprite(string text)
    {
        List<Sprite> sprites = new List<Sprite>();
        for (int i = 0; i < text.Length; i++)
        {
            int index = charSet.IndexOf(text[i]);
            if (index >= 0 && index < fontChars.Count)
            {
                sprites.Add(fontChars[index].source);
            }
            else
            {
                sprites.Add(null);
            }
        }
        return sprites;
    }
}
