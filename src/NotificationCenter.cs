using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Named messages between scripts: observers register for a name, and a post sends that name with
/// a Notification to each observer still alive.
/// </summary>
public class NotificationCenter : MonoBehaviour
{
    static NotificationCenter defaultCenter;

    /// <summary>
    /// Made on first use and kept across scene loads; made again after it has been destroyed.
    /// </summary>
    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                GameObject centerObject = new GameObject("Default Notification Center");
                DontDestroyOnLoad(centerObject);
                defaultCenter = centerObject.AddComponent<NotificationCenter>();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            observers = new List<Component>();
            notifications.Add(name, observers);
        }
        if (!observers.Contains(observer))
        {
            observers.Add(observer);
        }
    }

    public void PostNotification(Component sender, string name)
    {
        PostNotification(sender, name, null);
    }

    /// <summary>
    /// Observers destroyed since they registered are dropped; the rest get the message in the
    /// order they registered.
    /// </summary>
    public void PostNotification(Component sender, string name, Hashtable data)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(name, out observers))
        {
            return;
        }
        observers.RemoveAll(observer => observer == null);

        Notification notification = new Notification(sender, name, data);
        // A copy, so observers added or removed while the message is handled don't disturb the loop.
        foreach (Component observer in observers.ToArray())
        {
            if (observer != null)
            {
                observer.gameObject.SendMessage(name, notification, SendMessageOptions.DontRequireReceiver);
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }
}
