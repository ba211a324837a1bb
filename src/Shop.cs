/*
 * Back returns to the previous scene: Garage and ingame go through the Loading scene, and any
 * other scene changes directly. gainCoins adds coins to the user data's money and plays the Buy
 * sound.
 */
using UnityEngine;
using DarkTonic.MasterAudio;


public class Shop : MonoBehaviour {

	void Start () {

	}

	public void Back(){
	
		if(ChangeScene.lastSceneName=="Garage")
		{
			Loading.LoadScene(ChangeScene.lastSceneName,"Loading");
		}
			
		
		
		else if(ChangeScene.lastSceneName=="ingame")
		{
			Loading.LoadScene(ChangeScene.lastSceneName,"Loading");
		}
		
		else{
			ChangeScene.StartChange(ChangeScene.lastSceneName,2);
		}


	}


	public void gainCoins(int coins)
	{
		Main.Sington().GetUserData().money+=coins;
		MasterAudio.PlaySound("Buy");
	}

	void OnBuy1()
	{

	}

	void OnBuy2()
	{

	}


	void OnBuy3()
	{

	}

	void OnBuy4()
	{

	}

	void OnBuy5()
	{

	}

	void OnBuy6()
	{

	}
}
