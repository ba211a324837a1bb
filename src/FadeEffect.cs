using UnityEngine;
using System.Collections;

/// <summary>
/// Fades the screen to dark and back on real time, calling a method by name at the dark point.
/// </summary>
public class FadeEffect : MonoBehaviour
{
    static FadeEffect instance;

    /// <summary>
    /// How dark the screen is: 0 clear, 1 fully dark.
    /// </summary>
    public float alpha;

    static FadeEffect Instance()
    {
        if (instance == null)
        {
            GameObject fadeObject = new GameObject("FadeEffect");
            // Kept across loads so a scene change can fade back in on the new scene.
            DontDestroyOnLoad(fadeObject);
            instance = fadeObject.AddComponent<FadeEffect>();
        }
        return instance;
    }

    /// <summary>
    /// Darkens over the first half of time, sends methodName to target, then clears over the
    /// second half.
    /// </summary>
    public static void DoFade(float time, GameObject target, string methodName)
    {
        FadeEffect fade = Instance();
        fade.StartCoroutine(fade.Fade(time, target, methodName));
    }

    public static void DoChangeScene(string sceneName)
    {
        ChangeScene.StartChange(sceneName, 1);
    }

    IEnumerator Fade(float time, GameObject target, string methodName)
    {
        float half = time / 2;
        float timer = 0;
        while (timer < half)
        {
            alpha = timer / half;
            yield return null;
            timer += Time.unscaledDeltaTime;
        }

        alpha = 1;
        // The target may have gone with its scene while the screen darkened.
        if (target != null)
        {
            target.SendMessage(methodName);
        }

        while (timer < time)
        {
            alpha = (time - timer) / half;
            yield return null;
            timer += Time.unscaledDeltaTime;
        }
        alpha = 0;
    }
}
