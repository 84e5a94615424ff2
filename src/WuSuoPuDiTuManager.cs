/*
 * Generic base that owns an Animator and three map points of one type. InitDiTuManager hides the
 * map and initializes the points, wiring only MapPoint2 to OnShiQuCoin, so only its pickups reach
 * the subclass. ActiveDiTu shows the object and restarts the loop state from time zero. PauseDiTu
 * freezes playback by setting the animator speed to 0.
 */
using BrireRel;
using UnityEngine;

public abstract class WuSuoPuDiTuManager<T> : MonoBehaviour, IWuSuoPuDiTuManager where T:WuSuoPuDiTuBase
{
    [SerializeField]
    protected Animator MapAnimator;

    [SerializeField]
    protected T MapPoint1;

    [SerializeField]
    protected T MapPoint2;

    [SerializeField]
    protected T MapPoint3;

    protected WuSuoPuDataManager dataManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager(); }
    }

    public virtual void InitDiTuManager()
    {
        UnactiveDiTu();
        MapPoint1.InitTiDu(null);
        MapPoint2.InitTiDu(OnShiQuCoin);
        MapPoint3.InitTiDu(null);
    }

    /// <summary>
    /// Pairs with InitDiTuManager to drop each point's RoleCount subscription.
    /// </summary>
    public virtual void OnCloseEvent()
    {
        MapPoint1.OnCloseEvent();
        MapPoint2.OnCloseEvent();
        MapPoint3.OnCloseEvent();
    }

    public virtual void ActiveDiTu()
    {
        gameObject.SetActive(true);
        MapAnimator.Play("WuSuoPuMaploop", 0, 0);
    }

    public virtual void UnactiveDiTu()
    {
        gameObject.SetActive(false);
    }

    public virtual void PauseDiTu(bool pause)
    {
        MapAnimator.speed = pause? 0 : 1;
    }

    protected abstract void OnShiQuCoin();

    protected abstract void OnFinishDongHua();
}
