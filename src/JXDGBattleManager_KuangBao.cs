/*
 * Runs the tap-attack phase. IniteBaoZouUIManager must be called first: it stores the player and
 * registers two callbacks with the UI manager. The first turns tap counting on after the 3-2-1
 * countdown, and the second turns it off when the battle timer ends. ShowBaoZouPage resets and
 * opens the page. While counting is on, Update turns each new touch into a player attack and a UI
 * coin effect, and reports the taps gathered in each 0.17 s window.
 */
using BrireRel;
using System;
using UnityEngine;

public class JXDGBattleManager_KuangBao : MonoBehaviour
{
    [SerializeField] private JXDGKuangBaoUIManager _curKuangBaoUIManager;
    private JXDGPlayerManager _curPlayerManager;
    private bool isStart;
    private float CurJianGe;
    private int curTapCount;
    /// <summary>
    /// Length in seconds of each counting window; when it ends, the count is sent to the UI and
    /// reset.
    /// </summary>
    private float TongJiJianGe = 0.17f;
    /// <summary>
    /// Minimum number of frames between counted taps.
    /// </summary>
    private float JiShiQi = 3;
    private  int LastTotalFaram;

    #region 外部调用

    /// <summary>
    /// 初始化玩家
    /// </summary>
    /// <param name="curPlayerManager"></param>
    public void IniteBaoZouUIManager(JXDGPlayerManager curPlayerManager, Action closeWindowCB)
    {
        _curPlayerManager = curPlayerManager;
        _curKuangBaoUIManager.IniteBaoZouUIManager(EndZBDaoJiShiDo, EndDaoJiShiDo, closeWindowCB);
    }

    public void ShowBaoZouPage()
    {
        this.gameObject.SetActive(true);
        // Counting stays off until EndZBDaoJiShiDo is called back when the 3-2-1 countdown ends.
        isStart = false;
        _curKuangBaoUIManager.RefreshTapAM(0);
        _curPlayerManager.SwichIdelState();
        _curKuangBaoUIManager.ShowBaoZouUIManager();
    }

    public void HideBaoZouPage()
    {
        isStart = false;
        // The player object is reactivated on hide.
        _curPlayerManager.gameObject.SetActive(true);
        _curPlayerManager.SwichIdelState();
        _curKuangBaoUIManager.HideBaoZouUIManager();
        this.gameObject.SetActive(false);
    }


    #endregion

    #region 运算TapPM

    private void Update()
    {
        if (!isStart)
        {
            return;
        }
        CurJianGe += Time.deltaTime;
        // A touch within 3 frames of the last counted tap is ignored. This early return also skips
        // the window refresh, so a refresh can land up to 3 frames late.
        if (Time.frameCount - LastTotalFaram < JiShiQi)
        {
            return;
        }
        if (CurJianGe >= TongJiJianGe)
        {
            _curKuangBaoUIManager.RefreshTapAM(curTapCount);
            CurJianGe = 0;
            curTapCount = 0;
        }
        //玩家执行抛硬币操作
        if (GetUserInput())
        {
            // Caps each window at 200 taps; further taps are dropped until the window resets.
            if(curTapCount >= 200)
            {
                return;
            }
            curTapCount++;
            AttackCoin();
            // The frame of the last counted tap is stored to enforce the 3-frame gap.
            LastTotalFaram = Time.frameCount;
        }
    }

    /// <summary>
    /// 抛硬币
    /// </summary>
    private void AttackCoin()
    {
        _curPlayerManager.SwichAttackState(JXDGDaoGuangType.Normal);
        _curKuangBaoUIManager.AttackUIShow();
    }

    #endregion


    #region 私有方法


    private void EndZBDaoJiShiDo()
    {
        isStart = true;
    }

    private void EndDaoJiShiDo()
    {
        isStart = false;
        _curPlayerManager.SwichIdelState();
    }


    /// <summary>
    /// Only touch 0 is checked, and only in the frame it begins, so a held finger counts once. No
    /// mouse input is read.
    /// </summary>
    private bool GetUserInput()
    {
        bool isDown = false;
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isDown = true;
            }
        }
        return isDown;
    }
    #endregion


}
