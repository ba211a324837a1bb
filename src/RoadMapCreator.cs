/*
 * Builds a road out of tile prefabs on a grid with 130-unit spacing, and can later rebuild the
 * same road. CrearWorld, run from the context menu, clears earlier tiles. It then calls CreatOne
 * repeatedly; each call picks a random prefab, draws it from the easy, medium and hard budgets,
 * and places it one grid step along the previous tile's exit. Each placed tile's name, position
 * and angle go into parallel lists. After that, a start tile goes at the origin and an end tile
 * just past the last exit. CreatLevel replays those lists by prefab name, places the start and end
 * tiles from their saved poses, and then asks LevelParkingAreaMaker for passenger points.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RoadMapCreator : MonoBehaviour
{
    public bool autoCreat = true;
    /// <summary>
    /// Only applies when autoCreat is set: true runs CreatLevel in Awake, false runs it in Start.
    /// </summary>
    public bool createInAwake = false;

    public GameObject[] maps;
    public List<Vector2> mapIndex = new List<Vector2>();
    public List<Map> loadmap = new List<Map>();
    /// <summary>
    /// mapsName, mapsPosition and mapsAnlge are parallel: entry i of each describes the same tile,
    /// and CreatLevel indexes all three with one index, so they must stay the same length.
    /// </summary>
    public List<string> mapsName;
    public List<Vector3> mapsPosition;
    public List<Vector3> mapsAnlge;

    /// <summary>
    /// Tile budgets per difficulty; CrearWorld works on the private copies below, so these values
    /// stay as set.
    /// </summary>
    public int easyCount;
    public int mediumCount;
    public int hardCount;
    private int easyCountSave;
    private int mediumCountSave;
    private int hardCountSave;
    public GameObject startMap;
    public GameObject endMap;

    public int nowIndex = 0;
    public Vector3 startMapPosition;
    public Vector3 endMapPosition;
    public Vector3 startMapAngle;
    public Vector3 endMapAngle;
    /// <summary>
    /// Grid cell of the most recently placed tile; its world position is x*130 on the X axis and
    /// y*130 on the Z axis.
    /// </summary>
    public Vector2 nowVec = Vector2.zero;
    public float BestTime;
    public LevelParkingAreaMaker levelParkingAreaMaker;

    public int roadNumber = 10;
    // Use this for initialization
    public void Awake()
    {
        if (createInAwake && autoCreat)
        {
            CreatLevel();
        }
    }
    void Start()
    {
        if (!createInAwake && autoCreat)
        {
            CreatLevel();
        }
    }

    [ContextMenu("CreatLevel")]
    public void CreatLevel()
    {
        // Each recorded name is compared with every prefab, so a name with no matching prefab
        // places nothing. Replayed tiles are neither parented nor added to loadmap.
        for (int index = 0; index < mapsName.Count; index++)
        {
            for (int indexC = 0; indexC < maps.Length; indexC++)
            {
                if (mapsName[index] == maps[indexC].name)
                {
                    Instantiate(maps[indexC], mapsPosition[index], Quaternion.Euler(mapsAnlge[index]));
                }
            }
        }
        Instantiate(startMap, startMapPosition, Quaternion.Euler(startMapAngle));
        Instantiate(endMap, endMapPosition, Quaternion.Euler(endMapAngle));
        CreateLevelPassagerPoints();
    }

    /// <summary>
    /// creat map
    /// </summary>
    [ContextMenu("CreatMap")]
    void CrearWorld()
    {
        Clear();
        easyCountSave = easyCount;
        mediumCountSave = mediumCount;
        hardCountSave = hardCount;

        // Caps the loop at 1000 CreatOne calls. A call whose pick is rejected adds no tile but
        // still uses up one iteration.
        int time = 1000;
        while (easyCountSave >= 0 && mediumCountSave >= 0 && hardCountSave >= 0)
        {
            CreatOne();
            time--;
            if (time <= 0)
            {
                break;
            }
        }
        Map tempMap = ((GameObject)Instantiate(startMap, new Vector3(0, 0, 0), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        // Inserted at the front so loadmap runs start tile, generated tiles, end tile.
        loadmap.Insert(0, tempMap);
        tempMap.transform.parent = this.transform;

        startMapPosition = tempMap.transform.position;
        startMapAngle = tempMap.transform.eulerAngles;

        // The end cell is one step past the last exit. With no generated tiles, the last entry is
        // the start tile itself.
        nowVec = nowVec + loadmap[loadmap.Count - 1].outMapVec;
        tempMap = ((GameObject)Instantiate(endMap, new Vector3(nowVec.x * 130f, 0, nowVec.y * 130f), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();


        // Yaw faces the end tile back toward the arriving road; for example exit (1,0) gives 270
        // and exit (0,1) gives 180.
        if (loadmap[loadmap.Count - 1].outMapVec.x == 1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 270, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.x == -1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 90, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == 1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 180, 0);
        }
        if (loadmap[loadmap.Count - 1].outMapVec.y == -1)
        {
            tempMap.transform.localEulerAngles = new Vector3(0, 0, 0);
        }
        loadmap.Add(tempMap);
        tempMap.transform.parent = this.transform;

        endMapPosition = tempMap.transform.position;
        endMapAngle = tempMap.transform.eulerAngles;
        // Target time of 13 per generated tile; for example 10 tiles gives 130.
        BestTime = mapsName.Count * 13;

        CreateWorldPassagerPoint();
    }

    private void CreateWorldPassagerPoint()
    {
        levelParkingAreaMaker = gameObject.GetComponent<LevelParkingAreaMaker>();
        if (levelParkingAreaMaker != null)
        {
            levelParkingAreaMaker.CreateWorldPassagerPoint();
        }
    }

    public void CreateLevelPassagerPoints()
    {
        levelParkingAreaMaker = gameObject.GetComponent<LevelParkingAreaMaker>();
        if (levelParkingAreaMaker != null)
        {
            levelParkingAreaMaker.CreateLevelPassagerPoints();
        }
    }

    /// <summary>
    /// clear level list 
    /// </summary>
    void Clear()
    {
        nowIndex = 0;
        nowVec = Vector2.zero;
        for (int i = 0; i < loadmap.Count; i++)
        {
            if (loadmap[i] != null)
            {
                // DestroyImmediate removes objects at once, which also works from the editor
                // context menu outside play mode, where Destroy cannot be used.
                DestroyImmediate(loadmap[i].gameObject);
            }
        }
        mapIndex.Clear();
        loadmap.Clear();
        // The replay lists are emptied too, so CreatLevel reflects only the latest build.
        mapsName.Clear();
        mapsPosition.Clear();
        mapsAnlge.Clear();
    }
    /// <summary>
    /// creat on map
    /// </summary>
    void CreatOne()
    {
        int tempIndex = UnityEngine.Random.Range(0, maps.Length);
        // A tile flagged with more than one difficulty consumes from each of those counters. If
        // any one of them is used up, the pick is skipped before any counter is taken.
        Map tempPick = maps[tempIndex].GetComponent<Map>();
        // A tile flagged for several difficulties needs budget in each; the checks below then
        // decrement every flagged counter.
        if ((tempPick.easy && easyCountSave <= 0) || (tempPick.medium && mediumCountSave <= 0) || (tempPick.hard && hardCountSave <= 0))
        {
            return;
        }
        if (maps[tempIndex].GetComponent<Map>().easy)
        {
            if (easyCountSave > 0)
            {
                easyCountSave--;
            }
            else
            {
                return;
            }
        }
        if (maps[tempIndex].GetComponent<Map>().medium)
        {
            if (mediumCountSave > 0)
            {
                mediumCountSave--;
            }
            else
            {
                return;
            }
        }
        if (maps[tempIndex].GetComponent<Map>().hard)
        {
            if (hardCountSave > 0)
            {
                hardCountSave--;
            }
            else
            {
                return;
            }
        }

        Vector2 tempOut;
        // The first tile steps north from the origin, where the start tile is later placed. Each
        // later tile follows the outMapVec of the previous tile, which is the last entry because
        // the start tile is not in loadmap yet.
        if (nowIndex == 0)
        {
            tempOut = new Vector2(0, 1);
        }
        else
        {
            tempOut = loadmap[loadmap.Count - 1].outMapVec;
        }
        nowVec = nowVec + tempOut;
        // Example: nowVec (0,2) places the tile at (0, 0, 260).
        Map tempMap = ((GameObject)Instantiate(maps[tempIndex], new Vector3(nowVec.x * 130f, 0, nowVec.y * 130f), Quaternion.Euler(0, 0, 0))).GetComponent<Map>();
        tempMap.gameObject.name = maps[tempIndex].name;

        // Map sets the tile's rotation from its entry direction, and the next tile then reads this
        // tile's outMapVec.
        tempMap.ChooseRotateRandom(tempOut);
        tempMap.transform.parent = this.transform;

        loadmap.Add(tempMap);
        mapIndex.Add(nowVec);
        mapsName.Add(tempMap.gameObject.name);
        mapsPosition.Add(tempMap.transform.position);
        mapsAnlge.Add(tempMap.transform.eulerAngles);
        nowIndex++;
    }
}
