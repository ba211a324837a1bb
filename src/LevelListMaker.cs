using UnityEngine;
using System.Collections.Generic;

public class LevelListMaker : MonoBehaviour
{
    public RectTransform plane;
    public GameObject copyobj;
    public List<GameObject> list = new List<GameObject>();

    public float startcount = 65f;
    public float addCount = 90;

    /// <summary>
    /// Replaces the rows with count clones of the hidden template, left to right, and returns
    /// them in order.
    /// </summary>
    public List<GameObject> MakeList(int count)
    {
        copyobj.SetActive(false);
        for (int i = 0; i < list.Count; i++)
        {
            Destroy(list[i]);
        }
        list = new List<GameObject>();

        for (int i = 0; i < count; i++)
        {
            GameObject obj = Instantiate(copyobj) as GameObject;
            obj.transform.SetParent(plane);
            obj.transform.localScale = Vector3.one;
            obj.SetActive(true);
            obj.GetComponent<RectTransform>().anchoredPosition = new Vector2(startcount + i * addCount, 0f);
            list.Add(obj);
        }
        return list;
    }
}
