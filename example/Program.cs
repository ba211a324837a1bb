using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Plays one road level on the engine stand-in, doing only the engine's part: the level's prefabs
/// and scene objects, the editor's "CreatMap" menu, the V key, the throttle axis and the frames.
/// </summary>
public static class Program
{
    const float FrameTime = 0.1f;

    public static int Main()
    {
        Random.InitState(7);
        RegisterAssets();

        NotificationListener listener = new GameObject("Listener").AddComponent<NotificationListener>();
        foreach (string name in NotificationListener.Names)
        {
            NotificationCenter.DefaultCenter.AddObserver(listener, name);
        }

        // The level's scene objects.
        Light light = new GameObject("Directional light").AddComponent<Light>();
        float lightBefore = light.intensity = 0.5f;
        SceneChanger sceneChanger = BuildSceneChanger();
        RoadMapCreator road = BuildRoad();
        GameObject bike = BuildBike();

        // The editor's "CreatMap" context menu.
        ContextMenuItem(road, "CreatMap");

        // Point the bike at the end tile, let the rider step into its trigger, then press V to ride
        // and hold the throttle.
        Vector3 toEnd = road.endMapPosition - bike.transform.position;
        toEnd.y = 0;
        bike.transform.rotation = Quaternion.LookRotation(toEnd);
        EngineHost.RunFrame(FrameTime);
        EngineHost.PressKey(KeyCode.V);
        CrossPlatformInputManager.SetAxis("Vertical", 1);

        int frames = 0;
        while (!listener.heard.Contains("MissionComplete") && frames < 1000)
        {
            EngineHost.RunFrame(FrameTime);
            frames++;
        }

        Print("Tiles made (name, position, angles):");
        for (int i = 0; i < road.mapsName.Count; i++)
        {
            Print("  " + road.mapsName[i] + " at " + road.mapsPosition[i] + " angles " + road.mapsAnlge[i]);
        }
        Print("  start tile at " + road.startMapPosition + ", end tile at " + road.endMapPosition + " angles " + road.endMapAngle);
        Print("Best time: " + road.BestTime + " s");
        Print("Passenger points:");
        foreach (GameObject point in road.levelParkingAreaMaker.passagerPointList)
        {
            Print("  " + point.name + " at " + point.transform.position);
        }
        Print("Scene " + sceneChanger.data.sceneName + ": Directional light " + lightBefore + " -> " + light.intensity
            + ", road texture " + sceneChanger.road.mainTexture.name + ", item skin " + SceneChanger.index);
        Print("Ride: in use " + bike.GetComponent<VehicleController>().isCanUse + ", bike at " + bike.transform.position
            + " after " + frames + " frames (" + Time.time.ToString("0.0") + " s)");
        Print("Notifications heard: " + string.Join(", ", listener.heard));

        bool completed = listener.heard.Contains("MissionComplete");
        Print(completed ? "Mission complete." : "The bike did not reach the end tile.");
        return completed ? 0 : 1;
    }

    /// <summary>Runs a script's [ContextMenu] item by its label, as the editor's menu does.</summary>
    static void ContextMenuItem(MonoBehaviour script, string label)
    {
        foreach (MethodInfo method in script.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            ContextMenu item = method.GetCustomAttribute<ContextMenu>();
            if (item != null && item.menuItem == label)
            {
                method.Invoke(script, null);
            }
        }
    }

    static void Print(string line)
    {
        System.Console.WriteLine(line);
    }

    /// <summary>What Resources.Load finds: the tiles, the exit tables, the areas and the scene textures.</summary>
    static void RegisterAssets()
    {
        Tile("Maps/StraightRoad", true, false, false);
        Tile("Maps/CornerRoad", false, true, true);
        Tile("Maps/StartRoad", false, false, false);
        GameObject end = Tile("Maps/EndRoad", false, false, false);
        end.AddComponent<EndTriger>();
        BoxCollider finish = end.AddComponent<BoxCollider>();
        finish.isTrigger = true;
        finish.size = new Vector3(100, 20, 100);

        // A straight tile keeps its heading: yaw 0 goes on +y, 90 on +x, 270 on -x.
        Vector2 up = new Vector2(0, 1), right = new Vector2(1, 0), left = new Vector2(-1, 0);
        ExitTable("RoadMapData/0Road",
            Exits(up, new float[] { 0 }, up),
            Exits(right, new float[] { 90 }, right),
            Exits(left, new float[] { 270 }, left));
        // A corner entering +y turns to +x (yaw 0) or -x (yaw 90); sideways it turns back to +y.
        ExitTable("RoadMapData/90Road",
            Exits(up, new float[] { 0, 90 }, right, left),
            Exits(right, new float[] { 180 }, up),
            Exits(left, new float[] { 270 }, up));

        Prefab("Areas/GetOnArea");
        Prefab("Areas/GetOffArea");

        foreach (string kind in new[] { "road", "cliff", "two", "ground", "bottom" })
        {
            EngineHost.RegisterAsset("Textures/" + kind + "0", new Texture2D(256, 256) { name = kind + "0" });
        }
    }

    /// <summary>A prefab: made, registered (so it leaves the scene and gets no messages), then filled.</summary>
    static GameObject Prefab(string path, params Vector3[] children)
    {
        GameObject go = new GameObject(path.Substring(path.LastIndexOf('/') + 1));
        for (int i = 0; i < children.Length; i++)
        {
            Transform child = new GameObject("ParkingSpot" + i).transform;
            child.parent = go.transform;
            child.localPosition = children[i];
        }
        EngineHost.RegisterAsset(path, go);
        return go;
    }

    static GameObject Tile(string path, bool easy, bool medium, bool is90)
    {
        bool road = easy || medium;
        GameObject go = road ? Prefab(path, new Vector3(-6, 0, -30), new Vector3(6, 0, 30)) : Prefab(path);
        Map map = go.AddComponent<Map>();
        map.easy = easy;
        map.medium = medium;
        map.is90 = is90;
        if (road)
        {
            ParkingAreaMaker spots = go.AddComponent<ParkingAreaMaker>();
            for (int i = 0; i < go.transform.childCount; i++)
            {
                spots.parkingAreaList.Add(go.transform.GetChild(i));
            }
        }
        return go;
    }

    static void ExitTable(string path, params MapData[] entries)
    {
        Prefab(path).AddComponent<Map>().mapDatas = entries;
    }

    /// <summary>An entry direction with its exits: outRotate[i] is the yaw that leads to outMap[i].</summary>
    static MapData Exits(Vector2 inMap, float[] yaws, params Vector2[] exits)
    {
        return new MapData { inMap = inMap, outRotate = yaws, outMap = exits };
    }

    /// <summary>Built inactive and filled first, so its Awake sees its materials, as in a loaded scene.</summary>
    static SceneChanger BuildSceneChanger()
    {
        GameObject go = new GameObject("SceneChanger");
        go.SetActive(false);
        SceneChanger changer = go.AddComponent<SceneChanger>();
        changer.road = new Material(Shader.Find("Standard")) { name = "Road" };
        changer.cliff = new Material(Shader.Find("Standard")) { name = "Cliff" };
        changer.two = new Material(Shader.Find("Standard")) { name = "TwoSide" };
        changer.ground = new Material(Shader.Find("Standard")) { name = "Ground" };
        changer.bottom = new Material(Shader.Find("Standard")) { name = "Bottom" };
        go.SetActive(true);
        return changer;
    }

    static RoadMapCreator BuildRoad()
    {
        GameObject go = new GameObject("Road");
        RoadMapCreator creator = go.AddComponent<RoadMapCreator>();
        creator.autoCreat = false;
        creator.maps = new[] { (GameObject)Resources.Load("Maps/StraightRoad"), (GameObject)Resources.Load("Maps/CornerRoad") };
        creator.startMap = (GameObject)Resources.Load("Maps/StartRoad");
        creator.endMap = (GameObject)Resources.Load("Maps/EndRoad");
        creator.easyCount = 4;
        creator.mediumCount = 3;

        LevelParkingAreaMaker parking = go.AddComponent<LevelParkingAreaMaker>();
        parking.getOnAreaPrefab = (GameObject)Resources.Load("Areas/GetOnArea");
        parking.getOffAreaPrefab = (GameObject)Resources.Load("Areas/GetOffArea");
        parking.passagerPointCount = 4;
        parking.passagerPointHeadOffset = 1;
        parking.passagerPointTrailOffset = 1;
        return creator;
    }

    static GameObject BuildBike()
    {
        GameObject bike = new GameObject("Bike") { tag = "Player" };
        bike.transform.position = new Vector3(0, 0.5f, 0);
        bike.AddComponent<BoxCollider>().size = new Vector3(1, 1, 2);
        bike.AddComponent<Rigidbody>();
        bike.AddComponent<VehicleController>().maxSpeed = 40;
        bike.AddComponent<RideTriger>().car = bike;
        // The rider stands by the bike; its trigger lets the bike's RideTriger see someone there.
        new GameObject("Rider").AddComponent<BoxCollider>().isTrigger = true;
        return bike;
    }
}

/// <summary>Records the game notifications it hears, in order.</summary>
public class NotificationListener : MonoBehaviour
{
    public static readonly string[] Names = { "RideCar", "LevelParkingAreaMade", "MissionComplete" };

    public List<string> heard = new List<string>();

    void RideCar(NotificationCenter.Notification note) { Heard(note); }

    void LevelParkingAreaMade(NotificationCenter.Notification note) { Heard(note); }

    void MissionComplete(NotificationCenter.Notification note) { Heard(note); }

    void Heard(NotificationCenter.Notification note)
    {
        heard.Add(note.name);
        System.Console.WriteLine("Heard " + note.name + " from " + note.sender.name);
    }
}
