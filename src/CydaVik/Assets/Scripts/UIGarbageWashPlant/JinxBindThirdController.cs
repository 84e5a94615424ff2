using System;
using BrireRel;
using BrireRel.GameCenter;
using UnityEngine;
using Random = UnityEngine.Random;

public class JinxBindThirdController : MonoBehaviour
{
    public static bool isDebug = false;

    public static void BindThird(Action<string, string> onSuccess)
    {
    }

    public static void Log(object msg)
    {
        if (msg == null || !isDebug)
        {
            return;
        }
        Debug.Log("== disanfang.Bind==" + msg);
    }
}
