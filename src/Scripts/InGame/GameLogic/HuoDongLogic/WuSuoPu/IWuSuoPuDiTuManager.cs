using JinxRichEnd;
using UnityEngine;
using Slate;
using DG.Tweening;
using WXB;

public interface IWuSuoPuDiTuManager
{
    void ActiveDiTu();
    void UnactiveDiTu();
    void PauseDiTu(bool pause);
}
