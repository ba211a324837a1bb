/*
 * Switches the bound touch axis between +1 (OnUp) and -1 (OnDown), tinting the active choice's
 * button white and the other half-gray; Start selects +1.
 */
using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;
using UnityEngine.UI;

public class DirCtrl : MonoBehaviour {

    public UnityStandardAssets.CrossPlatformInput.AxisTouchButton button;
    public Image dButton;
    public Image rButton;
	// Use this for initialization
	void Start () {
        OnUp();
    }
	
    public void OnUp()
    {
        dButton.color = Color.white;
        rButton.color = new Color(0.5f, 0.5f, 0.5f, 1);

        button.axisValue = 1;
    }

    public void OnDown()
    {
        button.axisValue = -1;
        rButton.color = Color.white;
        dButton.color = new Color(0.5f, 0.5f, 0.5f, 1);
    }
}
