/*
 * Tests garage skin props, GDE data persistence, getting on and off vehicles, and the rider's
 * animation. Garage tests register prefabs and an ItemSkin as assets under paths, then check what
 * replaces a placeholder for a given level, skin index and density. Data tests work by reflection
 * across the generated data classes: they load a record by key, change every settable property,
 * and compare it with a fresh load to show that setters persist and resetters restore the file
 * defaults. Ride tests move a collider person and press keys, while rider tests build a bike Rig
 * and read Animator parameters, IK weights and bike flags after a set number of frames.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using DarkTonic.MasterAudio;
using GameDataEditor;
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>Garage skins, game data, getting on and off, the rider's animation.</summary>
public class RiderAndDataTests : WorldTest
{
    /// <summary>Hears RideCar / UnRideCar with whether the car was usable at that moment.</summary>
    class Listener : MonoBehaviour
    {
        /// <summary>
        /// The car may be null, in which case every notification is heard as ":off".
        /// </summary>
        public VehicleController car;
        public List<string> heard = new List<string>();
        public List<NotificationCenter.Notification> notes = new List<NotificationCenter.Notification>();

        void RideCar(NotificationCenter.Notification note) { Hear(note); }
        void UnRideCar(NotificationCenter.Notification note) { Hear(note); }

        void Hear(NotificationCenter.Notification note)
        {
            // isCanUse is read while the notification is delivered, so ":on" or ":off" shows
            // whether the car was enabled before or after the post.
            heard.Add(note.name + (car != null && car.isCanUse ? ":on" : ":off"));
            // The notes are kept so a test can check their data payload.
            notes.Add(note);
        }
    }

    static Listener Listen(VehicleController car)
    {
        var listener = new GameObject("Listener").AddComponent<Listener>();
        listener.car = car;
        NotificationCenter.DefaultCenter.AddObserver(listener, "RideCar");
        NotificationCenter.DefaultCenter.AddObserver(listener, "UnRideCar");
        return listener;
    }

    static Transform Child(Transform parent, string name, Vector3 localPosition)
    {
        var child = new GameObject(name).transform;
        // The parent is set before localPosition, so the position is relative to the parent.
        child.parent = parent;
        child.localPosition = localPosition;
        return child;
    }

    // ---- Garage skins ----

    static GameObject Prefab(string path, string name)
    {
        var prefab = new GameObject(name);
        // Registered under the path, so it can be loaded by that path.
        EngineHost.RegisterAsset(path, prefab);
        return prefab;
    }

    /// <summary>"Skin/Tree": member 0 gives a Pine at the given density, member 1 a Palm.</summary>
    static void RegisterTreeSkins(float density)
    {
        var skin = new GameObject("Tree").AddComponent<ItemSkin>();
        skin.skinList = new[]
        {
            new ItemSkinMember { density = density, skinList = new[] { Prefab("Props/Pine", "Pine") } },
            new ItemSkinMember { skinList = new[] { Prefab("Props/Palm", "Palm") } }
        };
        // The skin's object is registered as "Skin/Tree".
        EngineHost.RegisterAsset("Skin/Tree", skin.gameObject);
    }

    static Transform GarageWithPlaceholder(string level, int skinIndex, float density)
    {
        RegisterTreeSkins(density);
        // Loading the level first makes the current level Garage or Cover when ItemSkin runs.
        Application.LoadLevel(level);
        SceneChanger.index = skinIndex;
        var props = new GameObject("Props").transform;
        // The placeholder sits at (3,0,4) with scale 2, values the replacement is expected to
        // copy. Its ItemSkin has no members of its own.
        Transform tree = Child(props, "TreePlaceholder", new Vector3(3, 0, 4));
        tree.localScale = Vector3.one * 2;
        tree.gameObject.AddComponent<ItemSkin>();
        return props;
    }

    [Fact]
    public void GaragePlaceholderIsReplacedBySkinProp()
    {
        Transform props = GarageWithPlaceholder("Garage", 0, 1);
        Frames(1);
        // The placeholder is expected to be gone and only the clone left under Props.
        Assert.Equal(1, props.childCount);
        Transform pine = props.GetChild(0);
        Assert.Equal("Pine(Clone)", pine.name);
        Assert.True(pine.position == new Vector3(3, 0, 4));
        Assert.True(pine.localScale == Vector3.one * 2);
    }

    [Theory]
    [InlineData("Garage", 1, 1f, "Palm(Clone)")]     // the scene's skin index picks the member
    [InlineData("Garage", 0, 0f, null)]              // density 0: removed, nothing in its place
    [InlineData("Cover", 0, 1f, "TreePlaceholder")]  // outside the Garage nothing changes
    public void SkinFollowsSceneIndexDensityAndScene(string level, int skinIndex, float density, string left)
    {
        Transform props = GarageWithPlaceholder(level, skinIndex, density);
        Frames(1);
        Assert.Equal(left == null ? 0 : 1, props.childCount);
        if (left != null) Assert.Equal(left, props.GetChild(0).name);
    }

    // ---- game data ----

    [Fact]
    public void UserDataTakesSavedValuesOverDefaultsAndSavesChanges()
    {
        // Saved before the first GetUserData, so the stored 900 overrides the default money of
        // 500.
        PlayerPrefs.SetInt("UserData_money", 900);
        GDEUserDataData user = Main.Sington().GetUserData();
        Assert.Equal(900, user.money);
        Assert.Equal("Scene0", user.nowScene);
        // GetUserData returns the same object on every call.
        Assert.Same(user, Main.Sington().GetUserData());
        user.nowlevel = 2;
        // Each setter writes straight to PlayerPrefs under "UserData_<field>".
        Assert.Equal(2, PlayerPrefs.GetInt("UserData_nowlevel"));
    }

    static IGDEData Load(Type type, string key)
    {
        // The data class is created by reflection, so one test can cover every generated type.
        var data = (IGDEData)Activator.CreateInstance(type);
        Dictionary<string, object> dict;
        GDEDataManager.Get(key, out dict);
        // The record is loaded from the file defaults plus any saved values, so a reload reflects
        // what the setters stored.
        data.LoadFromDict(key, dict);
        return data;
    }

    static PropertyInfo[] Fields(Type type)
    {
        // Only properties with a public setter count as fields.
        return type.GetProperties().Where(p => p.GetSetMethod() != null).ToArray();
    }

    static void ChangeAll(IGDEData data, IGDEData defaults)
    {
        foreach (PropertyInfo p in Fields(data.GetType()))
        {
            object v = p.GetValue(defaults);
            // Every new value is derived from the default so that it always differs from it. A
            // bool is flipped, an int gets +7 (500 becomes 507), a float gets +0.5, and anything
            // else gets "x" appended.
            p.SetValue(data, v is bool b ? !b : v is int i ? i + 7 : v is float f ? f + 0.5f : (object)(v + "x"));
        }
    }

    static string Snapshot(IGDEData data)
    {
        // Joins "Name=value" pairs with "|", so two records compare as one string.
        return string.Join("|", Fields(data.GetType()).Select(p => p.Name + "=" + p.GetValue(data)));
    }

    [Theory]
    [InlineData(typeof(GDESceneDataData), "Scene1")]
    [InlineData(typeof(GDESheet1Data), "Level2")]
    [InlineData(typeof(GDETrashmasterData), "Trashmaster1")]
    [InlineData(typeof(GDEUserDataData), "UserData")]
    [InlineData(typeof(GDEItemData), "Item1")]
    public void SettersSaveEveryFieldAndResettersRestoreFileDefaults(Type type, string key)
    {
        // Called so the data is set up before Load reads it.
        Main.Sington();
        IGDEData defaults = Load(type, key), data = Load(type, key);
        foreach (PropertyInfo p in Fields(type))
        {
            // All fields are changed again on every pass, so only the field reset below holds its
            // default.
            ChangeAll(data, defaults);
            // A fresh load matching the changed object shows that every setter saved its value.
            Assert.Equal(Snapshot(data), Snapshot(Load(type, key)));
            type.GetMethod("Reset_" + p.Name).Invoke(data, null);
            Assert.Equal(p.GetValue(defaults), p.GetValue(data));
            // The reset must reach storage too, not just the in-memory object.
            Assert.Equal(p.GetValue(defaults), p.GetValue(Load(type, key)));
        }
        MethodInfo resetAll = type.GetMethod("ResetAll");
        if (resetAll == null) return;   // shop items have field resetters only
        ChangeAll(data, defaults);
        resetAll.Invoke(data, null);
        Assert.Equal(Snapshot(defaults), Snapshot(data));
        Assert.Equal(Snapshot(defaults), Snapshot(Load(type, key)));
    }

    [Fact]
    public void NowLevelDataIsTheLevelInFileOrderOrNullPastTheLast()
    {
        Main main = Main.Sington();
        // Levels come in file order: index 0 has Time 60 and index 2 has Time 100. Index 3, one
        // past the last, gives null.
        Assert.Equal(60f, main.GetNowLevelData(0).Time);
        Assert.Equal(100f, main.GetNowLevelData(2).Time);
        Assert.Null(main.GetNowLevelData(3));
    }

    // ---- get on and off ----

    static Component Triger(Type type, GameObject car)
    {
        Component triger = new GameObject("Triger").AddComponent(type);
        // Both trigger types expose a public field named car, set here by reflection.
        type.GetField("car").SetValue(triger, car);
        // The default box collider is 1 unit wide at the origin.
        triger.gameObject.AddComponent<BoxCollider>().isTrigger = true;
        return triger;
    }

    static GameObject Person(Vector3 position)
    {
        var person = new GameObject("Person");
        person.transform.position = position;
        person.AddComponent<BoxCollider>();
        // One frame lets the physics step register any overlap before the test acts.
        Frames(1);
        return person;
    }

    [Theory]
    [InlineData(typeof(RideTriger))]
    [InlineData(typeof(GoUpTriger))]
    public void KeysVAndCRideAndLeaveTheVehicle(Type type)
    {
        var car = new GameObject("Car").AddComponent<VehicleController>();
        Component triger = Triger(type, car.gameObject);
        Listener listener = Listen(car);
        // At x = 5 the person is outside the 1-unit trigger, so the first V press must do nothing.
        GameObject person = Person(new Vector3(5, 0, 0));
        EngineHost.PressKey(KeyCode.V);
        Frames(10);
        Assert.Empty(listener.heard);
        person.transform.position = Vector3.zero;
        Frames(1);
        EngineHost.PressKey(KeyCode.V);
        Frames(10);
        EngineHost.PressKey(KeyCode.C);
        Frames(10);
        // One Ride sound is expected for getting on and one for getting off.
        Assert.Equal(new[] { "Ride", "Ride" }, MasterAudio.PlayedSounds);
        // The car is enabled before RideCar is posted and disabled before UnRideCar is posted.
        Assert.Equal(new[] { "RideCar:on", "UnRideCar:off" }, listener.heard);
        // Both notifications carry the trigger under the key "RideCar".
        Assert.All(listener.notes, note => Assert.Same(triger, note.data["RideCar"]));
        Assert.False(car.isCanUse);
    }

    [Fact]
    public void RideWaitsForTheFadesDarkPoint()
    {
        var car = new GameObject("Car").AddComponent<VehicleController>();
        Triger(typeof(RideTriger), car.gameObject);
        Listener listener = Listen(car);
        Person(Vector3.zero);
        EngineHost.PressKey(KeyCode.V);
        // After 3 frames the sound has played but the car is not yet usable and nothing has been
        // posted. The ride is expected to finish within the next 5 frames.
        Frames(3);
        Assert.Equal(new[] { "Ride" }, MasterAudio.PlayedSounds);
        Assert.False(car.isCanUse);
        Assert.Empty(listener.heard);
        Frames(5);
        Assert.Equal(new[] { "RideCar:on" }, listener.heard);
    }

    [Fact]
    public void LeavingACarWithoutVehicleControllerStillPosts()
    {
        Triger(typeof(RideTriger), new GameObject("Car"));
        Listener listener = Listen(null);
        // No person is present and the car has no VehicleController, yet C is expected to post
        // UnRideCar.
        EngineHost.PressKey(KeyCode.C);
        Frames(10);
        Assert.Equal(new[] { "UnRideCar:off" }, listener.heard);
    }

    [Theory]
    [InlineData(typeof(RideTriger))]
    [InlineData(typeof(GoUpTriger))]
    public void HavePeopleFollowsTheTrigger(Type type)
    {
        Component triger = Triger(type, new GameObject("Car"));
        GameObject person = Person(Vector3.zero);
        FieldInfo havePeople = type.GetField("havePeople");
        // The flag turns on with an overlapping person and off one frame after the person leaves.
        Assert.True((bool)havePeople.GetValue(triger));
        person.transform.position = new Vector3(5, 0, 0);
        Frames(1);
        Assert.False((bool)havePeople.GetValue(triger));
    }

    // ---- the rider ----

    class Rig
    {
        public MotorDriverAnimator rider;
        public Animator driver;
        public AnimatorIKControl ik;
        public RMCRealisticMotorcycleController bike;
        public Transform seat, leftPedal;
    }

    static CurvySpline FootSpline(Transform parent)
    {
        // Four points, all at the spline's origin.
        CurvySpline spline = Child(parent, "FootSpline", Vector3.zero).gameObject.AddComponent<CurvySpline>();
        for (int i = 0; i < 4; i++) Child(spline.transform, "Point" + i, Vector3.zero);
        return spline;
    }

    /// <summary>A bike with a rider: driver Animator with hands and feet IK, foot splines, a left pedal.</summary>
    static Rig BuildRig(bool getOn)
    {
        var r = new Rig();
        var bike = new GameObject("Bike");
        bike.AddComponent<Rigidbody>();
        r.bike = bike.AddComponent<RMCRealisticMotorcycleController>();
        r.seat = Child(bike.transform, "Seat", new Vector3(0, 1, 0));
        r.leftPedal = Child(bike.transform, "LeftPedal", new Vector3(-0.3f, 0.3f, 0.2f));
        var driver = new GameObject("Driver");
        // The driver starts 2 units from the seat, so reaching the seat shows the get-on move ran.
        driver.transform.position = new Vector3(-2, 0, 0);
        r.driver = driver.AddComponent<Animator>();
        r.ik = driver.AddComponent<AnimatorIKControl>();
        r.ik.animator = r.driver;
        foreach (AvatarIKGoal goal in new[] { AvatarIKGoal.LeftHand, AvatarIKGoal.RightHand, AvatarIKGoal.LeftFoot, AvatarIKGoal.RightFoot })
            r.ik.iKConfigures.Add(new IKConfigure { targetIk = goal, targetTransform = Child(bike.transform, goal + "Target", Vector3.zero) });
        r.rider = Child(bike.transform, "Rider", Vector3.zero).gameObject.AddComponent<MotorDriverAnimator>();
        r.rider.targetMotorcycle = r.bike;
        r.rider.driver = r.driver;
        r.rider.animatorIKControl = r.ik;
        r.rider.footPositionSpline = new[] { FootSpline(r.rider.transform), FootSpline(r.rider.transform) };
        // Empty passenger paths, since the rig has no passenger.
        r.rider.passagerGetOnPath = r.rider.passagerGetOffPath = new CurvySpline[0];
        r.rider.leftFootDrivingPosition = r.leftPedal;
        // Without the get-on control, the rig starts already seated, as the engine and reverse
        // tests use it.
        if (getOn)
        {
            r.rider.driverGetOnControl = driver.AddComponent<MotorDriverGetOnAnimatorControl>();
            r.rider.driverGetOnEndTargetTransform = r.seat;
        }
        return r;
    }

    [Fact]
    public void RiderGetsOnStartsTheEngineAndRides()
    {
        Rig r = BuildRig(true);
        Frames(30);   // getting on takes the camera turn and half a second: 2.5 s
        Assert.True(r.driver.transform.position == r.seat.position);
        Assert.False(r.bike.engineStartSoundPlayed);
        Frames(45);   // engine start sound 2 s later, the running loop 2 s after that
        Assert.True(r.bike.engineSoundPlaying);
        Assert.False(r.bike.controlByOther);
        Assert.Equal(1, r.driver.GetIKPositionWeight(AvatarIKGoal.LeftHand));
        CrossPlatformInputManager.SetAxis("Vertical", 1);
        Frames(10);
        Assert.True(r.driver.GetBool("Driving"));
        // The GetFloat check allows 2 decimal places of error.
        Assert.Equal(108, r.driver.GetFloat("Speed"), 2);   // 30 m/s in km/h
        Assert.Equal(1, r.driver.GetIKPositionWeight(AvatarIKGoal.LeftFoot));
        // The left-foot IK target is expected to sit on the pedal, within 0.05.
        Assert.True(Vector3.Distance(r.leftPedal.position, r.ik.iKConfigures[2].targetTransform.position) < 0.05f);
        Assert.Equal(0, r.driver.GetLayerWeight(1));   // past fullStateSpeed the body bends
    }

    [Theory]
    [InlineData(1f, 45)]    // start sound 2 s after the 5 s start delay, the loop 2 s later
    [InlineData(0.05f, 6)]  // almost silent: the sounds are not waited for
    public void EngineStartsAfterItsDelays(float volume, int framesAfterStartDelay)
    {
        PersistentAudioSettings.MixerVolume = volume;
        Rig r = BuildRig(false);
        // 48 frames cover the start delay, so the engine must not have started yet.
        Frames(48);
        Assert.False(r.bike.engineStartSoundPlayed);
        Frames(framesAfterStartDelay);
        Assert.True(r.bike.engineSoundPlaying);
        Assert.False(r.bike.controlByOther);
    }

    [Fact]
    public void ReversingSetsTheParametersAndNarrowsTheLean()
    {
        Rig r = BuildRig(false);
        Frames(1);
        // The arguments are a throttle of -1 (reverse), a steer of 1 and false.
        r.bike.UpdateInputs(-1, 1, false);
        Frames(5);
        Assert.True(r.driver.GetBool("Reversing"));
        Assert.Equal(-108, r.driver.GetFloat("Speed"), 2);
        Assert.Equal(2, r.driver.GetFloat("CtrlDir"), 3);   // steer 1 eased to 1 + 1
        // While reversing, the lean limit narrows to the rider's minimum, and driving forward
        // restores 30.
        Assert.Equal(r.rider.minHorizontalLean, r.bike.chassisHorizontalLeanLerpMax);
        r.bike.UpdateInputs(1, 0, false);
        Frames(1);
        Assert.Equal(30, r.bike.chassisHorizontalLeanLerpMax);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void OutSideTurnsTheRiderIntoTheDeathState(bool useDoll)
    {
        Rig r = BuildRig(false);
        GameObject doll = Child(r.rider.transform, "Doll", Vector3.zero).gameObject;
        r.rider.dollDriver = doll;
        r.rider.useDollDriver = useDoll;
        Frames(1);
        r.bike.UpdateInputs(1, 0, false);
        Frames(1);
        // Posted with the bike as sender, as DeathTriger would do for the player.
        NotificationCenter.DefaultCenter.PostNotification(r.bike, "OutSide");
        Frames(1);
        Assert.True(r.rider.inDeathState);
        Assert.Equal(106, r.rider.currentSpeed, 2);   // eases to 0 at 20 per second while the bike runs on
        // A used doll is expected to end up active and unparented with the IK driver hidden.
        // Otherwise the doll is expected to be inactive and still attached while the driver stays
        // visible.
        Assert.Equal(useDoll, doll.activeSelf);
        Assert.Equal(useDoll, doll.transform.parent == null);
        Assert.Equal(!useDoll, r.ik.gameObject.activeSelf);
    }

    [Fact]
    public void DriverManTakesTurnPosesFromTheSteeringAxis()
    {
        Animator animator = new GameObject("Man").AddComponent<Animator>();
        animator.gameObject.AddComponent<DriverMan>();
        var poses = new List<string>();
        // Two frames per axis value let the animator enter the state. Even 0.0001 is expected to
        // give the right-turn pose, and only exactly 0 gives IdleDrive.
        foreach (float axis in new[] { 0.5f, -0.5f, 0.0001f, 0f })
        {
            CrossPlatformInputManager.SetAxis("Horizontal", axis);
            Frames(2);
            poses.Add(new[] { "DriveTurnRight", "DriveTurnLeft", "IdleDrive" }.First(n => animator.GetCurrentAnimatorStateInfo(0).IsName(n)));
        }
        Assert.Equal(new[] { "DriveTurnRight", "DriveTurnLeft", "DriveTurnRight", "IdleDrive" }, poses);
    }
}
