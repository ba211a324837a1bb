/*
 * Drives a speed gauge. SetSpeed truncates the speed to speedUnit steps, divides it by maxSpeed,
 * and truncates that ratio to percentDarkUnit steps to get the target fill. Update moves the shown
 * fill toward the target, rising at fillSpeed and falling at backSpeed per scaled second. While
 * TimeManager.scale is below minTimeScale, the target is forced to 0 and drains at fillSpeed.
 * SetFillAmount applies a value to both the fill image and the needle.
 */
using UnityEngine;
using UnityEngine.UI;


public class SpeedInfo : MonoBehaviour
{
    public bool useShipMaxSpeed = false;

    public Image fillSlot;
    public float currentSpeed;
    public float fillSpeed;
    public float currentFillCount ;
    public float targetFillAmount ;

    public RectTransform pointer;           //指针
    public Vector2 pointerRotationLimit;            //最小角度，最大角度
    public Vector3 currentRotation; //指针的旋转角度 

    public float minTimeScale = 0.2f;       //最小静止时间
    public float maxSpeedAddition = 5f;
    public float speedUnit = 100.0f;
    public float maxSpeed = 15.0f;           //最高速度  15-28
    public float backSpeed = 1.0f;
    public float percentDarkUnit = 1000;  //比例的最小显示单位
    // Use this for initialization
    void Start()
    {
        SetFillAmount(0);
    }

    // Update is called once per frame
    void Update()
    {
        if (TimeManager.scale < minTimeScale)            //时间停止
        {
            targetFillAmount = 0;
            // Uses unscaled delta so the drain does not depend on Time.timeScale.
            currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, fillSpeed * Time.unscaledDeltaTime);
            SetFillAmount(currentFillCount);
        }
        else
        {
            // Once the fill has settled on the target, nothing is written each frame.
            if (targetFillAmount != currentFillCount)               //比例值扩大了了减小
            {
                if (targetFillAmount > currentFillCount)
                {
                    currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, fillSpeed * Time.deltaTime);
                }
                else
                {
                    currentFillCount = Mathf.MoveTowards(currentFillCount, targetFillAmount, backSpeed * Time.deltaTime);
                }

                SetFillAmount(currentFillCount);        //修改比例值得数据
            }
        }
    }
    /// <summary>
    /// 刷新信息 ，确定进度条的比例和指针的角度
    /// </summary>
    /// <param name="currentPercent"></param>
    public void SetFillAmount(float currentPercent)
    {
        if (fillSlot != null)
        {
            fillSlot.fillAmount = currentPercent;
        }
        if (pointer != null)
        {
            // Mathf.Lerp clamps its factor to 0..1, so the needle stays within the limits; for
            // example limits (120, -120) at 0.5 give 0.
            currentRotation.z = Mathf.Lerp(pointerRotationLimit.x, pointerRotationLimit.y, currentPercent);
            pointer.localRotation = Quaternion.Euler(currentRotation);
        }
    }

    /// <summary>
    /// 确定目标信息
    /// </summary>
    /// <param name="speedValue"></param>
    public void SetSpeed(float speedValue)
    {
        currentSpeed = GetCloseFloat(speedValue, speedUnit);
        // Example: speed 7.456 with unit 100 becomes 7.45; divided by 15 that is about 0.49667,
        // which truncates at 1000 to 0.496.
        SetPercent(currentSpeed / maxSpeed);
    }
    /// <summary>
    /// 确定目标比例值
    /// </summary>
    /// <param name="percent"></param>
    void SetPercent(float percent)
    {
        targetFillAmount = GetCloseFloat(percent, percentDarkUnit);
    }
    /// <summary>
    /// 修改信息取整
    /// </summary>
    /// <param name="temp"></param>
    /// <param name="unit"></param>
    /// <returns></returns>
    public float GetCloseFloat(float temp, float unit)
    {
        // The int cast truncates toward zero; for example 1.257 at unit 100 gives 1.25, and -1.257
        // gives -1.25.
        return (int)(temp * unit) / unit;
    }
}
