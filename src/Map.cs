/*
 * Sets up one road piece and chooses where it leads. Awake caches the child renderers and, a tenth
 * of a second later, statically batches the children. Start keeps only the numbered child ("0" to
 * "3") that matches SceneChanger.index. ChooseRotateRandom loads an entry/exit table from a
 * Resources prefab and finds the row for the given entry vector. It then turns the piece to a
 * random exit yaw and stores that exit's vector in outMapVec.
 */
using UnityEngine;

public class Map : MonoBehaviour
{
    public bool easy;
    public bool medium;
    public bool hard;
    Renderer[] list;

    public MapData[] mapDatas;

    public bool is90;

    public Vector2 outMapVec;

    void Awake()
    {
        list = transform.GetComponentsInChildren<Renderer>();
        // Invoke calls the method by name, so renaming BatchObj would stop the combine without any
        // error.
        Invoke("BatchObj",0.1f);
    }
    void Start()
    {
        // Pieces without a child named "0" skip the variant hiding entirely.
        if (transform.FindChild("0") == null)
        {
            return;
        }
       
        if (SceneChanger.index != 0)
        {
            transform.FindChild("0").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 1)
        {
            transform.FindChild("1").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 2)
        {
            transform.FindChild("2").gameObject.SetActive(false);
        }
        if (SceneChanger.index != 3)
        {
            transform.FindChild("3").gameObject.SetActive(false);
        }
       
    }

    void BatchObj()
    {
        StaticBatchingUtility.Combine(gameObject);
    }

    void SetDisVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = false;
        }
    }

    public void ChooseRotateRandom(Vector2 mapVec)
    {
        if (!is90)
        {
           // The table comes from the 0Road or 90Road prefab depending on is90, and it replaces
           // whatever mapDatas held before.
           mapDatas= Resources.Load<GameObject>("RoadMapData/0Road").GetComponent<Map>().mapDatas;
        }
        else
        {
            mapDatas = Resources.Load<GameObject>("RoadMapData/90Road").GetComponent<Map>().mapDatas;
        }
        for (int i = 0; i < mapDatas.Length; i++)
        {
            // The first row whose inMap equals mapVec wins; if no row matches, the rotation and
            // outMapVec stay unchanged.
            if (mapDatas[i].inMap == mapVec)
            {
                //随机选择旋转角去前进
                int id = Random.Range(0, mapDatas[i].outMap.Length);
                // outRotate and outMap are read with the same random index, so they must be
                // equally long; Random.Range on ints excludes the upper bound.
                transform.eulerAngles = new Vector3(0, mapDatas[i].outRotate[id], 0);
                outMapVec = mapDatas[i].outMap[id];
                return;
            }
        }
    }

    void SetVisibal()
    {
        for (int i = 0; i < list.Length; i++)
        {
            list[i].enabled = true;
        }
    }
}
