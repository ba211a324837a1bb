/*
 * Destroys itself in Start; a point without next that touches another RoadPoint takes that point's
 * next and destroys it.
 */
using UnityEngine;

public class RoadPoint : MonoBehaviour {

	public RoadPoint next ;

	void Start () {
		Destroy(gameObject);
	}

	void LoadCar () {
	
	}
	
	void Update () {
	
	}
	
	
	void OnDrawGizmos()
	{
	
	}

	void OnTriggerEnter (Collider other) {
	
		if(next ==null&&other.GetComponent<RoadPoint>())
		{
			next = other.GetComponent<RoadPoint>().next;
		
			Destroy(other.gameObject);
		}
	}
}
