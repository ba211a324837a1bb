/*
 * Makes one button per SceneData key and loads each button with its key. It then listens for
 * FreashInfo to show the sender button's info text, and posts FreashSceneChoose.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SceneSelect : MonoBehaviour
{
    public LevelListMaker sceneCreator;
    public Text info;
    // Use this for initialization
    void Start()
    {
        List<string> keyList = Main.Sington().GetKeysBySchema("SceneData");
        List<GameObject> scenceButtonList = sceneCreator.MakeList(keyList.Count);
        // keyList is indexed by button index, which relies on MakeList returning one button per
        // key.
        for (int index = 0; index < scenceButtonList.Count; index++)
        {
            scenceButtonList[index].GetComponent<SceneButton>().LoadData(keyList[index]);
        }
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashInfo");
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }

    void FreashInfo(NotificationCenter.Notification note)
    {
        // The sender must carry a SceneButton component.
        info.text = note.sender.gameObject.GetComponent<SceneButton>().data.info;
       
    }

    public void OnBack()
    {
        ChangeScene.StartChange("Cover", 2);
    }

    public void OnNext()
    {
        Loading.LoadScene("Garage", "Loading");
    }
}
