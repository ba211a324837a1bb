/*
 * Drives camera, HUD and loading-screen behaviours through simulated frames and checks the poses,
 * UI values and scenes they produce. Each test builds its objects in code, fills the fields the
 * components read, advances with Frames and then asserts. Several tests set TimeManager.scale to 0
 * or 0.1 to show which behaviours run on real rather than scaled time. Clicks are injected through
 * EngineHost.PressMouseButton, and scene changes are watched through Application.loadedLevelName
 * and SceneManager.sceneLoaded. Small helpers build gauges, digit fonts and loading bars, and
 * FramesUntil polls a condition frame by frame.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.CrossPlatformInput;
using Xunit;

/// <summary>Cameras, the in-game HUD, the loading screen.</summary>
public class CameraHudLoadingTests : WorldTest
{
    /// <summary>
    /// Compares by the angle between rotations, so two Euler triples that name the same orientation
    /// still pass. The 0.05 degree margin absorbs float error.
    /// </summary>
    static void Near(Quaternion expected, Quaternion actual)
    {
        Assert.True(Quaternion.Angle(expected, actual) < 0.05f, "expected " + expected.eulerAngles + ", was " + actual.eulerAngles);
    }

    static RectTransform Rect(string name)
    {
        // Naming RectTransform as a component type makes the object's transform a RectTransform,
        // which the cast relies on.
        return (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
    }

    /// <summary>Runs frames until done holds; false when it never does within max frames.</summary>
    static bool FramesUntil(Func<bool> done, int max = 100)
    {
        // The condition is tested before each frame, so one that is already true runs no frames.
        // After max frames it is tested once more and that result is returned; with max 5, at most
        // five frames run.
        for (int i = 0; i < max && !done(); i++) Frames(1);
        return done();
    }

    // ---- cameras ----

    [Fact]
    public void FollowCameraSpinsOnRealTimeInItsRotationView()
    {
        var camera = new GameObject("Camera");
        SmoothFollow follow = camera.AddComponent<SmoothFollow>();
        follow.target = new GameObject("Bike").transform;
        follow.cameraName = "RotationCamera";
        FollowCameraRotation rotation = camera.AddComponent<FollowCameraRotation>();
        rotation.targetSmoothFollowCamera = follow;
        // Scale 0 stops game time, so any turning seen in these frames comes from real time.
        TimeManager.scale = 0;
        Frames(21);   // 90 degrees a real second; each frame places the camera at the angle reached before it
        // (0, 5, 10) is the behind-the-bike position (0, 5, -10) turned 180 degrees about the
        // bike.
        Near(new Vector3(0, 5, 10), camera.transform.position);
        follow.cameraName = "Normal";
        TimeManager.scale = 1;
        Frames(60);
        // Leaving the rotation view brings the offset back to 0, even with game time running
        // again.
        Assert.Equal(0, rotation.currentAngleOffset);
        Near(new Vector3(0, 5, -10), camera.transform.position);   // back behind the bike
    }

    [Fact]
    public void ShowCarInfoTweensTheMainCameraToItsStoredPose()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var info = new GameObject("CarInfo");
        // Kept inactive until the target pose is filled in; turning it on starts the move.
        info.SetActive(false);
        ShowCarCameraInfo show = info.AddComponent<ShowCarCameraInfo>();
        show.targetPosition = new Vector3(1, 2, -6);
        show.targetRotation = new Vector3(10, 180, 0);
        info.SetActive(true);
        Frames(2);
        // Still more than 0.5 away after two frames shows the camera is moved over several frames,
        // not set at once. Eight frames in all reach the stored pose.
        Assert.True(Vector3.Distance(show.targetPosition, camera.transform.position) > 0.5f);
        Frames(6);
        Near(show.targetPosition, camera.transform.position);
        Near(Quaternion.Euler(10, 180, 0), camera.transform.rotation);
    }

    [Fact]
    public void FirstViewKeepsTheRootsHeadingWithItsOffset()
    {
        var root = new GameObject("Bike").transform;
        var head = new GameObject("Head").transform;
        head.parent = root;
        head.localRotation = Quaternion.Euler(0, 0, 40);
        head.gameObject.AddComponent<MotorDriverFirstView>().targetRotationOffset = new Vector3(10, 0, 0);
        // Two headings show the yaw is followed every frame, not fixed at the first one.
        foreach (float yaw in new[] { 30f, 120f })
        {
            root.rotation = Quaternion.Euler(0, yaw, 20);   // the bike leans; the view does not
            Frames(1);
            // Only the bike's yaw is kept. Its 20-degree lean and the head's own 40-degree roll
            // are dropped, and the 10-degree pitch offset is added.
            Near(Quaternion.Euler(10, yaw, 0), head.rotation);
        }
    }

    [Fact]
    public void WheelMeshFollowsItsCollider()
    {
        WheelCollider wheel = new GameObject("WheelCollider").AddComponent<WheelCollider>();
        var mesh = new GameObject("WheelMesh");
        mesh.AddComponent<WheelFollow>().wheel = wheel;
        wheel.transform.position = new Vector3(1, 0.4f, 2);
        wheel.transform.rotation = Quaternion.Euler(30, 0, 0);
        // One frame is enough for the mesh to copy both the collider's world position and its
        // rotation.
        Frames(1);
        Near(wheel.transform.position, mesh.transform.position);
        Near(wheel.transform.rotation, mesh.transform.rotation);
    }

    // ---- HUD ----

    static SpeedInfo Gauge()
    {
        var gauge = new GameObject("Speed").AddComponent<SpeedInfo>();
        gauge.fillSlot = new GameObject("Fill").AddComponent<Image>();
        gauge.pointer = Rect("Needle");
        // The needle runs from 90 to -150 over the speed range. At half speed that is 90 + (-150 -
        // 90) × 0.5 = -30, as the next test expects.
        gauge.pointerRotationLimit = new Vector2(90, -150);
        gauge.fillSpeed = 2;
        return gauge;
    }

    [Fact]
    public void GaugeFillsAndTurnsTheNeedleToTheSpeed()
    {
        SpeedInfo gauge = Gauge();
        gauge.SetSpeed(7.5f);   // half of maxSpeed 15
        Frames(5);
        Assert.Equal(0.5f, gauge.fillSlot.fillAmount, 4);
        Near(Quaternion.Euler(0, 0, -30), gauge.pointer.localRotation);
    }

    [Fact]
    public void GaugeTruncatesSpeedAndPinsTheNeedleAtItsLimit()
    {
        SpeedInfo gauge = Gauge();
        gauge.SetSpeed(7.4567f);
        // Speed keeps two decimals by cutting, so 7.4567 becomes 7.45.
        Assert.Equal(7.45f, gauge.currentSpeed);
        Assert.Equal(0.496f, gauge.targetFillAmount);   // 0.49666… cut, not rounded
        // 45 is three times maxSpeed 15, yet the fill stops at 1 and the needle at its -150 limit.
        gauge.SetSpeed(45);
        Frames(20);
        Assert.Equal(1, gauge.fillSlot.fillAmount);
        Near(Quaternion.Euler(0, 0, -150), gauge.pointer.localRotation);
    }

    [Fact]
    public void GaugeDrainsOnRealTimeWhileTimeIsNearlyStopped()
    {
        SpeedInfo gauge = Gauge();
        gauge.SetSpeed(15);
        Frames(10);
        // At a scale of 0.1, scaled time would drain the gauge ten times slower. Emptying in five
        // frames shows the drain runs on real time.
        TimeManager.scale = 0.1f;
        Frames(5);
        Assert.Equal(0, gauge.fillSlot.fillAmount, 4);   // fillSpeed 2 a real second
    }

    [Fact]
    public void GearButtonSetsTheAxisAndHighlightsItsImage()
    {
        var gear = new GameObject("Gear");
        AxisTouchButton button = gear.AddComponent<AxisTouchButton>();
        button.axisName = "Vertical";
        button.axisValue = -1;
        DirCtrl dir = gear.AddComponent<DirCtrl>();
        dir.button = button;
        dir.dButton = new GameObject("D").AddComponent<Image>();
        dir.rButton = new GameObject("R").AddComponent<Image>();
        var grey = new Color(0.5f, 0.5f, 0.5f, 1);
        // The first frame sets axisValue back to 1 and greys R, whatever axisValue was given
        // above.
        Frames(1);
        Assert.Equal(1, button.axisValue);
        Assert.Equal(grey, dir.rButton.color);
        // After OnDown, the pointer press writes -1 to the Vertical axis, and the R and D images
        // swap which one is grey.
        dir.OnDown();
        button.OnPointerDown();
        Frames(1);
        Assert.Equal(-1, CrossPlatformInputManager.GetAxis("Vertical"));
        Assert.Equal(Color.white, dir.rButton.color);
        Assert.Equal(grey, dir.dButton.color);
    }

    /// <summary>Digit sprites named "0".."9", (10 + digit) pixels wide; slots 20 wide, each holding its Image on a child.</summary>
    static ImageNumberFont NumberFont(int slots)
    {
        // Each sprite is named after its digit so Shown can read it back. Widths of 10 to 19
        // pixels let a slot's size show which digit it holds.
        var data = new GameObject("Digits").AddComponent<ImageNumberFontData>();
        for (int d = 0; d < 10; d++)
        {
            Sprite sprite = Sprite.Create(new Texture2D(32, 32), new Rect(0, 0, 10 + d, 24), Vector2.zero);
            sprite.name = d.ToString();
            data.fontChars.Add(new ImageNumberFontChar { source = sprite });
        }
        var font = new GameObject("Number").AddComponent<ImageNumberFont>();
        font.fontData = data;
        for (int i = 0; i < slots; i++)
        {
            var slot = new GameObject("Slot");
            slot.transform.parent = font.transform;
            slot.AddComponent<LayoutElement>().minWidth = 20;
            new GameObject("Image").AddComponent<Image>().transform.parent = slot.transform;
        }
        // Runs after every slot and its child Image exist, so it has all of them to collect.
        font.GetItems();
        return font;
    }

    /// <summary>Each slot: '.' when hidden, else its sprite's digit.</summary>
    static string Shown(ImageNumberFont font)
    {
        // Hidden slots are inactive objects shown as '.'. So "...42" means the first three slots
        // are hidden and the last two hold 4 and 2.
        return string.Concat(font.elements.Select((e, i) => e.activeSelf ? font.elementImages[i].sprite.name : "."));
    }

    [Fact]
    public void NumberIsDrawnRightAlignedFromDigitSprites()
    {
        ImageNumberFont font = NumberFont(5);
        font.limitWidth = 30;
        // Writing five digits first shows that slots used by a longer number are hidden again for
        // a shorter one.
        font.SetText("12345");
        font.SetText("42");
        Assert.Equal("...42", Shown(font));
        // Slot 3 holds the 4, whose sprite is 10 + 4 = 14 by 24 pixels, so the image takes its
        // sprite's native size.
        Assert.Equal(new Vector2(14, 24), font.elementImages[3].rectTransform.sizeDelta);
        Near(Vector3.one * 0.75f, font.transform.localScale);   // two 20-wide digits in 30
    }

    /// <summary>
    /// With five slots, a number filled from the left takes the first slots. With trimHead, leading
    /// zeros are hidden, but "000" still keeps one 0. Without trimHead, "00420" shows every digit.
    /// </summary>
    [Theory]
    [InlineData("42", false, true, "42...")]
    [InlineData("0042", true, true, "...42")]   // leading zeros hidden
    [InlineData("000", true, true, "....0")]   // but never the last digit
    [InlineData("00420", true, false, "00420")]
    public void NumberFillsFromItsSideAndTrimsLeadingZeros(string text, bool fromRight, bool trimHead, string shown)
    {
        ImageNumberFont font = NumberFont(5);
        font.fillinfoFromRight = fromRight;
        font.trimHead = trimHead;
        font.SetText(text);
        Assert.Equal(shown, Shown(font));
    }

    [Fact]
    public void TipPausesTimeUntilAClickAfterOneSecond()
    {
        Tip tip = new GameObject("Tip").AddComponent<Tip>();
        // The test expects a click after five frames to fall inside the first second, and one
        // after twelve frames to fall outside it.
        Frames(5);
        Assert.Equal(0, Time.timeScale);
        EngineHost.PressMouseButton(0);
        Frames(1);
        Assert.True(tip != null);   // too early: ignored
        Frames(6);
        EngineHost.PressMouseButton(0);
        Frames(1);
        // The accepted click destroys the tip's object, and time runs at scale 1 again.
        Assert.True(tip == null);
        Assert.Equal(1, Time.timeScale);
    }

    // ---- loading ----

    static LoadingPos LoadingScreen(bool isAsync, float keepTime)
    {
        Loading loading = new GameObject("Loading").AddComponent<Loading>();
        loading.isAsync = isAsync;
        loading.keepTime = keepTime;
        LoadingPos bar = new GameObject("Bar").AddComponent<LoadingPos>();
        bar.loadvulae = loading;
        // The marker moves from MinPos to MaxPos with progress. At 0.3 it sits at -100 + 200 × 0.3
        // = -40, as the first loading test expects.
        bar.MinPos = -100;
        bar.MaxPos = 100;
        bar.schledule = new GameObject("Fill").AddComponent<Image>();
        bar.rectpos = Rect("Marker");
        return bar;
    }

    [Fact]
    public void LoadSceneGoesThroughTheLoadingSceneAndTheBarFollowsProgress()
    {
        // Starts from a known scene so the test can check that it is recorded as the previous one.
        Application.LoadLevel("Cover");
        LoadingPos bar = null;
        // The bar is built only once the Loading scene arrives, because plain objects do not
        // survive a level load, as HelperTests shows.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Loading") bar = LoadingScreen(true, 0); };
        Loading.LoadScene("Game", "Loading");
        Assert.True(FramesUntil(() => Application.loadedLevelName == "Loading"));
        Assert.Equal("Cover", ChangeScene.lastSceneName);
        // Waits for the first nonzero progress. At that point the fill reads 0.3 and the marker
        // sits at -40.
        Assert.True(FramesUntil(() => bar.loadvulae.value > 0));
        Assert.Equal(0.3f, bar.schledule.fillAmount, 3);
        Assert.Equal(-40, bar.rectpos.anchoredPosition.x, 3);
        Assert.True(FramesUntil(() => Application.loadedLevelName == "Game", 5));
    }

    [Fact]
    public void TimedLoadingFillsOverItsTimeThenChangesSceneOnce()
    {
        int gameLoads = 0;
        // Counts Game loads to show the timed loader changes scene once, not on every frame after
        // its time is up.
        SceneManager.sceneLoaded += (scene, mode) => { if (scene.name == "Game") gameLoads++; };
        Loading.loadName = "Game";
        TimeManager.scale = 0;   // left paused by the scene before
        LoadingPos bar = LoadingScreen(false, 2);
        Frames(11);   // the first frame's time is still paused
        // Ten running frames reach half of the two-second keepTime, so the 0.5 fill needs them to
        // span one second.
        Assert.Equal(0.5f, bar.schledule.fillAmount, 3);
        Frames(40);
        Assert.Equal("Game", Application.loadedLevelName);
        // Forty more frames go well past keepTime, and a count of 1 shows the load was not
        // repeated.
        Assert.Equal(1, gameLoads);
    }
}
