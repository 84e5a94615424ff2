/*
 * Runs the tap-driven boss fight. IniteBossPageUIManager routes the page UI's events to this
 * manager, and ShowBossBattlePage starts the page's opening countdown. When that countdown ends,
 * ZBDaoJiShiDoneDo runs an optional one-time guide and then sets isStart, after which Update turns
 * each new touch into AttackBoss. AttackBoss asks the data manager for the hit result and drives
 * the boss model, the player blade and the damage text. On a kill it stops input and opens the
 * victory window two seconds later, whose buttons grant the reward and either return or load the
 * next boss.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;
using UnityEngine.UI;
using System;

public class JXDGBattleManager_Boss : MonoBehaviour
{
    [SerializeField]
    private JXDGBossModelContral curBossContral;
    [SerializeField]
    private JXDGBossPageUIManager curBattleBossPageUI;
    private JXDGDataLoginManager curJXDGDataLoginManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager();
        }
    }
    JXDGPlayerManager curPlayerManager;

    /// <summary>
    /// Minimum frame gap between attacks, compared against Time.frameCount: with the last attack on
    /// frame 100, taps on frames 101 and 102 are ignored and frame 103 can attack.
    /// </summary>
    private float JiShiQi = 3f;
    private Action SuccessReturnCB;
    private Action OnKillBossGuideCallBack;
    private Action<Action> OnStartBossGuideCallBack;

    private int CurfingerId;

    bool isPuase = false;
    bool isStart = false;
    private Action _refreshHuoBi;
    /// <summary>
    /// Updated only when a tap lands, so the gap counts from the last attack rather than the last
    /// touch.
    /// </summary>
    private int LastTotalFaram = 0;
    private void Update()
    {
        if (!isStart)
        {
            return;
        }
        if (isPuase)
        {
            return;
        }
        int dis = Time.frameCount - LastTotalFaram;
        if (dis < JiShiQi)
        {
            return;
        }
        if (GetUserInput())
        {
            AttackBoss();
            LastTotalFaram = Time.frameCount;
        }
    }
    public void IniteBossPageUIManager(JXDGPlayerManager JXDGPlayerManager, Action SucessclickReturnDo, Action failclickReturnDo, Action refreshHuoBi)
    {
        _refreshHuoBi = refreshHuoBi;
        SuccessReturnCB = SucessclickReturnDo;
        this.gameObject.SetActive(true);
        this.curBossContral.gameObject.SetActive(true);
        this.curBattleBossPageUI.gameObject.SetActive(true);
        this.curPlayerManager = JXDGPlayerManager;
        // The failure action is passed straight through, so that path grants no reward; the
        // victory and next-boss paths both go through SuccessKillBossGetReward.
        this.curBattleBossPageUI.IniteBossUIManager(SuccessKillBossGetRewardReturnGuaJi, RefrehsNextBoss, failclickReturnDo, ZBDaoJiShiDoneDo, DaoJiShiEndDo);
    }

    public void SetBossGuideCallBack(Action<Action> onStartBossGuideCallBack, Action onKillBossGuideCallBack)
    {
        this.OnStartBossGuideCallBack = onStartBossGuideCallBack;
        this.OnKillBossGuideCallBack = onKillBossGuideCallBack;
    }

    public void ShowBossBattlePage()
    {
        AlneNorADManager.SetIsInSpecailPage(true);
        this.gameObject.SetActive(true);
        curJXDGDataLoginManager.RefreshBossHp();
        curBattleBossPageUI.ShowBossBattleUI();
        curBossContral.SwichBossShowState();
    }
    public void HideBossBattlePage()
    {
        curBattleBossPageUI.HideBossPage();
        curPlayerManager.PauseGameAnimationState(false);
        // Cancels a pending DelayShowShengLiWindows, so the victory window cannot open after the
        // page is hidden.
        StopAllCoroutines();
        this.gameObject.SetActive(false);
        isStart = false;
    }
    void OnApplicationPause(bool pause)
    {
        SetisPuase(pause);
    }

    void SetisPuase(bool pause)
    {
        isPuase = pause;
        curBattleBossPageUI.SetBattleisPause(pause);
        curPlayerManager.PauseGameAnimationState(pause);
    }
    private void AttackBoss()
    {
        JXDGAttackType curAttack;
        int HurtCount;

        // The out values are used below even when the boss dies, so the killing blow still shows
        // its blade effect and damage number.
        if (curJXDGDataLoginManager.AttackBossGetisDead(out curAttack, out HurtCount))
        {
            // Clearing isStart and pausing stops further taps and pauses the timer and the player
            // animation during the two-second victory delay.
            isStart = false;
            this.SetisPuase(true);
            curBossContral.SwichBossDieState();
            StartCoroutine("DelayShowShengLiWindows");
        }
        else
        {
            if (curAttack != JXDGAttackType.WeiMingZhong)
            {
                curBossContral.SwichBossHurtState();
            }
        }
        // LuckyAttack maps to the lucky blade, WeiMingZhong to the miss blade, and any other type
        // to the normal one.
        JXDGDaoGuangType curDaoGuangType = JXDGDaoGuangType.Normal;
        if (curAttack == JXDGAttackType.LuckyAttack)
        {
            curDaoGuangType = JXDGDaoGuangType.Lucky;
        }
        else if (curAttack == JXDGAttackType.WeiMingZhong)
        {
            curDaoGuangType = JXDGDaoGuangType.Miss;
        }

        curPlayerManager.SwichAttackState(curDaoGuangType);
        curBattleBossPageUI.ShowShangHaiText(curAttack, HurtCount);
        curBattleBossPageUI.RefreshXueLevelInfo();
    }
    private IEnumerator DelayShowShengLiWindows()
    {
        yield return new WaitForSeconds(2f);
        OnKillBossGuideCallBack?.Invoke();
        curBattleBossPageUI.ShowShengLiWindows();
    }
    private bool GetUserInput()
    {
        bool isTouchRelease = false;

        // Only the first touch counts, and only in its Began phase, so a held finger triggers at
        // most one attack.
        if (Input.touchCount > 0)
        {
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                isTouchRelease = true;
            }
        }

        return isTouchRelease;
    }

    private void SuccessKillBossGetReward()
    {
        // The DuiHuanBiCount reward is granted only when the boss HP, passed through
        // FaLaoHuHang.JieFaLaoZheng, is zero or less; the boss level refresh and the currency
        // redraw happen either way.
        if (FaLaoHuHang.JieFaLaoZheng(curJXDGDataLoginManager.GetCurBossHp()) <= 0)
        {
            string DuiHuanBiCount = curJXDGDataLoginManager.GetCurBossConfigData().DuiHuanBiCount;

            curJXDGDataLoginManager.AddDuiHuanCount(DuiHuanBiCount, "SuccessKillBossGetReward", "JXDGBattleManager_Boss");
        }

        curJXDGDataLoginManager.RefreshBossNewLevel();
        _refreshHuoBi?.Invoke();
    }
    private void SuccessKillBossGetRewardReturnGuaJi()
    {
        SuccessKillBossGetReward();
        SuccessReturnCB?.Invoke();
    }
    /// <summary>
    /// Starts the next fight without the opening countdown: the page's RefreshNewBossBlood starts
    /// the battle timer directly, and isStart reopens input.
    /// </summary>
    private void RefrehsNextBoss()
    {
        SuccessKillBossGetReward();

        curBossContral.SwichBossShowState();
        curJXDGDataLoginManager.RefreshBossHp();
        curBattleBossPageUI.RefreshNewBossBlood();
        SetisPuase(false);
        isStart = true;
    }
    private void ZBDaoJiShiDoneDo(Action onDone)
    {
        // Continuation that opens input and unpauses, then runs onDone, which the page supplies as
        // its StartBattleBoss.
        Action _startBattleGuide = delegate
        {
            isStart = true;
            isPuase = false;
            this.SetisPuase(false);
            onDone?.Invoke();
        };

        // The guide receives the continuation and must invoke it itself; clearing the field makes
        // the guide run only once.
        if (this.OnStartBossGuideCallBack != null)
        {
            OnStartBossGuideCallBack?.Invoke(_startBattleGuide);  // 启动引导
            OnStartBossGuideCallBack = null;
        }
        else
        {
            _startBattleGuide();
        }
    }
    /// <summary>
    /// Called when the battle timer runs out, so Update takes no more taps while the failure window
    /// shows.
    /// </summary>
    private void DaoJiShiEndDo()
    {
        isStart = false;
    }

    public void ShowKillBossReturnBtnGuideQuanQuan(bool show)
    {
        this.curBattleBossPageUI.ShowReturnGuide(show);
    }

    private void Awake()
    {
        // The global pause event uses the same path as OnApplicationPause, and OnDestroy removes
        // the listener by owner.
        UIListenerData.ShareSingleTon.GameisPause.AddEvent(this, delegate (bool isPause)
        {
            SetisPuase(isPause);
        });
    }
    private void OnDestroy()
    {
        UIListenerData.ShareSingleTon.GameisPause.RemoveEvent(this);
    }
}
