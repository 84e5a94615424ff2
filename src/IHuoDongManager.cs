/*
 * Single-method contract that shows the HuoDong UI, with one callback for when the window shows
 * and one for when it closes.
 */
using UnityEngine;
using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public interface IHuoDongManager
{
    void ShowHuoDong(Action onShowWindow, Action onCloseWindow);
}
