/*
 * Wires a reward-ad button: a click asks SDKManager for a rewarded ad, and a finished ad skips the
 * level. If the next level's data exists, it is unlocked, nowlevel is advanced, and the current
 * scene is reloaded; otherwise the Cover scene loads.
 */
using UnityEngine;

public class WatchADsToSkipLevel : MonoBehaviour {

	public RewardWatchAdButton watchADToSkipLevel;
	// Use this for initialization
	void Start () 
	{
		if(watchADToSkipLevel !=null)
		{
			watchADToSkipLevel.finishWatchAdAction = SuccessSkipLevel;
			watchADToSkipLevel.availableActionButton = OnClickWatchVideo;
		}
	}

	void OnClickWatchVideo(RewardWatchAdButton target)
	{
		SDKManager.Instance().WatchRewardAd(target);
	}

	public void SuccessSkipLevel()
	{
		if (Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1) == null)
		{
			Loading.LoadScene("Cover", "Loading");
		}
		else
		{
			Main.Sington().GetNowLevelData(Main.Sington().GetUserData().nowlevel + 1).isunlcok = true;
			// nowlevel is advanced before reloading the same scene, so the reloaded scene sees the
			// next level.
			Main.Sington().GetUserData().nowlevel++;
			TimeManager.scale = 1f;
			Loading.LoadScene(Application.loadedLevelName, "Loading");

		}
			
	}
}
