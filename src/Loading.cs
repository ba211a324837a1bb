/*
 * Drives the loading screen; LoadScene stores the target in the static loadName before switching
 * to the loading scene. In async mode, LoadLevelAsync starts one second after Start and its
 * progress is mirrored into value. Otherwise, value rises from 0 to 1 over keepTime seconds, and
 * then FadeEffect changes to loadName.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour {
 	 	
	AsyncOperation async;
	int progress;

    public float value;
    public float keepTime;

    public static bool isShowAds;
    public static string loadName;

    public bool isAsync = true;

    public float adShowDelay =0.5f;
    public float delayAfterShowAds =0.5f;

    float totleTime;


    bool isStart;
    void Start () {

        TimeManager.scale = 1;

        totleTime = keepTime;

        if (isAsync)
        {
            Invoke("StartLoadScene", 1);

        }

	}


    void StartLoadScene()
    {
        isStart = true;
        StartCoroutine(loadScene());
    }

	IEnumerator loadScene(){
		
		async = Application.LoadLevelAsync (loadName);
		
		yield return async;
		
	}
	
	void OnGUI()
	{
	}

	void Update () {

        if (isAsync)
        {
            if (isStart)
            {
                progress = (int)( async.progress * 100);
                value = async.progress;
            }

        }
        else
        {
            if (keepTime <=0 )
            {
                FadeEffect.DoChangeScene(loadName);
            }
            else
            {
                keepTime -= Time.deltaTime;
                // keepTime starts equal to totleTime: with 2 seconds, after 0.5 s keepTime is 1.5
                // and value is 0.25.
                value = 1 - keepTime / totleTime;
            }

        }

	}

    public static void LoadScene(string sceneName,string loadingScene)
    {
        loadName = sceneName;
        ChangeScene.StartChange(loadingScene, 2);
    }
}
