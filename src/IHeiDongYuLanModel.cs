/*
 * Model contract refreshed for an ItemPinJie and an up flag. TryOpenGaiLvUpYuLan reports its
 * chosen grade through the out parameter, and ChangeToNext and ChangeToPrevious hand the resulting
 * ItemPinJie to their callback.
 */
using System;
using DG.Tweening;
using UnityEngine;

public interface IHeiDongYuLanModel
{
    void RefreshData(ItemPinJie pinJie,bool isGaiLvUp);
    bool TryOpenGaiLvUpYuLan(out ItemPinJie pinJie);
    bool CheckHaveGaiLvUpDataByPinJie(ItemPinJie pinJie,bool isGaiLvUp);
    void CloseYuLan();
    void ChangeToNext(Action<ItemPinJie> onDataChanged);
    void ChangeToPrevious(Action<ItemPinJie> onDataChanged);
    void ShowYuLan();
    void ShowNotPinJieTips(bool isGaiLvUp);
    void ShowNotGaiLvUpTips();

}
