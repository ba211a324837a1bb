/*
 * Posts "MissionComplete" once when a Player enters; clearing enabled blocks later posts.
 */
using UnityEngine;

public class EndTriger : MonoBehaviour {


	void OnTriggerEnter(Collider other) 
	{
		if(enabled&&other.gameObject.tag=="Player")
		{
			
			NotificationCenter.DefaultCenter.PostNotification(this,"MissionComplete");
			enabled = false;
		}
	}
}
