/*
 * Map manager contract to activate or deactivate the DiTu, or to pause and resume it by a bool.
 */
using UnityEngine;
using DG.Tweening;

public interface IWuSuoPuDiTuManager
{
    void ActiveDiTu();
    void UnactiveDiTu();
    void PauseDiTu(bool pause);
}
