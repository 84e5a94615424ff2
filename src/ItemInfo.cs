/*
 * A value type that bundles a sprite name, model path, action parameter, selection callback, and
 * local position, scale and rotation.
 */
using System;
using UnityEngine;

/// <summary>
/// 储存装扮所需的饰品参数
/// </summary>
public struct ItemInfo
{
    //精灵图片名字
    public string sprname;
    public string ModelLuJin;
    public string Actionparameter;

    //装扮选择回调
    public Action<string> _click;
    public Vector3 _localPosition;
    public Vector3 _localScale;
    public Vector3 _localEulerAngles;
}
