/*
 * Keeps one confirm callback and invokes it from Comfirm; with none set, Comfirm does nothing.
 */
using System;
using UnityEngine;

public class LoadingNetwordError : MonoBehaviour
{
    private Action onClickComfirm;

    public void SetOnClickCallback(Action callback)
    {
        onClickComfirm = callback;
    }

    void Comfirm()
    {
        onClickComfirm?.Invoke();
    }
}
