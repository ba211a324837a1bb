/*
 * Each frame, shows one of two objects according to the promotion system's enablePromot flag.
 * While the promoted object is shown, it plays an animation at intervals. A timer in unscaled time
 * counts up, and once it passes timeDuration with nothing playing, the animation starts and
 * isPlaying blocks restarts. EndPlayAnimation resets the timer and the flag and plays a shake
 * tween.
 */
using UnityEngine;
using UnityEngine.Events;
using DG.Tweening;
using PromotSystem;
using milaTor.Widget;

public class MoreGameAnimation : MonoBehaviour
{
    public bool hasPromote;
    public GameObject hasObject;
    public GameObject noObject;    
    public float timeDuration;

    public UiAnimation yoAnimation;

    private float timer;
    private bool isPlaying;

    void Start()
    {
        // Starting at the full duration lets the first animation play on the first active frame.
        timer = timeDuration;
    }

    void Update()
    {
        hasObject.SetActive(PromotSystem.PromotSystemManagers.Instance().enablePromot);
        noObject.SetActive(!PromotSystem.PromotSystemManagers.Instance().enablePromot);

        if (hasObject.activeInHierarchy || hasObject.activeSelf)
        {
            timer += Time.unscaledDeltaTime;
            if(!isPlaying && timer > timeDuration)
            {
                isPlaying = true;

                UnityAction endAction = null;
                if (yoAnimation.loop == 0)
                {
                    endAction = () => {
                        EndPlayAnimation();
                    };
                }

                yoAnimation.PlayOnce(endAction, true);

                // A looping animation gets no end callback, so the cycle is ended after half a
                // second of unscaled time instead.
                if(yoAnimation.loop != 0)
                {
                    DOVirtual.DelayedCall(0.5f, () => { EndPlayAnimation(); }, true);
                }                
            }
        }
    }


    public void EndPlayAnimation()
    {
        timer = 0;
        isPlaying = false;

        UITween.ShowTween("yojoShake");
    }

}
