using UnityEngine;

/// <summary>
/// Changes scene behind a fade: the screen darkens over time seconds of real time, the new scene
/// loads, then the screen clears again.
/// </summary>
public class ChangeScene : MonoBehaviour
{
    /// <summary>
    /// The scene that was left by the last change.
    /// </summary>
    public static string lastSceneName;

    static ChangeScene changing;

    string sceneName;

    /// <summary>
    /// Ignored while another change is pending.
    /// </summary>
    public static void StartChange(string sceneName, float time)
    {
        if (changing != null)
        {
            return;
        }
        lastSceneName = Application.loadedLevelName;

        GameObject changeObject = new GameObject("ChangeScene");
        DontDestroyOnLoad(changeObject);
        changing = changeObject.AddComponent<ChangeScene>();
        changing.sceneName = sceneName;

        // The fade's dark point, half way through, falls after time seconds.
        FadeEffect.DoFade(time * 2, changeObject, "LoadTargetScene");
    }

    void LoadTargetScene()
    {
        Application.LoadLevel(sceneName);
        // Gone at the end of this frame; calls made before then are still ignored.
        Destroy(gameObject);
    }
}
