using UnityEngine;
using System.Collections;
using DarkTonic.MasterAudio;

/// <summary>
/// Swaps the player in or out of car: V fades and rides while someone is in the trigger, C fades
/// and gets out; the fade calls DoRide or DoUnRide on this object by name.
/// </summary>
public class RideTriger : MonoBehaviour {

	public GameObject car;

	public bool havePeople;

	void Start () {
	
	}
	
	void Update () {

		if(havePeople && Input.GetKeyDown(KeyCode.V))
		{
			FadeEffect.DoFade(1, gameObject,"DoRide");
			MasterAudio.PlaySound("Ride");
		}
		
		if(Input.GetKeyDown(KeyCode.C))
		{
			FadeEffect.DoFade(1, gameObject,"DoUnRide");
			MasterAudio.PlaySound("Ride");
		}
	}

	void DoUnRide()
	{
		Hashtable data = new Hashtable ();

		
		data.Add("RideCar", this);
		
		// The component is checked here but not in DoRide, so DoRide needs car to carry a
		// VehicleController.
		if(car.GetComponent<VehicleController>())
		{
			car.GetComponent<VehicleController>().isCanUse = false;
		}
		
		NotificationCenter.DefaultCenter.PostNotification(this,"UnRideCar", data);
	}


	void DoRide()
	{
		car.GetComponent<VehicleController>().isCanUse = true;

		Hashtable data = new Hashtable ();

		data.Add("RideCar", this);
		
		NotificationCenter.DefaultCenter.PostNotification(this,"RideCar", data);
	}

	void OnTriggerEnter (Collider other) {
		
		// Set on any collider entering or leaving, with no tag filter.
		havePeople = true;
		
		
	}
	
	void OnTriggerExit (Collider other) {
	
		havePeople = false;
		
	}
}
