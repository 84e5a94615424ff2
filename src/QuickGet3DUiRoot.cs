/*
 * Exposes the instance that most recently ran Awake through a static accessor, which logs an error
 * while none exists.
 */
using UnityEngine;

public class QuickGet3DUiRoot : MonoBehaviour
{

    static QuickGet3DUiRoot _getObj;

    public static QuickGet3DUiRoot sharedRoot()
    {
        if (_getObj == null)
        {
            Debug.LogError("null ui root");
        }
        return _getObj;
    }

    private void Awake()
    {
        _getObj = this;
    }
}
