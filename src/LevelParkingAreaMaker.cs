/*
 * Chooses parking spots along a generated road and spawns alternating get-on and get-off markers
 * at them. CreateWorldPassagerPoint collects ParkingAreaMaker components from
 * roadMapCreator.loadmap, trims both ends, picks spots in road order and stores their poses, then
 * calls CreateLevelPassagerPoints to build markers from those poses. During play,
 * InitPassagerPointIndex and NextParkingArea show one marker at a time.
 */
using UnityEngine;
using System.Collections.Generic;

public class LevelParkingAreaMaker : MonoBehaviour 
{

    /// <summary>
    /// Index of the only marker shown during play; once NextParkingArea passes the last marker, it
    /// reaches passagerPointList.Count and no marker is shown.
    /// </summary>
    public int currentParkingIndex = 0;

    public float pointIntarval = 0;

    /// <summary>
    /// Number of area makers dropped from the start of the road before picking;
    /// passagerPointTrailOffset drops the same way from the end.
    /// </summary>
    public int passagerPointHeadOffset = 1;

    public int passagerPointTrailOffset = 1;

    public int passagerPointCount = 0;

    public GameObject getOnAreaPrefab;

    public GameObject getOffAreaPrefab;

    public RoadMapCreator roadMapCreator;

    public List<ParkingAreaMaker> areaMakerList = new List<ParkingAreaMaker>();

    public List<GameObject> passagerPointList = new List<GameObject>();

    public List<Vector3> passagerPointPositionList = new List<Vector3>();

    public List<Vector3> passagerPointRotationList = new List<Vector3>();

    void Start () {
	
	}
	

	void Update () {
	
	}


    [ContextMenu("CreateWorldPassagerPoint")]
    public void CreateWorldPassagerPoint()
    {
        if (roadMapCreator==null)
        {
            roadMapCreator = gameObject.GetComponent<RoadMapCreator>();
        }

        passagerPointPositionList.Clear();
        passagerPointRotationList.Clear();
        areaMakerList.Clear();

        ClearPassagerPointList();

        for (int i = 0; i < roadMapCreator.loadmap.Count; i++)
        {
            ParkingAreaMaker tempPassagerPoint = roadMapCreator.loadmap[i].gameObject.GetComponent<ParkingAreaMaker>();

            if (tempPassagerPoint!=null)
            {
                areaMakerList.Add(tempPassagerPoint);

            }

        }

        // Picking runs only when there are strictly more areas than points plus both offsets. For
        // example, 10 areas, 4 points and offsets of 1 pass; 6 areas would not, so the pose lists
        // stay empty and no markers are made.
        if (areaMakerList.Count > passagerPointCount + passagerPointHeadOffset + passagerPointTrailOffset)
        {

            for (int i = 0; i < passagerPointHeadOffset;i++)
            {
                if (areaMakerList.Count>0)
                {
                    areaMakerList.RemoveAt(0);
                }
            }

            for (int i = 0; i < passagerPointTrailOffset; i++)
            {
                if (areaMakerList.Count > 0)
                {
                    areaMakerList.RemoveAt(areaMakerList.Count-1);
                }
            }


            Transform tempParkingPos = null;


            // The window width is the remaining areas per point, rounded up and at least 1: 8
            // areas left for 4 points give 2.
            pointIntarval = areaMakerList.Count * 1f / passagerPointCount;
            pointIntarval = Mathf.CeilToInt(pointIntarval);
            pointIntarval = Mathf.Max(pointIntarval, 1);


            // Each pick comes from the window just after the previous one, so picks follow road
            // order. With width 2 the first pick is 0 or 1, and after 1 the next is 2 or 3; both
            // bounds clamp to the last area.
            int tempIndex = -1;
            for (int i = 0; i < passagerPointCount; i++)
            {
                tempIndex = Random.Range(Mathf.Min(tempIndex + 1, areaMakerList.Count - 1), Mathf.Min((int)(tempIndex + 1 + pointIntarval), areaMakerList.Count));
                tempParkingPos = areaMakerList[tempIndex].GetParkingAreaPosition(true);

                // Areas that return no parking transform are skipped, so fewer poses than
                // passagerPointCount may be stored.
                if (tempParkingPos!=null)
                {
                    passagerPointPositionList.Add(tempParkingPos.position);
                    passagerPointRotationList.Add(tempParkingPos.rotation.eulerAngles);
                }
            }
        }

        CreateLevelPassagerPoints();
    }

    [ContextMenu("CreateLevelPassagerPoints")]
    public void CreateLevelPassagerPoints()
    {
        Debug.Log("CreateLevelPassagerPoints");
       
        ClearPassagerPointList();

        GameObject tempPassagerPoint = null;

        for (int i = 0; i < passagerPointPositionList.Count; i++)
        {
            // Even indices spawn get-on markers and odd ones get-off markers, pairing consecutive
            // poses as on, then off.
            if (i%2==0)
            {
                tempPassagerPoint = (GameObject)ExtensionMethod.Instantiate(getOnAreaPrefab);
            }
            else
            {
                tempPassagerPoint = (GameObject)ExtensionMethod.Instantiate(getOffAreaPrefab);
            }

            tempPassagerPoint.transform.position = passagerPointPositionList[i];
            tempPassagerPoint.transform.rotation = Quaternion.Euler(passagerPointRotationList[i]);

            tempPassagerPoint.transform.parent = this.transform;
            passagerPointList.Add(tempPassagerPoint);
        }


        // Listeners are notified only in play mode; editor context-menu runs post nothing.
        if (Application.isPlaying)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "LevelParkingAreaMade");
        }
    }

    public void InitPassagerPointIndex()
    {
        currentParkingIndex = 0;

        // Shows the first point and hides every later one.
        for (int i = 0; i < passagerPointList.Count ; i++)
        {
            if ( i!= currentParkingIndex)
            {
                passagerPointList[i].SetActive(false);
            }
            else
            {
                passagerPointList[i].SetActive(true);
            }
        }
    }

    void ClearPassagerPointList()
    {
        // Entries already destroyed elsewhere read as null and are skipped; DestroyObject uses
        // DestroyImmediate in edit mode.
        for (int i = 0; i < passagerPointList.Count; i++)
        {
            if (passagerPointList[i] != null)
            {
                ExtensionMethod.DestroyObject(passagerPointList[i]);
            }
        }
        passagerPointList.Clear();
    }

    public void NextParkingArea()
    {
        if (currentParkingIndex < passagerPointList.Count)
        {
            passagerPointList[currentParkingIndex].SetActive(false);
        }

        currentParkingIndex++;

        if (currentParkingIndex < passagerPointList.Count)
        {
            passagerPointList[currentParkingIndex].SetActive(true);
        }
    }
}
