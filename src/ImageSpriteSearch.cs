/*
 * Searches the loaded scenes for UI Images: SearchImage fills resultImages with every found Image
 * whose sprite is searchTargetSprite or whose sprite is named searchName. The object renames
 * itself to the class name and survives scene loads, so results stay inspectable after a scene
 * switch.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class ImageSpriteSearch : MonoBehaviour {

    public string searchName;
    public Sprite searchTargetSprite;
    public List<Image> resultImages = new List<Image>();

    void Start()
    {
        gameObject.name = typeof(ImageSpriteSearch).ToString();
        SetDontDestroyOnLoad();
    }



    void Update()
    {

    }

    [ContextMenu("SearchImage")]
    public void SearchImage()
    {
        // An assigned sprite overrides searchName, so the name match also catches other sprite
        // assets that share that name.
        if (searchTargetSprite!=null)
        {
            searchName = searchTargetSprite.name;
        }

        resultImages.Clear();

        List<Image> tempAllImageList = GetImageList();

        for (int i = 0; i < tempAllImageList.Count; i++)
        {
            // When searchTargetSprite is null, every sprite-less image is a result.
            if (tempAllImageList[i].sprite == searchTargetSprite || tempAllImageList[i].sprite != null &&tempAllImageList[i].sprite.name == searchName)
            {
                resultImages.Add(tempAllImageList[i]);
            }
        }
    }

    public List<Image> GetImageList()
    {
        List<Image> tempList = new List<Image>();

        // FindObjectsOfType returns only active objects, so Images on inactive objects are never
        // matched.
        tempList.AddRange(FindObjectsOfType<Image>());

        return tempList;
    }

    [ContextMenu("SetDontDestroyOnLoad")]
    public void SetDontDestroyOnLoad()
    {
        DontDestroyOnLoad(gameObject);
    }

}
