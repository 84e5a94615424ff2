/*
 * Subclass of HuoDongDuiHuanItemUIView that adds no members and reuses its behavior unchanged.
 */
using UnityEngine;

public class XunBaoDuiHuanItemUIView : HuoDongDuiHuanItemUIView
{
}
