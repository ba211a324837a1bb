using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// Base of the panels that WidgetManager shows by name.
    /// </summary>
    public class Widget : MonoBehaviour
    {
        protected virtual void Awake()
        {
        }

        /// <summary>
        /// Releases this widget from the manager: it leaves the shown stack and the pool.
        /// </summary>
        public void DestroyWidget()
        {
            WidgetManager.Release(this);
        }
    }
}
