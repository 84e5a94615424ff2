using UnityEngine;
using System;
using JinxSteal;
using Newtonsoft.Json;
using Zenject;
using Newtonsoft.Json.Linq;

public interface IHuoDongManager
{
    void ShowHuoDong(Action onShowWindow, Action onCloseWindow);
}
