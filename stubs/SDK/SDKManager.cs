// Stand-in for the ad and billing SDK (not the real library): billing answers unpaid unless a test asks otherwise; rewarded ads count as watched.
using UnityEngine;
using UnityEngine.Events;

public class SDKManager : MonoBehaviour
{
    static SDKManager instance;

    /// <summary>Test-only: when set, billing answers paid. Lives on the manager, so a cleared world resets it.</summary>
    public static bool AnswerPaidForTests
    {
        set { Instance().answerPaid = value; }
    }

    bool answerPaid;
    /// <summary>Set by CloseAdMobeInterstitialAllTheTime.</summary>
    public bool interstitialsClosed;

    /// <summary>Made on first use, kept across loads, re-made when destroyed.</summary>
    public static SDKManager Instance()
    {
        if (instance == null)
        {
            var go = new GameObject("SDKManager");
            DontDestroyOnLoad(go);
            instance = go.AddComponent<SDKManager>();
        }
        return instance;
    }

    public void BillItem(SDKComponent target, string key)
    {
        Debug.Log("SDK: bill " + key + (answerPaid ? " -> paid" : " -> not paid"));
        if (answerPaid) target.BuySucceeded();
    }

    public void WatchRewardAd(RewardWatchAdButton button)
    {
        Debug.Log("SDK: rewarded ad watched");
        if (button.finishWatchAdAction != null) button.finishWatchAdAction();
    }

    public void CloseAdMobeInterstitialAllTheTime()
    {
        Debug.Log("SDK: interstitial ads closed");
        interstitialsClosed = true;
    }
}

/// <summary>Base of the scripts that buy through the SDK.</summary>
public class SDKComponent : MonoBehaviour
{
    public virtual void BuySucceeded()
    {
    }
}

public class RewardWatchAdButton : MonoBehaviour
{
    public UnityAction finishWatchAdAction;
    public UnityAction<RewardWatchAdButton> availableActionButton;

    /// <summary>The button's click: hands itself to availableActionButton.</summary>
    public void OnClick()
    {
        if (availableActionButton != null) availableActionButton(this);
    }
}
