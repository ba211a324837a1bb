/*
 * Sets TimeManager.scale to 0 while shown; one second later a left click destroys the tip and
 * restores the scale to 1.
 */
using UnityEngine;
using DG.Tweening;

public class Tip : MonoBehaviour {

	public bool readOver;

	void Start () {

		DOVirtual.DelayedCall(1,ReadOver);
		TimeManager.scale = 0;
	}

	void ReadOver () {

		readOver = true;
	}
	
	void Update () {
	
		if(readOver&&Input.GetMouseButtonDown(0))
		{
			Destroy(gameObject);
			TimeManager.scale = 1;
		}
	}
}
