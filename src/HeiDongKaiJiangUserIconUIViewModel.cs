/*
 * Shows the player's current avatar icon and a month-card effect in the corner of the draw screen.
 * The view model subscribes to the equipped-icon and owned-card events in OnInite and unsubscribes
 * in OnDestroy. On each icon change it first returns the previous icon prefab to the object pool.
 * It then asks the view to load the new prefab under iconPrePaPa, remembers that prefab's layer
 * and moves it to layer 6. The card effect is placed on the same layer and shown whenever the card
 * id is non-empty.
 */
using System;
using BrireRel;
using UnityEngine;


public class HeiDongKaiJiangUserIconUIView : ViewBase
{
    /// <summary>
    /// 粉钻特效
    /// </summary>
    [SerializeField] GameObject YueKaEffect;

    /// <summary>
    /// icon的预设的父物体的父物体
    /// </summary>
    [SerializeField] Transform iconPrePaPa;

    /// <summary>
    /// If iconPrePaPa is null, nothing is loaded and callBack is never invoked.
    /// </summary>
    public void LoadNewIconPrefab(string PrePath, Action<GameObject> callBack)
    {
        if (iconPrePaPa != null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool(PrePath, (gobj) =>
            {
                // The object stays inactive while it is reparented and its transform is reset, and
                // is re-enabled only once it sits in its final place.
                gobj.SetActive(false);
                gobj.transform.parent = iconPrePaPa;
                gobj.transform.localPosition = Vector3.zero;
                gobj.transform.localEulerAngles = Vector3.zero;
                gobj.transform.localScale = Vector3.one;
                gobj.SetActive(true);
                callBack.Invoke(gobj);
            });
        }
    }

    public void SetYueKaStatus(bool status)
    {
        YueKaEffect.SetActiveEx(status);
    }

    public void SetYueKaEffectLayer(int layer)
    {
        YueKaEffect.SetLayerEx(layer, true);
    }

}

[RequireComponent(typeof(HeiDongKaiJiangUserIconUIView))]
public class HeiDongKaiJiangUserIconUIViewModel : ViewModeBase<HeiDongKaiJiangUserIconUIView>
{
    GameObject iconPre;
    private int beforeLayer;
    protected override void OnInite()
    {
        UserIconDataManager.RegisterCurEquipedUserIconIdEvent(CheckUserIcon);
        YueKaDataManager.RegisterOwnYueKaIdEvent(CheckOwnYueKaId);
        // Layer 6 is the same layer that CheckUserIcon gives the icon prefab, so the effect and
        // the icon render together.
        mUIView.SetYueKaEffectLayer(6);
    }

    private void OnDestroy()
    {
        UserIconDataManager.UnregisterCurEquipedUserIconIdEvent(CheckUserIcon);
        YueKaDataManager.UnregisterOwnYueKaIdEvent(CheckOwnYueKaId);
    }

    void CheckUserIcon(string picString)
    {
        // The old icon is returned even when the new string is empty, so an empty id simply clears
        // the icon.
        ReturnIconPrefab();
        if (string.IsNullOrEmpty(picString))
        {
            return;
        }
        var userIcon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(picString);
        mUIView.LoadNewIconPrefab(userIcon.PrePath, (gameobj) =>
        {
            iconPre = gameobj;
            if (iconPre != null)
            {
                // The original layer is saved so that ReturnIconPrefab can restore it before the
                // object goes back to the pool.
                this.beforeLayer = iconPre.layer;
                iconPre.SetLayerEx(6, true);
            }
        });
    }

    void CheckOwnYueKaId(string yueKaId)
    {
        // A null or empty card id hides the effect; any other value shows it.
        mUIView.SetYueKaStatus(!string.IsNullOrEmpty(yueKaId));
    }


    void ReturnIconPrefab()
    {
        if (iconPre != null)
        {
            // The layer is restored before pooling, so the next user of the pooled object does not
            // inherit layer 6.
            this.iconPre.SetLayerEx(beforeLayer, true);
            ObjectPool.DefaultObjectPool.returnObjectToPool(iconPre);
            iconPre = null;
        }
    }

}
