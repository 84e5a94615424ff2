/*
 * Declares one setup call whose callback receives an ItemPinJie.
 */
using System;

public interface IHeiDongRewardItemUIViewModel
{
    void InitRewardItem(Action<ItemPinJie> onCloseDetailWindow);
}
