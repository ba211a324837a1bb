// Stand-in for the promotion SDK (not the real library): market pages are logged, the promo switch is a setting, the UI animation is timed.
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace PromotSystem
{
    public static class PromotPlatForm
    {
        /// <summary>The last page asked for.</summary>
        public static string LastOpenedUrl;

        public static void OpenMarketPage(string url)
        {
            Debug.Log("PromotSystem: open market page " + url);
            LastOpenedUrl = url;
        }
    }

    public class PromotSystemManagers : MonoBehaviour
    {
        static PromotSystemManagers instance;

        public bool enablePromot;

        /// <summary>Made on first use, kept across loads, re-made when destroyed.</summary>
        public static PromotSystemManagers Instance()
        {
            if (instance == null)
            {
                var go = new GameObject("PromotSystemManagers");
                DontDestroyOnLoad(go);
                instance = go.AddComponent<PromotSystemManagers>();
            }
            return instance;
        }
    }

    public class UiAnimation : MonoBehaviour
    {
        public int loop;
        public float duration = 1f;
        public bool isPlaying;

        /// <summary>Plays for duration seconds, then calls endAction (may be null).</summary>
        public void PlayOnce(UnityAction endAction, bool ignoreTimeScale)
        {
            isPlaying = true;
            DOVirtual.DelayedCall(duration, () =>
            {
                isPlaying = false;
                if (endAction != null) endAction();
            }, ignoreTimeScale);
        }
    }
}
