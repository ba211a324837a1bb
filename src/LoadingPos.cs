/*
 * Each frame copies the loading component's value into the image's fill amount and, when rectpos
 * is set, into its x position between MinPos and MaxPos.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoadingPos : MonoBehaviour
{
    public Loading loadvulae;
    public float MaxPos;
    public float MinPos;

    public Image schledule;

    public RectTransform rectpos;
    
   public void SetPos(float value)
    {
        if (rectpos)
        {
            // Linear map with y kept: MinPos 0, MaxPos 200 and value 0.25 give x 50.
            Vector2 pos = new Vector2(MinPos + (MaxPos - MinPos) * value, rectpos.anchoredPosition.y);
            rectpos.anchoredPosition = pos;
        }
       
        schledule.fillAmount = value;
    }

    void Update()
    {
        SetPos(loadvulae.value);
    }
    [ContextMenu ("获取MinPos")]
   public void GetCurrentPos() {
        // Context-menu helpers store the current x as an endpoint.
        MinPos = rectpos.anchoredPosition.x;
    }
    [ContextMenu("获取MaxPos")]
    public void GetCurrentPos2()
    {
        MaxPos = rectpos.anchoredPosition.x;
    }

}
