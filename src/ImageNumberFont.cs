/*
 * Shows a string as a row of per-character sprite images and scales the row down to fit a width
 * limit. GetItems collects the child slots, their Images and their LayoutElements. FillInfo asks
 * fontData for the sprites of the text and places them from the right or the left. It then hides
 * empty slots and, optionally, leading zeros, and sets the transform's scale from the summed
 * minWidth of the active slots. SetText stores the string and refills.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ImageNumberFont : MonoBehaviour {

    /// <summary>
    /// Source of the sprites; FillInfo gets the list for the current text from GetSourceSprite.
    /// </summary>
    public ImageNumberFontData fontData;

    [SerializeField]
    private string _text;
    /// <summary>
    /// When positive, FillInfo scales the row down so its active width fits; zero or less turns
    /// scaling off.
    /// </summary>
    public float limitWidth;
    /// <summary>
    /// Sum of minWidth over active slots, written by GetWidth.
    /// </summary>
    public float CurrentWidth;
    public Vector3 targetScale;

    /// <summary>
    /// Slots, index-aligned with layoutElements and elementImages; GetItems fills all three from
    /// the children in order.
    /// </summary>
    public GameObject[] elements;
    public LayoutElement[] layoutElements;
    public Image[] elementImages;
    public List<Sprite> elementImageTargetSprites = new List<Sprite>();
    public bool trimHead = true;
    public bool fillinfoFromRight = true;

    [ContextMenu("FillInfo")]
    public void FillInfo()
    {
        elementImageTargetSprites = fontData.GetSourceSprite( _text);
        // Every slot starts active with no sprite, so sprites left from a previous text are
        // cleared first.
        for (int i = 0; i < elementImages.Length; i++)
        {
            elementImages[i].sprite = null;
            elements[i].SetActive(true);
        }
        if (fillinfoFromRight)
        {
            // Right alignment offsets by the unused slot count: with 5 slots and 3 sprites, sprite
            // 0 goes to slot 2 and sprite 2 to slot 4.
            for (int i = elementImageTargetSprites.Count - 1; i >= 0; i--)
            {
                elementImages[i + (elementImages.Length - elementImageTargetSprites.Count)].sprite = elementImageTargetSprites[i];
                elementImages[elementImages.Length - elementImageTargetSprites.Count + i].SetNativeSize();
            }
        }
        else
        {
            for (int i = 0; i < elementImageTargetSprites.Count; i++)
            {
                elementImages[i].sprite = elementImageTargetSprites[i];
                elementImages[i].SetNativeSize();
            }
        }

        // Slots that got no sprite are hidden, so GetWidth does not count them.
        for (int i = 0; i < elementImages.Length; i++)
        {
            if (elementImages[i].sprite == null)
            {
                elements[i].SetActive(false);
            }
        }

        if (trimHead)
        {
            // Hides leading '0' characters but never the last one, in the slots the text fills, so
            // "007" shows only the 7 and "000" still shows one zero.
            int firstSlot = fillinfoFromRight ? elements.Length - _text.Length : 0;
            for (int i = 0; i < _text.Length; i++)
            {
                if (_text[i] == '0' && i != (_text.Length - 1))
                {
                    elements[firstSlot + i].SetActive(false);
                }
                else
                {
                    break;
                }
            }
        }

        if (limitWidth > 0)
        {
            // This call only refreshes CurrentWidth for the comparison below.
            GetWidth();
            if (CurrentWidth > limitWidth)
            {
                // Active width 200 and limit 150 give a uniform scale of 0.75; the scale is never
                // set above one.
                targetScale = Vector3.one * limitWidth / GetWidth();  //限制寬
            }
            else
            {
                targetScale = Vector3.one;
            }
            transform.localScale = targetScale;
        }
    }

    [ContextMenu("GetLayoutElement")]
    public void GetLayoutElement()
    {
        // Built in the same order as elements so the indices match.
        layoutElements = new LayoutElement[elements.Length];
        for (int i = 0; i < elements.Length; i++)
        {
            layoutElements[i] = elements[i].GetComponent<LayoutElement>();
        }
    }

    public float GetWidth()
    {
        CurrentWidth = 0;
        for (int i = 0; i < elements.Length; i++)
        {
            if (elements[i].activeSelf)
            {
                CurrentWidth += layoutElements[i].minWidth;
            }
        }
        return CurrentWidth;
    }

    [ContextMenu("GetItems")]
    public void GetItems()
    {
        // Each child becomes a slot renamed Element1, Element2 and so on, and its first child must
        // carry the Image.
        elements = new GameObject[transform.childCount];
        elementImages = new Image[transform.childCount];
        for (int i = 0; i < elements.Length; i++)
        {
            elements[i] = transform.GetChild(i).gameObject;
            elements[i].name = "Element" + (i + 1);
            elementImages[i] = elements[i].transform.GetChild(0).gameObject.GetComponent<Image>();
        }
        // Layout elements are read last because they come from the slots just collected.
        GetLayoutElement();
    }

    public void SetText(string str)
    {
        // FillInfo reads the stored text, so it has to be set before the refill.
        _text = str;
        FillInfo();
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
