/*
 * Static utilities used across the game: float comparison within a fixed 0.0001 tolerance, angle
 * and time formatting, and object wrappers that pick the right Unity call for play or edit mode.
 * None of the helpers keep state between calls.
 */
using UnityEngine;
using System;
using UnityEngine.UI;

public static class ExtensionMethod {


    public static float FloatPrecision {
        get
        {
            return 0.0001f;
        }
    }


    /// <summary>
    /// True only when a and b differ by less than FloatPrecision, so 0.00005 and 0 compare equal
    /// but 0.0001 and 0 do not.
    /// </summary>
    public static bool FloatEqule(float a,float b)
    {
        if (Mathf.Abs(a-b)< FloatPrecision)
        {
            return true;
        }
        return false;
    }

    public static bool FloatEquleZero(float a)
    {
        return FloatEqule(a,0);
    }

    public static bool PcPlatform
    {
        get
        {
            // True for the Windows and macOS editors, standalone players and web players; every
            // other platform gives false.
            if(Application.platform==RuntimePlatform.WindowsEditor||
                Application.platform == RuntimePlatform.WindowsPlayer||
                Application.platform == RuntimePlatform.WindowsWebPlayer ||
                Application.platform == RuntimePlatform.OSXEditor ||
                Application.platform == RuntimePlatform.OSXPlayer ||
                Application.platform == RuntimePlatform.OSXWebPlayer)
            {
                return true;
            }
            return false;

        }
    }

    public static Vector3 RepeatVectorBy180(Vector3 targetVector)
    {
        // Wraps each angle into [-180, 180): 270 becomes Repeat(450, 360) - 180 = 90 - 180 = -90.
        targetVector.x = Mathf.Repeat(targetVector.x + 180, 360) - 180;
        targetVector.y = Mathf.Repeat(targetVector.y + 180, 360) - 180;
        targetVector.z = Mathf.Repeat(targetVector.z + 180, 360) - 180;

        return targetVector;
    }

    public static Vector3 RepeatVectorBy360(Vector3 targetVector)
    {
        // Wraps each angle into [0, 360): -30 becomes 330 and 725 becomes 5.
        targetVector.x = Mathf.Repeat(targetVector.x , 360) ;
        targetVector.y = Mathf.Repeat(targetVector.y , 360) ;
        targetVector.z = Mathf.Repeat(targetVector.z , 360) ;

        return targetVector;
    }

    public static string GetTimeTypeString(float secondValue, int numLength = 2, string splitStr = ":", int darkLeng = 0, bool longType = false)
    {
        string resultStr = string.Empty;

        // Whole seconds drive the hour, minute and second fields; the fraction is used only by
        // darkLeng below. For 3725.4, temp is 3725, giving hour 1, min 2, sec 5.
        int temp = Mathf.FloorToInt(secondValue);

        int hour = temp / 3600;
        int min = (temp % 3600) / 60;
        int sec = temp % 60;

        string normaleLong = "D" + numLength.ToString();

        // longType gives hours:minutes:seconds; otherwise hours fold into minutes, so 3725 with
        // the defaults formats as "62:05".
        if (longType)
        {
            resultStr += hour.ToString( normaleLong ) +splitStr+ min.ToString(normaleLong) + splitStr + sec.ToString(normaleLong);
        }
        else
        {
            resultStr += (hour * 60 + min).ToString(normaleLong) + splitStr + sec.ToString(normaleLong);
        }

        if (darkLeng>0)
        {
            // Appends the fraction without its leading zero: 3725.4 with darkLeng 1 formats 0.4 as
            // "0.4", and Substring(1) adds ".4".
            resultStr += (secondValue - temp).ToString("F"+ darkLeng).Substring(1);
        }

        return resultStr;
    }

    /// <summary>
    /// 缩短工程物体的路径
    /// </summary>
    public static string GetShortProjectPath(string path)
    {
        string[] pathStr = path.Split('/');

        string shortPath = path;

        // Shortens only paths longer than 50 characters with more than four parts, keeping the
        // first part and the last two: a/b/c/d/e.png gives a/.../d/e.png.
        if (path.Length > 50 && pathStr.Length > 4)
        {
            shortPath =  pathStr[0]+"/.../"+ pathStr[pathStr.Length - 2]+"/"+ pathStr[pathStr.Length-1];
        }

        return shortPath;
    }

    /// <summary>
    /// Destroy cannot be used in edit mode, so editor context-menu callers get DestroyImmediate
    /// instead.
    /// </summary>
    public static void DestroyObject(UnityEngine.Object targetGameObject)
    {
        if (Application.isPlaying)
        {
            UnityEngine.Object.Destroy(targetGameObject);
        }
        else
        {
            UnityEngine.Object.DestroyImmediate(targetGameObject);
        }
    }

    public static float MoveTowards(float currentValue, float targetValue, float maxDelta)
    {
        // Steps by maxDelta toward the target and snaps once within reach: current 0, target 1 and
        // delta 0.3 give 0.3; at 0.9 the gap of 0.1 is under 0.3, so the result is 1.
        if (Mathf.Abs(currentValue-targetValue)>Mathf.Abs(maxDelta))
        {
            if (currentValue>targetValue)
            {
                currentValue -= maxDelta;
            }
            else
            {
                currentValue += maxDelta;
            }
        }
        else
        {
            currentValue = targetValue;
        }

        return currentValue;
    }

    public static UnityEngine.Object Instantiate(UnityEngine.Object original)
    {
        // Object.Instantiate throws on a null original, so null is returned instead.
        if (original==null)
        {
            return null;
        }

        return UnityEngine.Object.Instantiate(original);
    }

    public static void SwapPosition(ref Transform a,ref Transform b,bool localPosition = true)
    {
        Vector3 tempPos;
        if (localPosition)
        {
            tempPos = a.localPosition;
            a.localPosition = b.localPosition;
            b.localPosition = tempPos;
        }
        else
        {
            tempPos = a.position;
            a.position = b.position;
            b.position = tempPos;
        }
    }

    /// <summary>
    /// Same swap for UI rect transforms; it moves localPosition or position, not anchoredPosition.
    /// </summary>
    public static void SwapPosition(ref RectTransform a, ref RectTransform b, bool localPosition = true)
    {

        Vector3 tempPos;

        if (localPosition)
        {
            tempPos = a.localPosition;
            a.localPosition = b.localPosition;
            b.localPosition = tempPos;
        }
        else
        {
            tempPos = a.position;
            a.position = b.position;
            b.position = tempPos;
        }
    }

    /// <summary>
    /// Application.Quit has no effect inside the editor.
    /// </summary>
    public static void Quit()
    {
        Application.Quit();
    }
}
