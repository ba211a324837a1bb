/*
 * Shows the Help tween on enable; OnBack starts changing to Cover.
 */
using UnityEngine;
using milaTor.Widget;

public class HelpCtrl : MonoBehaviour {

    void OnEnable(){

        UITween.ShowTween("Help");
    }

	public void OnBack(){
		
		ChangeScene.StartChange("Cover" , 2.0f);
	
	}

}
