/*
 * Checks the ExtensionMethod helpers for time text, angle wrapping, float comparison, path
 * shortening and stepping toward a value. It then checks small components: renderer toggling,
 * lifting an object out of its parent, keeping an object across loads and searching images by
 * sprite. Helper tests call static methods with fixed inputs. Component tests build GameObjects,
 * run frames and check the outcome.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>Helper methods and editor tools.</summary>
public class HelperTests : WorldTest
{
    [Theory]
    [InlineData(3725.5f, false, 0, "62:05")]
    [InlineData(3725.5f, true, 0, "01:02:05")]
    [InlineData(65.25f, false, 2, "01:05.25")]
    public void TimeText_ShortLongAndFraction(float seconds, bool longType, int fraction, string expected)
    {
        // 3725.5 seconds is 62 minutes 5.5 seconds. The short form keeps the total minutes, and
        // the long form splits off 1 hour. With no fraction digits the half second is dropped, not
        // rounded up; 65.25 with two digits shows the .25.
        Assert.Equal(expected, ExtensionMethod.GetTimeTypeString(seconds, darkLeng: fraction, longType: longType));
    }

    [Fact]
    public void Angles_WrapIntoTheirRanges()
    {
        // By180 wraps into [-180, 180). Both 180 and 540 land on -180, 270 becomes -90, -190
        // becomes 170, and 179.5 stays as it is.
        Assert.Equal(new Vector3(-180, -180, -180), ExtensionMethod.RepeatVectorBy180(new Vector3(180, -180, 540)));
        Assert.Equal(new Vector3(-90, 170, 179.5f), ExtensionMethod.RepeatVectorBy180(new Vector3(270, -190, 179.5f)));
        // By360 wraps into [0, 360), so -90 becomes 270, 360 becomes 0 and 730 becomes 10.
        Assert.Equal(new Vector3(270, 0, 10), ExtensionMethod.RepeatVectorBy360(new Vector3(-90, 360, 730)));
    }

    [Fact]
    public void FloatCompare_AllowsLessThanTheirPrecision()
    {
        // A difference of 0.00005 counts as equal and 0.0002 does not, so the tolerance lies
        // between them.
        Assert.True(ExtensionMethod.FloatEqule(1.00005f, 1f));
        Assert.False(ExtensionMethod.FloatEqule(1.0002f, 1f));
        Assert.True(ExtensionMethod.FloatEquleZero(-0.00005f));
    }

    [Theory]
    [InlineData("Assets/Art/UI/Icons/", 30, false)]
    [InlineData("Assets/Art/UI/Icons/", 31, true)]
    [InlineData("Assets/Art/Icons/", 40, false)]
    public void ShortProjectPath_ShortensOnlyPathsOver50CharactersAndFourParts(string folder, int nameLength, bool shortened)
    {
        // "Assets/Art/UI/Icons/" is 20 characters, so names of 30 and 31 give paths of 50 and 51,
        // and only the 51 is shortened. "Assets/Art/Icons/" plus 40 gives 57 characters but only
        // four parts, so it stays whole. Shortening keeps the first part and the last folder,
        // putting "..." in place of those between.
        string name = new string('x', nameLength);
        string path = folder + name;
        Assert.Equal(shortened ? "Assets/.../Icons/" + name : path, ExtensionMethod.GetShortProjectPath(path));
    }

    [Theory]
    [InlineData(0f, 10f, 3f)]
    [InlineData(10f, 0f, 7f)]
    [InlineData(9f, 10f, 10f)]
    public void MoveTowards_StepsByMaxDelta_AndSnapsWithinReach(float current, float target, float expected)
    {
        // With a step of 3, 0 goes to 3 and 10 goes to 7. From 9, the target 10 is within reach
        // and is returned exactly.
        Assert.Equal(expected, ExtensionMethod.MoveTowards(current, target, 3f));
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void ToggleRender_SetsItsRenderersInAwakeOrStart(bool inAwake)
    {
        var go = new GameObject("Toggle");
        // Added while inactive, so Awake waits for SetActive(true) and the init flags can be set
        // first.
        go.SetActive(false);
        var toggle = go.AddComponent<ToggleRenderEnable>();
        MeshRenderer mesh = new GameObject("Mesh").AddComponent<MeshRenderer>();
        toggle.targetRenderers.Add(mesh);
        toggle.initInAwake = inAwake;
        toggle.initInStart = !inAwake;
        go.SetActive(true);
        // Awake runs at activation and turns the renderer off at once. Start waits for the first
        // frame, so the renderer is still on at this point.
        Assert.Equal(!inAwake, mesh.enabled);
        Frames(1);
        Assert.False(mesh.enabled);
    }

    [Fact]
    public void SetParent_LiftsTheObjectOutOfItsHierarchy_KeepingItsPlace()
    {
        var root = new GameObject("Root");
        root.transform.position = new Vector3(5, 0, 0);
        var child = new GameObject("Child");
        child.transform.SetParent(root.transform);
        child.transform.localPosition = new Vector3(0, 1, 0);
        // The child's world position is (5, 1, 0): the root's 5 on x plus its own 1 on y.
        child.AddComponent<SetParent>();
        Frames(1);
        Assert.True(child.transform.parent == null);
        Assert.Equal(new Vector3(5, 1, 0), child.transform.position);
    }

    [Fact]
    public void Dontde_KeepsItsObjectAcrossLoads()
    {
        var kept = new GameObject("Kept");
        kept.AddComponent<Dontde>();
        var plain = new GameObject("Plain");
        Frames(1);
        // Loading a level destroys the plain object, while the one with Dontde survives.
        Application.LoadLevel("Next");
        Assert.True(kept != null);
        Assert.True(plain == null);
    }

    static Image MakeImage(Sprite sprite)
    {
        Image image = new GameObject("Image").AddComponent<Image>();
        image.sprite = sprite;
        return image;
    }

    static Sprite MakeSprite(string name)
    {
        Sprite sprite = Sprite.Create(new Texture2D(4, 4), new Rect(0, 0, 4, 4), Vector2.zero);
        sprite.name = name;
        return sprite;
    }

    [Fact]
    public void ImageSpriteSearch_FindsImagesByTheSpriteOrItsName()
    {
        Sprite icon = MakeSprite("icon");
        Image same = MakeImage(icon);
        Image sameName = MakeImage(MakeSprite("icon"));
        // Neither a sprite with another name nor an image without a sprite may match.
        MakeImage(MakeSprite("other"));
        MakeImage(null);
        var search = new GameObject("Search").AddComponent<ImageSpriteSearch>();
        search.searchTargetSprite = icon;
        search.SearchImage();
        // Both the image holding the same sprite and the one holding a different sprite named
        // "icon" are found, in the order they were made.
        Assert.Equal(new[] { same, sameName }, search.resultImages);
    }
}
