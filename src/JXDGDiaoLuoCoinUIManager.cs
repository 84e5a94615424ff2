/*
 * Spawns pooled drop effects under a parent transform, one per call to ShowAttackOnceDiaoLuoCoin,
 * and returns the parent's children to the default pool when the component is disabled. Each
 * spawned view model gets the current BaoZouDiaoLuo level value, a side flag that alternates
 * between spawns, and the caller's completion callback.
 */
using BrireRel;
using System;
using UnityEngine;

public class JXDGDiaoLuoCoinUIManager : MonoBehaviour
{
    [SerializeField] private Transform _tranDiaoLuoParent;
    private bool isLeft;
    /// <summary>
    /// Resolved through the factory on every access rather than cached.
    /// </summary>
    private JXDGDataLoginManager curJXDGDataLoginManager { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager(); } }
    private int CurBaoZouOneCeReward
    {
        get
        {
            // Read again at each spawn, so every drop uses the level value current at that moment.
            string ReturnLeft = curJXDGDataLoginManager.GetCurShuXingLevelDataByType(FaLaoHuHang.JiaFaLao(ShuXingType.BaoZouDiaoLuo.ToString())).NowLevelValue;
            return FaLaoHuHang.JieFaLaoZheng(ReturnLeft);
        }
    }

    private void OnDisable()
    {
        for (int i = 0; i < _tranDiaoLuoParent.transform.childCount; i++)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(_tranDiaoLuoParent.GetChild(i).gameObject);
        }
    }
    #region 外部调用

    public void ShowAttackOnceDiaoLuoCoin(Action diaoLuoAnimaitonEndDo)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/MiniCodeVPre/$$BaozouGetCoin",
            (gobj) =>
            {
                GameObject curDiaoLuoGObj = gobj;
                // Resets the reused object to the parent's origin, unrotated, at unit scale.
                curDiaoLuoGObj.transform.parent = _tranDiaoLuoParent;
                curDiaoLuoGObj.transform.localPosition = Vector3.zero;
                curDiaoLuoGObj.transform.localEulerAngles = Vector3.zero;
                curDiaoLuoGObj.transform.localScale = Vector3.one;
                JXDGBaoZouDiaoLuoViewModel curDiaoLuoVM = curDiaoLuoGObj.GetComponent<JXDGBaoZouDiaoLuoViewModel>();      
                curDiaoLuoVM.ShowView();
                curDiaoLuoVM.SetDiaoLuoInfo(CurBaoZouOneCeReward, isLeft, diaoLuoAnimaitonEndDo);

                // Flips only after a spawn is configured, so the first drop gets false, the second
                // true, and so on.
                isLeft = !isLeft;
            }
        );
  
    }


    #endregion
}
