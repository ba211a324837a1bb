using UnityEngine;
using System.Collections.Generic;

public class ParkingAreaMaker : MonoBehaviour
{
    // The tile's parking spots, set in the tile prefab.
    public List<Transform> parkingAreaList = new List<Transform>();

    /// <summary>
    /// A random spot, or the first one; null when the tile has none.
    /// </summary>
    public Transform GetParkingAreaPosition(bool random)
    {
        if (parkingAreaList.Count == 0)
        {
            return null;
        }

        if (random)
        {
            return parkingAreaList[Random.Range(0, parkingAreaList.Count)];
        }

        return parkingAreaList[0];
    }
}
