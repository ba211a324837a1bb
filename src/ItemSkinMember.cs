/*
 * One skin: prefabs chosen uniformly by GetNewItem, plus density, ItemSkin's keep chance.
 */
using UnityEngine;

[System.Serializable]
public class ItemSkinMember{


    public string skinName;

    public GameObject[] skinList;

    public float density = 1;

    public GameObject GetNewItem()
    {
        return skinList[Random.Range(0,skinList.Length)];
    }

}
