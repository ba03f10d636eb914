using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Posts a named notification to every observer of that name that is still alive, as a message of that
/// name with the Notification as its argument.
/// </summary>
public class NotificationCenter
{
    public static NotificationCenter DefaultCenter { get; } = new NotificationCenter();

    readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();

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

    public void AddObserver(Component observer, string name)
    {
        if (!observers.ContainsKey(name)) observers[name] = new List<Component>();
        if (!observers[name].Contains(observer)) observers[name].Add(observer);
    }

    public void PostNotification(Component sender, string name, Hashtable data = null)
    {
        if (!observers.TryGetValue(name, out var list)) return;
        list.RemoveAll(o => o == null);
        var note = new Notification(sender, name, data);
        foreach (var observer in list.ToArray())
        {
            if (observer != null) observer.gameObject.SendMessage(name, note);
        }
    }
}
