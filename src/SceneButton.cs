/*
 * One scene-shop button: it shows a SceneData item's name, price and lock, and a click buys the
 * scene with coins if it is locked and makes it the player's nowScene. LoadData registers the
 * button for FreashSceneChoose. A click posts that name, so every loaded button redraws, and the
 * one whose key equals nowScene posts FreashInfo. ShowData and OnClick read data, so LoadData has
 * to run before a click.
 */
using UnityEngine;
using UnityEngine.UI;
using GameDataEditor;
using DarkTonic.MasterAudio;

public class SceneButton : MonoBehaviour
{
    public GDESceneDataData data;

    public Text nameText;
    public Text priceText;
    public GameObject lockObj;

    void Start()
    {
        Button button = GetComponent<Button>();
        if (button != null)
        {
            button.onClick.AddListener(OnClick);
        }
    }

    /// <summary>
    /// Loads the SceneData item of key, shows it and starts answering FreashSceneChoose.
    /// </summary>
    public void LoadData(string key)
    {
        GameDataEditor.DictionaryExtensions.TryGetCustom<string, object, GDESceneDataData>(Main.Sington().GetGameDate(), key, out data);
        ShowData();
        // AddObserver skips duplicates, so calling LoadData again does not register this button
        // twice.
        NotificationCenter.DefaultCenter.AddObserver(this, "FreashSceneChoose");
    }

    void ShowData()
    {
        if (nameText != null)
        {
            nameText.text = data.sceneShowName;
        }
        if (priceText != null)
        {
            // An unlocked scene shows no price.
            priceText.text = data.isunlcok ? string.Empty : data.money.ToString();
        }
        if (lockObj != null)
        {
            lockObj.SetActive(!data.isunlcok);
        }
    }

    void FreashSceneChoose(NotificationCenter.Notification note)
    {
        ShowData();
        if (data.Key == Main.Sington().GetUserData().nowScene)
        {
            NotificationCenter.DefaultCenter.PostNotification(this, "FreashInfo");
        }
    }

    /// <summary>
    /// Picks this scene, buying it first with coins when it is locked; without enough coins
    /// nothing changes.
    /// </summary>
    public void OnClick()
    {
        GDEUserDataData user = Main.Sington().GetUserData();
        if (!data.isunlcok)
        {
            // The comparison is strict, so exact coins buy: 50 coins for a price of 50 leaves 0.
            if (user.money < data.money)
            {
                return;
            }
            user.money -= data.money;
            data.isunlcok = true;
            MasterAudio.PlaySound("Buy");
        }
        user.nowScene = data.Key;
        // The clicked button is an observer too, so it redraws through this post.
        NotificationCenter.DefaultCenter.PostNotification(this, "FreashSceneChoose");
    }
}
