using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

public class GoUpTriger : MonoBehaviour {

	public GameObject car;

	public bool havePeople;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	    // Each key press starts its own fade and sound; pressing V and C in one frame queues both.
	    // Riding needs someone in the trigger; getting off does not.
	    if(havePeople && Input.GetKeyDown(KeyCode.V))
	    {
		    FadeEffect.DoFade(1, gameObject, "DoRide");
		    MasterAudio.PlaySound("Ride");
	    }
	    
	    if(Input.GetKeyDown(KeyCode.C))
	    {
		    FadeEffect.DoFade(1, gameObject, "DoUnRide");
		    MasterAudio.PlaySound("Ride");
	    }
	}

	/// <summary>
	/// Runs by name from the fade callback; vehicle control is disabled before listeners hear
	/// "UnRideCar".
	/// </summary>
	void DoUnRide(){
		
		Hashtable p = new Hashtable() ;
		
		p.Add("RideCar", this);
		
		car.GetComponent<VehicleController>().isCanUse = false;
		
		NotificationCenter.DefaultCenter.PostNotification(this, "UnRideCar", p );
	}
	
	/// <summary>
	/// Enables vehicle control before posting "RideCar", so listeners see a usable car.
	/// </summary>
	void DoRide(){
		
		car.GetComponent<VehicleController>().isCanUse = true;

		Hashtable p = new Hashtable() ;
		
		p.Add("RideCar", this);
		
		NotificationCenter.DefaultCenter.PostNotification(this, "RideCar", p );
	}




	void OnTriggerEnter(Collider other) {

		havePeople = true;

	}
	
	void OnTriggerExit(Collider other) {

		havePeople = false;

	}


}
