/*
 * Extends IShiYongItemViewModelBase with drag and collider toggles, model loading on a layer that
 * defaults to weaponclip, model recycling, try state and item recycling.
 */
using UnityEngine;

public interface IZBItemUIViewModelBase : IShiYongItemViewModelBase
{
    /// <summary>
    /// This static field belongs to the interface rather than to any instance, so every implementer
    /// shares it; it starts false.
    /// </summary>
    static bool CanLoadItemModel = false;
    void EnabledDrag(bool enabled);
    void EnabledBoxCollider(bool enabled);

    void LoadItemModel(LayerEnum layerEnum = LayerEnum.weaponclip);

    void RecycleItemModel();

    void SetIsTry(bool isTry);

    void RecycleItem();


}
