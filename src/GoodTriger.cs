/*
 * Counts objects named "good" inside this trigger, posting "GoodChange" after each entry or exit.
 * Start detaches each listed good to the scene root, because transform.root has no parent.
 */
using UnityEngine;

public class GoodTriger : MonoBehaviour {

	public int totleGoods;

	public Transform[] goods;

	void Start () {

		for (int i = 0; i < goods.Length; i++) {
			
			goods[i].parent = transform.root.parent;

		}


	
	}
	



	void OnTriggerExit (Collider other) {
	
		if(other.gameObject.name == "good")
		{

			totleGoods--;

			NotificationCenter.DefaultCenter.PostNotification(this,"GoodChange");
		}
	}
	
	void OnTriggerEnter (Collider other) {
		
		if(other.gameObject.name == "good")
		{
			totleGoods++;

			NotificationCenter.DefaultCenter.PostNotification(this,"GoodChange");

		}
	}
}
