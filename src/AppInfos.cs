/*
 * Keeps a rate-me disabled flag as a 0/1 PlayerPrefs integer and opens a store page, building a
 * market link from the bundle identifier when no detail URL is set.
 */
using UnityEngine;

public class AppInfos : MonoBehaviour 
{
	public string AndroidBundleID,iOSAppID;
	public string appMarkDetailUrl=string.Empty;
	public string ratemePrefsKey = "ratemeDisabled";

	public bool IsRatemeDisabled
	{
		get
		{
			// A missing key reads as 0, so rate-me counts as enabled until set.
			return PlayerPrefs.GetInt(ratemePrefsKey,0)==1;
		}
		set
		{
			PlayerPrefs.SetInt(ratemePrefsKey,value?1:0);
		}
	}

	public void ResetRateme()
	{
		IsRatemeDisabled = false;
	}
		
	public void ShowGameRatePage()
	{
		IsRatemeDisabled = true;
		var url = appMarkDetailUrl;
		if (string.IsNullOrEmpty(url)){
			// Overwrites the serialized AndroidBundleID with the runtime identifier.
			AndroidBundleID=GetBundleIdentifier();
			url = "market://details?id="+AndroidBundleID;
		}
		Debug.Log("app Page:"+url);
		PromotSystem.PromotPlatForm.OpenMarketPage(url);
	}

	public static string GetBundleIdentifier()
	{
		return GoogleAnalyticsV4.GetBundleIdentifier();
	}
}
