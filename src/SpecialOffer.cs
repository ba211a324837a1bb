/*
 * Bills key through SDKManager; BuySucceeded adds AddCoin to user money, closes interstitials when
 * removeAd is set, and destroys the offer.
 */
using UnityEngine;

public class SpecialOffer : SDKComponent {

	public string key;
	public int AddCoin;

	public bool removeAd;

	public void ClickBuy()
	{
		SDKManager.Instance ().BillItem (this,key);
	}

	public override void BuySucceeded()
	{

		Main.Sington().GetUserData().money += AddCoin;

		Debug.Log("BuyOK");

		if( removeAd == true )
		{
			SDKManager.Instance().CloseAdMobeInterstitialAllTheTime();
		}

		Destroy(gameObject);

	}

}
