/*
 * Carries one posted event. Its name doubles as the method name NotificationCenter calls on
 * observers, and its data may be null.
 */
using System.Collections;

/// <summary>一条通知：谁发的、叫什么（即观察者上接收它的方法名）、带的数据</summary>
public class Notification
{
    public object sender;
    public string name;
    public Hashtable data;

    public Notification(object aSender, string aName) : this(aSender, aName, null) { }

    public Notification(object aSender, string aName, Hashtable aData)
    {
        sender = aSender;
        name = aName;
        data = aData;
    }
}
