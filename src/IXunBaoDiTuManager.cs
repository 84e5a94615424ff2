/*
 * ActiveDiTu takes an onUpgradeJiNengLevel callback that receives a Transform. The contract also
 * covers restart, deactivate, guide-event registration and pause.
 */
using DG.Tweening;
using System;

using UnityEngine;
using UnityEngine.UI;

public interface IXunBaoDiTuManager
{
    void RestartZhuangTai();

    void UnactiveDiTu();

    void ActiveDiTu(Action<Transform> onUpgradeJiNengLevel);

    void RigisterGuideEvent();
    /// <summary>
    /// 是否暂停地图
    /// </summary>
    void SetDiTuPause(bool pause);
}
