/*
 * Declares item view setters for equipped, chosen, new and in-use, plus refresh.
 */
using UnityEngine;

public interface IShiYongItemViewModelBase
{
    void SetPartOnEquiped(bool onEquiped);
    void SetPartOnChoose(bool onChoose);
    void SetPartIsNew(bool isNew);
    void SetOnUse(bool onUse);
    void RefreshItem();
}
