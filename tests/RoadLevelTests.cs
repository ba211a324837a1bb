/*
 * Checks level generation and passenger point placement by building tile prefabs and exit tables
 * as GameObjects registered with EngineHost under resource paths, then driving RoadMapCreator and
 * LevelParkingAreaMaker. Generation tests call the creator's non-public build method through
 * reflection and compare the live tiles with the saved name, position and angle lists it fills.
 * The saved-level test fills those lists itself and lets one frame build from them. Placement
 * tests skip generation: Road puts tiles straight into loadmap at z = 0, 1, 2 and so on, so a
 * point's z, rounded, gives its tile index.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Generating a road level, building the saved level, placing pick-up and drop-off points.
/// </summary>
public class RoadLevelTests : WorldTest
{
    /// <summary>
    /// Records the name of each notification delivered to LevelParkingAreaMade, so a test can check
    /// that a build posts it exactly once.
    /// </summary>
    class Listener : MonoBehaviour
    {
        public List<string> got = new List<string>();
        void LevelParkingAreaMade(NotificationCenter.Notification n) { got.Add(n.name); }
    }

    /// <summary>
    /// Heading of a direction in degrees, clockwise from +y and wrapped into 0..360: (1, 0) gives
    /// atan2(1, 0) = 90, (-1, 0) gives -90 + 360 = 270, and (0, -1) gives 180.
    /// </summary>
    static float Yaw(Vector2 d) { return (Mathf.Atan2(d.x, d.y) * Mathf.Rad2Deg + 360f) % 360f; }

    /// <summary>An exit table entry whose yaw for each exit is the heading of that exit.</summary>
    static MapData Data(Vector2 inMap, params Vector2[] outs)
    {
        return new MapData { inMap = inMap, outMap = outs, outRotate = outs.Select(Yaw).ToArray() };
    }

    /// <summary>
    /// Registers the straight table at "RoadMapData/0Road" and the turn table at
    /// "RoadMapData/90Road"; the exit-table test shows that a map with is90 set reads from the
    /// second.
    /// </summary>
    static void Tables(MapData[] straight, MapData[] turn)
    {
        foreach (var (path, datas) in new[] { ("RoadMapData/0Road", straight), ("RoadMapData/90Road", turn) })
        {
            var go = new GameObject(path);
            go.AddComponent<Map>().mapDatas = datas;
            EngineHost.RegisterAsset(path, go);
        }
    }

    /// <summary>
    /// Registers the object under "Prefabs/" plus its name, the path the saved-level build resolves
    /// tile names through, as StartBuildsTheSavedLevel shows where a name with no prefab there is
    /// left out.
    /// </summary>
    static GameObject Prefab(GameObject go)
    {
        EngineHost.RegisterAsset("Prefabs/" + go.name, go);
        return go;
    }

    /// <summary>A tile prefab; with a spot it has a ParkingAreaMaker with one child spot.</summary>
    static GameObject Tile(string name, bool is90, bool spot = true)
    {
        var go = new GameObject(name);
        Map map = go.AddComponent<Map>();
        map.easy = true;
        map.is90 = is90;
        if (spot)
        {
            var s = new GameObject("spot");
            s.transform.parent = go.transform;
            go.AddComponent<ParkingAreaMaker>().parkingAreaList.Add(s.transform);
        }
        return Prefab(go);
    }

    /// <summary>
    /// Start and end tiles are made without a spot.
    /// </summary>
    static RoadMapCreator Creator(int easy, params GameObject[] maps)
    {
        var creator = new GameObject("Level").AddComponent<RoadMapCreator>();
        creator.maps = maps;
        creator.easyCount = easy;
        creator.startMap = Tile("Start", false, false);
        creator.endMap = Tile("End", false, false);
        return creator;
    }

    /// <summary>
    /// Head and trail offsets share one value; with 1, the placement tests show tile 0 and the last
    /// tile are never picked.
    /// </summary>
    static LevelParkingAreaMaker Parking(RoadMapCreator creator, int count, int headTrail)
    {
        var parking = creator.gameObject.AddComponent<LevelParkingAreaMaker>();
        parking.getOnAreaPrefab = Prefab(new GameObject("On"));
        parking.getOffAreaPrefab = Prefab(new GameObject("Off"));
        parking.passagerPointCount = count;
        parking.passagerPointHeadOffset = headTrail;
        parking.passagerPointTrailOffset = headTrail;
        return parking;
    }

    /// <summary>A generated road of live tiles, tile i with its spot at z = i.</summary>
    static LevelParkingAreaMaker Road(int tiles, int count, int headTrail)
    {
        // The creator is never run here; loadmap is filled by hand below with one tile per unit of
        // z.
        RoadMapCreator creator = Creator(0);
        GameObject prefab = Tile("T", false);
        for (int i = 0; i < tiles; i++)
        {
            // Each clone sits at z = i and its spot child at local zero, so the spot's world z
            // equals the tile index that TileAt recovers.
            creator.loadmap.Add(((GameObject)Object.Instantiate(prefab, new Vector3(0, 0, i), Quaternion.identity)).GetComponent<Map>());
        }
        return Parking(creator, count, headTrail);
    }

    static void CreatMap(RoadMapCreator creator)
    {
        // CrearWorld is non-public, so it is looked up by name through reflection; GetMethod
        // returns null if no such method exists, and Invoke then throws.
        typeof(RoadMapCreator).GetMethod("CrearWorld", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(creator, null);
    }

    /// <summary>
    /// Rounds z to the nearest whole number, turning a point position from Road back into its tile
    /// index.
    /// </summary>
    static int TileAt(Vector3 p) { return Mathf.RoundToInt(p.z); }

    [Fact]
    public void CreatMapChainsTilesFromTheExitTables()
    {
        var up = new Vector2(0, 1);
        var right = new Vector2(1, 0);
        var left = new Vector2(-1, 0);
        // Every exit is up, right or left, and both tables hold an entry entering from each.
        // Straight tiles keep their direction; turns send up into right or left and right or left
        // back to up. A chain of five tiles therefore never reaches a direction without an entry.
        Tables(new[] { Data(up, up), Data(right, right), Data(left, left) },
            new[] { Data(up, right, left), Data(right, up), Data(left, up) });
        RoadMapCreator creator = Creator(5, Tile("Straight", false), Tile("Turn", true));
        LevelParkingAreaMaker parking = Parking(creator, 2, 0);

        CreatMap(creator);

        // Seven tiles: the start tile, the five from easyCount 5 and the end tile.
        Assert.Equal(7, creator.loadmap.Count);
        Assert.Contains("Turn", creator.mapsName);
        Near(Vector3.zero, creator.loadmap[0].transform.position);
        Vector3 at = Vector3.zero;
        Vector2 exit = up;
        // Walks the chain: each tile sits 130 units past the previous one along the previous exit,
        // starting with up from the start at the origin. The saved lists leave out the start, so
        // index i of mapsPosition, mapsName and mapsAnlge matches loadmap[i + 1].
        for (int i = 0; i < 5; i++)
        {
            Map tile = creator.loadmap[i + 1];
            at += new Vector3(exit.x, 0, exit.y) * 130f;
            Near(at, tile.transform.position);
            Near(at, creator.mapsPosition[i]);
            Assert.Equal(tile.name, creator.mapsName[i]);
            // The saved yaw is the heading of the tile's own exit, for example 90 for an exit of
            // (1, 0).
            Assert.Equal(Yaw(tile.outMapVec), creator.mapsAnlge[i].y, 2);
            exit = tile.outMapVec;
        }
        Near(at + new Vector3(exit.x, 0, exit.y) * 130f, creator.endMapPosition);
        // The best time is pinned at 65 for this five-tile level, and both requested passenger
        // points are placed during the build.
        Assert.Equal(65f, creator.BestTime);
        Assert.Equal(2, parking.passagerPointList.Count);
    }

    [Theory]
    [InlineData(1, 0, 270)]
    [InlineData(-1, 0, 90)]
    [InlineData(0, 1, 180)]
    [InlineData(0, -1, 0)]
    public void EndTileFacesTheLastExit(int x, int y, float angle)
    {
        // One straight tile enters from up and leaves along (x, y); it sits at (0, 0, 130) and the
        // end tile 130 further along that exit.
        Tables(new[] { Data(new Vector2(0, 1), new Vector2(x, y)) }, new MapData[0]);
        RoadMapCreator creator = Creator(1, Tile("Straight", false));

        CreatMap(creator);

        Near(new Vector3(x, 0, 1 + y) * 130f, creator.endMapPosition);
        // The end angle is the exit heading plus 180, wrapped: (1, 0) has yaw 90 and gives 270,
        // and (0, -1) has yaw 180 and gives 0, so the end tile faces back along the road.
        Assert.Equal(angle, creator.endMapAngle.y, 2);
    }

    [Fact]
    public void ExitTableUsesFirstMatchingEntryAndNoMatchKeepsRotation()
    {
        var up = new Vector2(0, 1);
        var right = new Vector2(1, 0);
        // Two turn entries enter from up; the first, leaving right, is the one taken.
        Tables(new[] { Data(up, up) }, new[] { Data(right, up), Data(up, right), Data(up, new Vector2(-1, 0)) });
        Map map = new GameObject("Turn").AddComponent<Map>();
        map.is90 = true;

        map.ChooseRotateRandom(up);
        // No entry enters from (0, -1), so this call leaves the exit and the yaw of 90 from the
        // first call in place.
        map.ChooseRotateRandom(new Vector2(0, -1));

        Assert.Equal(right, map.outMapVec);
        Assert.Equal(90f, map.transform.eulerAngles.y, 2);
    }

    [Fact]
    public void StartBuildsTheSavedLevel()
    {
        RoadMapCreator creator = Creator(0, Tile("Straight", false), Tile("Turn", true));
        // "Lost" has no registered prefab; Straight still lands at the third saved position, so a
        // name with no prefab is skipped without shifting the other lists.
        creator.mapsName.AddRange(new[] { "Turn", "Lost", "Straight" });
        creator.mapsPosition.AddRange(new[] { new Vector3(0, 0, 130), new Vector3(0, 0, 260), new Vector3(130, 0, 130) });
        creator.mapsAnlge.AddRange(new[] { new Vector3(0, 90, 0), Vector3.zero, new Vector3(0, 90, 0) });
        creator.endMapPosition = new Vector3(260, 0, 130);
        creator.endMapAngle = new Vector3(0, 270, 0);
        LevelParkingAreaMaker parking = Parking(creator, 0, 0);
        parking.passagerPointPositionList.AddRange(new[] { new Vector3(5, 0, 130), new Vector3(130, 0, 135) });
        parking.passagerPointRotationList.AddRange(new[] { Vector3.zero, new Vector3(0, 90, 0) });

        // One frame lets the level build from the saved lists set above.
        Frames(1);

        Map[] built = Object.FindObjectsOfType<Map>();
        // Saved tiles come first, then start and end, so this assertion relies on
        // FindObjectsOfType returning objects in creation order.
        Assert.Equal(new[] { "Turn(Clone)", "Straight(Clone)", "Start(Clone)", "End(Clone)" }, built.Select(m => m.name));
        Near(new Vector3(0, 0, 130), built[0].transform.position);
        Assert.Equal(90f, built[0].transform.eulerAngles.y, 2);
        Near(new Vector3(130, 0, 130), built[1].transform.position);
        Near(Vector3.zero, built[2].transform.position);
        Near(creator.endMapPosition, built[3].transform.position);
        Assert.Equal(270f, built[3].transform.eulerAngles.y, 2);
        // Points are rebuilt from the saved position and rotation lists, On and Off alternating,
        // even though passagerPointCount is 0.
        Assert.Equal(new[] { "On(Clone)", "Off(Clone)" }, parking.passagerPointList.Select(p => p.name));
        Near(new Vector3(130, 0, 135), parking.passagerPointList[1].transform.position);
    }

    [Theory]
    [InlineData(true, true, 2, 2)]
    [InlineData(true, false, 0, 0)]
    [InlineData(false, false, 0, 0)]
    public void AutoCreatBuildsOnceInAwakeOrStart(bool inAwake, bool auto, int afterAwake, int afterFrame)
    {
        // With easyCount 0 only the start and end tiles are built, the count of 2 checked below.
        RoadMapCreator creator = Creator(0);
        creator.createInAwake = inAwake;
        creator.autoCreat = auto;
        EngineHost.RegisterAsset("Level", creator.gameObject);

        // The clone runs Awake during Instantiate, so the count taken right after shows whether it
        // built in Awake; the frame after shows whether anything is built again.
        Object.Instantiate(creator.gameObject);
        int awoken = Object.FindObjectsOfType<Map>().Length;
        Frames(1);

        // With both flags set the level is built once, during Awake, and the frame adds nothing;
        // with autoCreat off nothing is built at all.
        Assert.Equal(afterAwake, awoken);
        Assert.Equal(afterFrame, Object.FindObjectsOfType<Map>().Length);
    }

    [Fact]
    public void PassengerPointsAlternateAndShowOneAtATime()
    {
        var listener = new GameObject("Listener").AddComponent<Listener>();
        NotificationCenter.DefaultCenter.AddObserver(listener, "LevelParkingAreaMade");
        LevelParkingAreaMaker parking = Road(5, 2, 1);

        // Two points are placed from five tiles with head and trail 1, and one notification is
        // posted for the build.
        parking.CreateWorldPassagerPoint();
        Assert.Equal(new[] { "On(Clone)", "Off(Clone)" }, parking.passagerPointList.Select(p => p.name));
        Assert.Equal(parking.passagerPointPositionList, parking.passagerPointList.Select(p => p.transform.position));
        Assert.Equal(new[] { "LevelParkingAreaMade" }, listener.got);

        parking.InitPassagerPointIndex();
        // Init shows only the first point. Each NextParkingArea hides the current point and shows
        // the next, and moving past the last leaves all of them hidden.
        Assert.Equal(new[] { true, false }, parking.passagerPointList.Select(p => p.activeSelf));
        parking.NextParkingArea();
        Assert.Equal(new[] { false, true }, parking.passagerPointList.Select(p => p.activeSelf));
        parking.NextParkingArea();
        Assert.Equal(new[] { false, false }, parking.passagerPointList.Select(p => p.activeSelf));
    }

    [Fact]
    public void InitShowsTheFirstPointAgainAfterAdvancing()
    {
        LevelParkingAreaMaker parking = Road(5, 2, 1);
        parking.CreateWorldPassagerPoint();
        parking.NextParkingArea();

        // Init goes back to the first point from any position, hiding the one that was shown.
        parking.InitPassagerPointIndex();

        Assert.Equal(new[] { true, false }, parking.passagerPointList.Select(p => p.activeSelf));
    }

    [Fact]
    public void PicksStrictlyIncreaseWithinOneIntervalInsideTheTrimmedEnds()
    {
        LevelParkingAreaMaker parking = Road(12, 4, 1);
        // Thirty seeds cover many random draws; each build replaces the previous lists, so the
        // count stays at 4.
        for (int seed = 0; seed < 30; seed++)
        {
            Random.InitState(seed);
            parking.CreateWorldPassagerPoint();

            // The asserted interval is 3 for twelve tiles and four points.
            Assert.Equal(3f, parking.pointIntarval);
            Assert.Equal(4, parking.passagerPointPositionList.Count);
            int last = 0;
            foreach (Vector3 p in parking.passagerPointPositionList)
            {
                // Each pick falls 1 to 3 tiles after the previous one, starting from tile 0, for
                // example 2, 5, 6, 9. Picks therefore strictly increase and never jump more than
                // one interval.
                Assert.InRange(TileAt(p), last + 1, last + 3);
                last = TileAt(p);
            }
            // With trail 1, tile 11 is never used.
            Assert.True(last <= 10);
        }
    }

    [Fact]
    public void PicksReachingTheEndEarlyStayInsideTheList()
    {
        // Seven tiles leave only tiles 1 to 5 after trimming. Four picks up to three tiles apart
        // could run past that, yet every pick stays inside and the count stays at 4.
        LevelParkingAreaMaker parking = Road(7, 4, 1);
        for (int seed = 0; seed < 30; seed++)
        {
            Random.InitState(seed);
            parking.CreateWorldPassagerPoint();

            Assert.Equal(4, parking.passagerPointPositionList.Count);
            Assert.All(parking.passagerPointPositionList, p => Assert.InRange(TileAt(p), 1, 5));
        }
    }

    [Fact]
    public void TooFewAreasLeaveTheLevelWithoutPoints()
    {
        LevelParkingAreaMaker parking = Road(5, 2, 1);
        parking.CreateWorldPassagerPoint();
        Assert.Equal(2, parking.passagerPointList.Count);

        // Dropping one tile leaves four, too few areas for two points. The rebuild clears both the
        // positions and the points made before.
        parking.roadMapCreator.loadmap.RemoveAt(4);
        parking.CreateWorldPassagerPoint();

        Assert.Empty(parking.passagerPointPositionList);
        Assert.Empty(parking.passagerPointList);
    }
}
