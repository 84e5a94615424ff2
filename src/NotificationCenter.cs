/*
 * Keeps two registries keyed by notification name: components that receive notifications through
 * SendMessage, and plain callbacks identified by an increasing ulong ID. PostNotification first
 * messages each registered component's GameObject, pruning destroyed components, then runs every
 * callback registered under the same name. DefaultCenter is created lazily and shared. A component
 * entry leaves its list only once the component has been destroyed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 通知中心：观察者按通知名注册，发通知时调用观察者上与通知同名的方法（带 Notification 参数或无参数，
/// 经 SendMessage，与 Unity 一样不送给未激活或已销毁的对象）；也可按通知名注册一个回调，凭返回的 ID 注销。
/// </summary>
public class NotificationCenter
{
    private static NotificationCenter defaultCenter;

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

    private readonly Dictionary<string, List<Component>> observers = new Dictionary<string, List<Component>>();
    private readonly Dictionary<ulong, KeyValuePair<string, Action>> actions = new Dictionary<ulong, KeyValuePair<string, Action>>();
    private ulong lastActionId;

    public void AddObserver(Component observer, string name, object sender = null)
    {
        if (string.IsNullOrEmpty(name))
        {
            Debug.Log("Null name specified for notification in AddObserver.");
            return;
        }
        // Each component is listed at most once per name, so registering it twice does not deliver
        // twice.
        if (!observers.TryGetValue(name, out List<Component> list))
        {
            list = new List<Component>();
            observers[name] = list;
        }
        if (!list.Contains(observer))
        {
            list.Add(observer);
        }
    }

    public ulong AddObserver(string name, Action action)
    {
        // IDs start at 1 and are never reused; removing an ID that is not registered does nothing.
        actions[++lastActionId] = new KeyValuePair<string, Action>(name, action);
        return lastActionId;
    }

    public void RemoveObserver(ulong actionId)
    {
        actions.Remove(actionId);
    }

    public void PostNotification(object aSender, string aName)
    {
        PostNotification(new Notification(aSender, aName));
    }

    public void PostNotification(object aSender, string aName, Hashtable aData)
    {
        PostNotification(new Notification(aSender, aName, aData));
    }

    public void PostNotification(Notification aNotification)
    {
        if (string.IsNullOrEmpty(aNotification.name))
        {
            Debug.Log("Null name sent to PostNotification.");
            return;
        }
        if (observers.TryGetValue(aNotification.name, out List<Component> list))
        {
            // Iterates over a copy so destroyed entries can be removed from the live list
            // mid-loop; Unity's overloaded null check catches destroyed components.
            foreach (Component observer in list.ToArray())
            {
                if (observer == null)
                {
                    list.Remove(observer);
                }
                else
                {
                    observer.gameObject.SendMessage(aNotification.name, aNotification, SendMessageOptions.DontRequireReceiver);
                }
            }
        }
        // The snapshot lets callbacks add or remove registrations while posting. The ContainsKey
        // check skips callbacks removed earlier in the same post, and callbacks added during the
        // post do not run until the next one.
        foreach (var pair in new List<KeyValuePair<ulong, KeyValuePair<string, Action>>>(actions))
        {
            if (pair.Value.Key == aNotification.name && actions.ContainsKey(pair.Key))
            {
                pair.Value.Value?.Invoke();
            }
        }
    }
}
