/*
 * Named-message hub. AddObserver files a component under a message name at most once. Posting
 * wraps the sender, name and optional Hashtable in a Notification and SendMessages it to each
 * observer under that name, so an observer needs a method with exactly that name. Posting a name
 * nobody observes does nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 消息中心: 发送消息时调用观察者同名的方法
/// </summary>
public class NotificationCenter
{
    static NotificationCenter defaultCenter;

    public static NotificationCenter DefaultCenter
    {
        get
        {
            if (defaultCenter == null)
            {
                defaultCenter = new NotificationCenter();
            }
            return defaultCenter;
        }
    }

    Dictionary<string, List<Component>> notifications = new Dictionary<string, List<Component>>();

    public void AddObserver(Component observer, string name)
    {
        if (!notifications.ContainsKey(name))
        {
            notifications[name] = new List<Component>();
        }
        if (!notifications[name].Contains(observer))
        {
            notifications[name].Add(observer);
        }
    }

    public void PostNotification(Component sender, string name, Hashtable data = null)
    {
        PostNotification(new Notification(sender, name, data));
    }

    public void PostNotification(Notification note)
    {
        List<Component> observers;
        if (!notifications.TryGetValue(note.name, out observers))
        {
            return;
        }
        // Destroyed components compare equal to null through Unity's overloaded ==, so this
        // removes them from the list for good.
        observers.RemoveAll(observer => observer == null);
        // The loop runs over a copy so a handler can add observers for this name without breaking
        // it; the null check skips any observer destroyed in the meantime.
        foreach (Component observer in observers.ToArray())
        {
            if (observer != null)
            {
                observer.SendMessage(note.name, note);
            }
        }
    }

    public class Notification
    {
        public Component sender;
        public string name;
        public Hashtable data;

        public Notification(Component sender, string name, Hashtable data = null)
        {
            this.sender = sender;
            this.name = name;
            this.data = data;
        }
    }
}
