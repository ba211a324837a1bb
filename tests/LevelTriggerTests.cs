/*
 * Tests level dressing and trigger volumes by building plain GameObjects, stepping frames with
 * WorldTest and then checking materials, lights, child activity or the notifications posted.
 * Notifications are caught by a Listener whose handler methods are named after them, registered
 * through NotificationCenter.DefaultCenter. Box gives every trigger test the same 2x2x2 collider,
 * so overlap depends only on where boxes are placed. Materials carry a texture named after their
 * part and skin, so a check on mainTexture.name shows which set ended up in which slot.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Dressing the level for the chosen scene, and the level's trigger volumes.
/// </summary>
public class LevelTriggerTests : WorldTest
{
    /// <summary>
    /// Each handler is named after the notification it records, so every name passed to Listen must
    /// match one of these methods. The strings in got are what the tests compare.
    /// </summary>
    class Listener : MonoBehaviour
    {
        public List<string> got = new List<string>();
        void OutSide(NotificationCenter.Notification n) { got.Add(n.name); }
        void MissionComplete(NotificationCenter.Notification n) { got.Add(n.name); }
        /// <summary>
        /// Adds the sender's name, so a test can see which object posted.
        /// </summary>
        void SetStartPoint(NotificationCenter.Notification n) { got.Add(n.name + " " + n.sender.name); }
        /// <summary>
        /// Casts the sender to GoodTriger, so only a GoodTriger may post GoodChange to this
        /// listener. The recorded number is the count after the change.
        /// </summary>
        void GoodChange(NotificationCenter.Notification n) { got.Add(n.name + " " + ((GoodTriger)n.sender).totleGoods); }
    }

    static Listener Listen(params string[] names)
    {
        var listener = new GameObject("Listener").AddComponent<Listener>();
        foreach (string name in names)
        {
            // One registration per name, all on the same listener.
            NotificationCenter.DefaultCenter.AddObserver(listener, name);
        }
        return listener;
    }

    /// <summary>
    /// Each box is 2 units on a side, so two boxes overlap when their centres are less than 2 apart
    /// on every axis. For example, (0,0,0) and (1,1,1) overlap, but (0,0,0) and (10,0,0) do not.
    /// The tag is set before any component is added.
    /// </summary>
    static BoxCollider Box(string name, Vector3 at, bool trigger = false, string tag = "Untagged")
    {
        var go = new GameObject(name) { tag = tag };
        go.transform.position = at;
        BoxCollider box = go.AddComponent<BoxCollider>();
        box.size = new Vector3(2, 2, 2);
        box.isTrigger = trigger;
        return box;
    }

    static Material Mat(string texture)
    {
        var material = new Material(Shader.Find("Diffuse"));
        // The 1x1 texture only carries a name, which encodes the part and the skin.
        material.SetTexture("_MainTex", new Texture2D(1, 1) { name = texture });
        return material;
    }

    static SceneMaterials Set(string skin)
    {
        // Set("B") yields the texture names roadB, twoB, groundB, cliffB, treeB and palmB.
        return new SceneMaterials
        {
            road = Mat("road" + skin), roadTwoSide = Mat("two" + skin), ground = Mat("ground" + skin),
            cliffs = new[] { Mat("cliff" + skin) }, trees = new[] { Mat("tree" + skin), Mat("palm" + skin) },
        };
    }

    /// <summary>A SceneChanger set up before its Awake, as in a scene, with the scene's light.</summary>
    static SceneChanger Changer(System.Action<SceneChanger> setUp)
    {
        // The light starts at 0.2 so the tests can see it overwritten, with 0.6 for a chosen set
        // or 1 without one.
        new GameObject("Directional light").AddComponent<Light>().intensity = 0.2f;
        var go = new GameObject("SceneChanger");
        // AddComponent on an inactive object delays Awake until activation, so setUp fills the
        // fields before Awake reads them.
        go.SetActive(false);
        SceneChanger changer = go.AddComponent<SceneChanger>();
        setUp(changer);
        go.SetActive(true);
        return changer;
    }

    static Map VariantTile()
    {
        var go = new GameObject("Tile");
        // The four children named 0 to 3 are the tile's variants, created before Map is added.
        foreach (string child in new[] { "0", "1", "2", "3" })
        {
            new GameObject(child).transform.parent = go.transform;
        }
        return go.AddComponent<Map>();
    }

    static bool[] Variants(Map tile)
    {
        // Active flags of the first four children, in child order.
        return Enumerable.Range(0, 4).Select(i => tile.transform.GetChild(i).gameObject.activeSelf).ToArray();
    }

    [Fact]
    public void ChosenSceneDressesMaterialsLightAndTileVariants()
    {
        Main.Sington().GetUserData().nowScene = "Scene1";
        Map tile = VariantTile();
        // Slot 0 ("Live") is the one expected to be overwritten; sets A and B are the candidates.
        SceneChanger changer = Changer(c => c.usedmaterials = new[] { Set("Live"), Set("A"), Set("B") });

        Frames(1);

        // With Scene1 chosen, slot 0 is expected to hold set 2's (skin B's) textures, the light is
        // expected at 0.6, and only variant 1 is expected to stay active.
        SceneMaterials live = changer.usedmaterials[0];
        Assert.Equal(new[] { "roadB", "twoB", "groundB", "cliffB", "treeB", "palmB" },
            new[] { live.road, live.roadTwoSide, live.ground, live.cliffs[0], live.trees[0], live.trees[1] }.Select(m => m.mainTexture.name));
        Assert.Equal(0.6f, GameObject.Find("Directional light").GetComponent<Light>().intensity);
        Assert.Equal(new[] { false, true, false, false }, Variants(tile));
    }

    [Fact]
    public void WithoutMaterialSetsTexturesComeFromTheSceneData()
    {
        string[] parts = { "road", "cliff", "two", "ground", "bottom" };
        foreach (string part in parts)
        {
            // The textures are registered under "Textures/<part>0", the paths expected for the
            // default scene's index 0.
            EngineHost.RegisterAsset("Textures/" + part + "0", new Texture2D(1, 1) { name = part + "0" });
        }

        SceneChanger changer = Changer(c =>
        {
            c.road = Mat("");
            c.cliff = Mat("");
            c.two = Mat("");
            c.ground = Mat("");
            c.bottom = Mat("");
        });

        // No frame is stepped, so these results must come from Awake running at activation.
        Assert.Equal(parts.Select(p => p + "0"),
            new[] { changer.road, changer.cliff, changer.two, changer.ground, changer.bottom }.Select(m => m.mainTexture.name));
        Assert.Equal(1f, GameObject.Find("Directional light").GetComponent<Light>().intensity);
        Assert.Equal(0, SceneChanger.index);
    }

    [Theory]
    [InlineData(0)]
    [InlineData(2)]
    [InlineData(3)]
    public void TileKeepsOnlyTheVariantOfTheSkinIndex(int index)
    {
        // The static index is set before the Map exists. No case uses 1, so the plain tile's child
        // named "1" would be hidden if a tile without four variants were handled like one.
        SceneChanger.index = index;
        Map tile = VariantTile();
        Map plain = new GameObject("Plain").AddComponent<Map>();
        new GameObject("1").transform.parent = plain.transform;

        Frames(1);

        // Only the child at the index is expected to stay active, for example index 2 gives false,
        // false, true, false.
        Assert.Equal(Enumerable.Range(0, 4).Select(i => i == index), Variants(tile));
        Assert.True(plain.transform.GetChild(0).gameObject.activeSelf);
    }

    [Fact]
    public void EndTriggerPostsMissionCompleteOnce()
    {
        Listener listener = Listen("MissionComplete");
        // The end box is a trigger at z = 10. The bike is solid, tagged Player and carries the
        // Rigidbody.
        Box("End", new Vector3(0, 0, 10), true).gameObject.AddComponent<EndTriger>();
        BoxCollider bike = Box("Bike", Vector3.zero, false, "Player");
        Rigidbody body = bike.gameObject.AddComponent<Rigidbody>();
        body.velocity = new Vector3(0, 0, 20);

        Frames(15);
        // Reversing sends the bike back through the end box, so it enters twice, yet exactly one
        // MissionComplete is expected.
        body.velocity = -body.velocity;
        Frames(15);

        Assert.Equal(new[] { "MissionComplete" }, listener.got);
    }

    [Fact]
    public void DeathTriggerHidesItselfAndPostsOutSideOnlyForThePlayer()
    {
        Listener listener = Listen("OutSide");
        // The death box is created solid and visible. The asserts expect DeathTriger to make it a
        // trigger and to disable its renderer.
        BoxCollider death = Box("Death", Vector3.zero);
        MeshRenderer mesh = death.gameObject.AddComponent<MeshRenderer>();
        death.gameObject.AddComponent<DeathTriger>();
        // The untagged rock overlaps the death box too, but only the Player-tagged bike may
        // produce OutSide.
        Box("Rock", Vector3.zero);
        Box("Bike", Vector3.one, false, "Player");

        Frames(2);

        Assert.True(death.isTrigger);
        Assert.False(mesh.enabled);
        Assert.Equal(new[] { "OutSide" }, listener.got);
    }

    [Fact]
    public void GoodTriggerCountsGoodsInAndOut()
    {
        Listener listener = Listen("GoodChange");
        var truck = new GameObject("Truck");
        // The bed trigger and the first good both hang under the truck, and the first good is
        // preloaded into goods.
        BoxCollider bed = Box("Bed", Vector3.zero, true);
        bed.transform.parent = truck.transform;
        GoodTriger goods = bed.gameObject.AddComponent<GoodTriger>();
        BoxCollider first = Box("good", Vector3.zero);
        first.transform.parent = truck.transform;
        goods.goods = new[] { first.transform };

        Frames(1);
        // Only the box named "good" raises the count, to 2. The rock, also untagged, differs only
        // by name and is expected to change nothing.
        Box("good", new Vector3(0, 1, 0));
        Box("rock", new Vector3(1, 0, 0));
        Frames(1);
        // Moving the first good out of the bed drops the count back to 1, and the good is expected
        // to be unparented from the truck.
        first.transform.position = new Vector3(10, 0, 0);
        Frames(1);

        Assert.Null(first.transform.parent);
        Assert.Equal(new[] { "GoodChange 1", "GoodChange 2", "GoodChange 1" }, listener.got);
    }

    [Fact]
    public void StartPointPostsSetStartPointInAwake()
    {
        Listener listener = Listen("SetStartPoint");

        // No frame is stepped, because the object is active and Awake runs inside AddComponent.
        new GameObject("Spawn").AddComponent<StartPoint>();

        Assert.Equal(new[] { "SetStartPoint Spawn" }, listener.got);
    }

    [Fact]
    public void OverlappingRoadPointTakesTheOtherOnesNextOnlyWhenItHasNone()
    {
        RoadPoint far = new GameObject("Far").AddComponent<RoadPoint>();
        RoadPoint other = new GameObject("Other").AddComponent<RoadPoint>();
        // Points 0 and 1 overlap, and points 2 and 3 overlap. The far pair is 50 units from the
        // near pair, so they never touch.
        RoadPoint[] points = new[] { Vector3.zero, Vector3.one, new Vector3(50, 0, 0), new Vector3(51, 0, 0) }
            .Select(at => Box("Point", at, true).gameObject.AddComponent<RoadPoint>()).ToArray();
        points[1].next = far;
        points[2].next = other;
        points[3].next = far;

        Frames(1);

        // Point 0 had no next, so it takes far from point 1. Point 2 already had other, so it
        // keeps it even though point 3 points at far.
        Assert.Same(far, points[0].next);
        Assert.Same(other, points[2].next);
    }
}
