/*
 * Shows one lucky reward slot. SetLucky takes the part's prefab from the default object pool and
 * mounts it under the model point. The label and the got marker show the slot's text and owned
 * state, and subclasses may override SetLuckyIsGot to pair a different object with the marker.
 */
using UnityEngine;
using BrireRel;

/// <summary>
/// Holiday Boss Lucky Item Div
/// </summary>

public class HolidayBossLuckyGiftItem : ViewBase
{

    #region System Inspector Variables
    [SerializeField]
    protected GameObject GobjLuckyGot;
    [SerializeField]
    protected UILabel LabLuckyGaiLv;
    [SerializeField]
    protected Transform GobjModelPoint;
    #endregion

    #region Public Functions
    public void SetLucky(IPartData hair, int layer)
    {
        // The pool returns the object through the callback, so the model can appear after this
        // method returns. Each call adds another instance under GobjModelPoint, and nothing here
        // removes an earlier one.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(hair.PartPrefabPath, delegate (GameObject gobj)
        {
            GameObject modelObj = gobj;
            modelObj.transform.parent = GobjModelPoint;
            modelObj.transform.localPosition = Vector3.zero;
            modelObj.transform.localEulerAngles = Vector3.zero;
            modelObj.transform.localScale = Vector3.one;
            // NGUITools.SetLayer also sets the layer on every child of the pooled object, not just
            // its root.
            NGUITools.SetLayer(modelObj, layer);
            modelObj.SetActive(true);
        });
    }

    #endregion

    #region Call Back Functions

    public void RefreshLuckyGaiLv(string text)
    {
        LabLuckyGaiLv.SetTextEx(text);
    }

    public virtual void SetLuckyIsGot(bool isGot)
    {
        // The marker and the label are exclusive: true shows the marker and hides the label, and
        // false does the reverse.
        GobjLuckyGot.SetActiveEx(isGot);
        LabLuckyGaiLv.SetActiveEx(!isGot);
    }

    #endregion

}
