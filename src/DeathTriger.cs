/*
 * Hides this object's mesh and makes its box collider a trigger at start, then posts "OutSide"
 * whenever an object tagged Player enters it.
 */
using UnityEngine;

public class DeathTriger : MonoBehaviour {

	public void Start () {

		MeshRenderer meshRenderer = gameObject.GetComponent<MeshRenderer>();

		if(meshRenderer!=null)
		{
			meshRenderer.enabled = false;

		}

		BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();

		if(boxCollider!=null)
		{
			boxCollider.isTrigger = true	;
		}

	}

	void OnTriggerEnter(Collider other) {
	
		if(other.gameObject.tag == "Player")
		{
			NotificationCenter.DefaultCenter.PostNotification(this,"OutSide");
		}
	}
}
