// Stand-in for Unity Standard Assets' cross-platform input (not the real library): named virtual axes and the touch button that drives one.
using System.Collections.Generic;
using UnityEngine;

namespace UnityStandardAssets.CrossPlatformInput
{
    public static class CrossPlatformInputManager
    {
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        /// <summary>The axis value; 0 for an axis never set.</summary>
        public static float GetAxis(string name)
        {
            float value;
            return axes.TryGetValue(name, out value) ? value : 0f;
        }

        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }
    }

    /// <summary>Holds its axis at axisValue while pressed and puts it back to 0 on release.</summary>
    public class AxisTouchButton : MonoBehaviour
    {
        public string axisName = "Horizontal";
        public float axisValue = 1;

        bool pressed;

        public void OnPointerDown()
        {
            pressed = true;
            CrossPlatformInputManager.SetAxis(axisName, axisValue);
        }

        public void OnPointerUp()
        {
            pressed = false;
            CrossPlatformInputManager.SetAxis(axisName, 0);
        }

        void Update()
        {
            if (pressed) CrossPlatformInputManager.SetAxis(axisName, axisValue);
        }
    }
}
