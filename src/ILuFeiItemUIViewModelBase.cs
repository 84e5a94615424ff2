/*
 * Declares an item view model that exposes its ILuFeiBaseData and sets chosen, equipped and new
 * states.
 */
using UnityEngine;

public interface ILuFeiItemUIViewModelBase
{
    ILuFeiBaseData CurBaseData { get; }
    void RefreshItem();
    void SetPartOnChoose(bool onChoose);
    void SetPartOnEquiped(bool onEquiped);
    void SetPartIsNew(bool isNew);


}
