using System.Collections.Generic;
using UnityEngine;

namespace milaTor.Widget
{
    /// <summary>
    /// Shows widgets by name and keeps the shown ones on a stack, the last shown on top.
    /// PoolOnLoad widgets are loaded inactive in Awake and reused; the others are loaded from
    /// their prefab path on each Show.
    /// </summary>
    public class WidgetManager : MonoBehaviour
    {
        private static WidgetManager instance;

        /// <summary>
        /// The scene's manager (set in its Awake), or one made on first use and kept across loads.
        /// </summary>
        public static WidgetManager Instance
        {
            get
            {
                if (instance == null)
                {
                    GameObject obj = new GameObject("WidgetManager");
                    DontDestroyOnLoad(obj);
                    instance = obj.AddComponent<WidgetManager>();
                }
                return instance;
            }
        }

        public List<WidgetData> widgetDatas = new List<WidgetData>();

        private Dictionary<WidgetName, Widget> pool = new Dictionary<WidgetName, Widget>();
        private List<Widget> stack = new List<Widget>();

        public int nowStackSize
        {
            get { return stack.Count; }
        }

        void Awake()
        {
            instance = this;
            for (int i = 0; i < widgetDatas.Count; i++)
            {
                if (widgetDatas[i].PoolOnLoad)
                {
                    LoadToPool(widgetDatas[i]);
                }
            }
        }

        /// <summary>
        /// Shows the widget of this name on top of the stack.
        /// </summary>
        public Widget Show(WidgetName id)
        {
            WidgetData data = widgetDatas.Find(d => d.Id == id);
            Widget widget;
            if (data.PoolOnLoad)
            {
                if (!pool.TryGetValue(id, out widget) || widget == null)
                {
                    widget = LoadToPool(data);
                }
                widget.gameObject.SetActive(true);
            }
            else
            {
                widget = Load(data);
            }
            stack.RemoveAll(w => ReferenceEquals(w, widget));
            stack.Add(widget);
            return widget;
        }

        /// <summary>
        /// Closes the top widget. With backToPool a pooled widget is hidden and kept in the pool;
        /// otherwise, and for widgets not pooled, it is destroyed.
        /// </summary>
        public void HideLastOne(bool backToPool)
        {
            Widget widget = stack[stack.Count - 1];
            stack.RemoveAt(stack.Count - 1);
            if (backToPool && IsPooled(widget))
            {
                widget.gameObject.SetActive(false);
            }
            else
            {
                RemoveFromPool(widget);
                Destroy(widget.gameObject);
            }
        }

        /// <summary>
        /// Drops a widget from the manager's stack and pool; makes no manager when none exists.
        /// </summary>
        internal static void Release(Widget widget)
        {
            if (instance == null)
            {
                return;
            }
            instance.stack.RemoveAll(w => ReferenceEquals(w, widget));
            instance.RemoveFromPool(widget);
        }

        private Widget LoadToPool(WidgetData data)
        {
            Widget widget = Load(data);
            widget.gameObject.SetActive(false);
            pool[data.Id] = widget;
            return widget;
        }

        private Widget Load(WidgetData data)
        {
            GameObject obj = Instantiate(Resources.Load<GameObject>(data.perfabPath)) as GameObject;
            obj.transform.SetParent(transform);
            return obj.GetComponent<Widget>();
        }

        private bool IsPooled(Widget widget)
        {
            foreach (Widget pooled in pool.Values)
            {
                if (ReferenceEquals(pooled, widget))
                {
                    return true;
                }
            }
            return false;
        }

        private void RemoveFromPool(Widget widget)
        {
            foreach (KeyValuePair<WidgetName, Widget> pair in pool)
            {
                if (ReferenceEquals(pair.Value, widget))
                {
                    pool.Remove(pair.Key);
                    return;
                }
            }
        }
    }
}
