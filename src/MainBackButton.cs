/*
 * Lets a button step back through the widget stack. Start subscribes OnBackClick and OnDestroy
 * unsubscribes it. With at least one widget stacked in the manager, the last one is hidden;
 * otherwise the click only logs a message.
 */
using milaTor.Widget;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class MainBackButton : MonoBehaviour
{
    public Button backButton;
    public string backSceneName = "Cover";

    // Use this for initialization
    void Start()
    {
        backButton.onClick.AddListener(OnBackClick);
    }

    void Reset()
    {
        backButton = GetComponent<Button>();
    }

    private void OnDestroy()
    {
        backButton.onClick.RemoveListener(OnBackClick);
    }

    public void OnBackClick()
    {
        // 除去最後一個的話回到主畫面
        if (WidgetManager.Instance.nowStackSize >= 1)
        {
            WidgetManager.Instance.HideLastOne(true);
        }
        else
        {
            Debug.Log("Back To Cover!!");
        }
    }
}
