/*
 * Fixes a lifecycle order for subclasses: variables are set up in Awake and notifications are
 * registered in Start. On destroy, notifications are unregistered before custom cleanup runs.
 */
using UnityEngine;

public abstract class GameMonoClassBase:MonoBehaviour
{
    protected abstract void IniteVariable();
    protected abstract void RegisterDataNotify();
    protected abstract void CustomerDestroy();
    protected abstract void UnregisterDataNotify();
    protected virtual void Awake()
    {
        IniteVariable();
    }
    protected virtual void Start()
    {
        RegisterDataNotify();
    }
    protected virtual void OnDestroy()
    {
        UnregisterDataNotify();
        CustomerDestroy();
    }

}
