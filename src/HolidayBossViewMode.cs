/*
 * Runs the holiday boss page: it loads boss state from mDataService, binds BindableProperty flags
 * to mUIView callbacks, and turns tool clicks into attacks. ClickToolItem writes damage and tool
 * use to the data service at once, then queues one AttackPrefabConfig per use. The LoopAttackBoss
 * coroutine drains that queue and spawns one pooled attack animation per frame. Each animation
 * reports back through OnToolBoomCallBack, which updates the HP bar or starts ChangeToNextBoss.
 * mIsRunning keeps a single coroutine draining the queue, and mBossQieHuangDongHuaZhong blocks
 * clicks and HP updates while a boss exit, entrance or skip plays.
 */
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using BrireRel;
using UnityEngine;
using Random = UnityEngine.Random;
using System;

public class HolidayBossViewMode: HolidayBossPageViewModeBase<HolidayBossView>
{
	string[] mBossNames = new string[]{"", "DianCiRobot", "HeXinRobot", "JiXieRobot", "JueZhanRobot"};
	/// <summary>
	/// Snapshot of one tool use, built in ClickToolItem and read later by the animation callback.
	/// Its HP, coin and tool counts are the values computed at click time, not values read again
	/// when the bomb lands.
	/// </summary>
	public class AttackPrefabConfig
	{
		public string BombPath;
		public BossProperty Property;
		public ZhaDanLevel BombType;
		public int Damage;
		public JinxReward AttackReward;
		public KeZhiStatus KeZhiType;
		public int BeforNewYearCoinCount;
		public int AfterNewYearCoinCount;
		public bool NeedChangeToNextBoss;
		public int BossLessHp;
		public HolidayBossToolItemMode TargetItem;
		public int LessToolCount;
	}
	
	class DiaoLuoPrefabConfig
	{
		public JinxReward Reward;
		public int BeforCount;
		public int AfterCount;
	}
	
	[Header("HolidayBossViewMode")]
	[SerializeField] AnimationEventControl RewardChange;
	[SerializeField] HolidayBossLuckyButton LuckyButton;
	
	/// <summary>
	/// Pending attacks in click order; ClickToolItem fills it and LoopAttackBoss drains it.
	/// </summary>
	private Queue<AttackPrefabConfig> mAttackQueue = new ();
	#region 重要参数

	private BossProperty mCurrentProperty;
	private HolidayBossConfig mCurrentConfig;
	/// <summary>
	/// True while LoopAttackBoss is draining the queue; it is cleared when the queue empties and
	/// reset in OnShowing.
	/// </summary>
	private bool mIsRunning = false;
	#endregion

	#region 主要对象绑定业务逻辑

	private BindableProperty<bool> mIsKillAllBoss = new BindableProperty<bool>(true);
	
	private enum BloodStatus
	{
		JianKang,
		ShouShang,
		YaoSiLe
	}

	/// <summary>
	/// RefreshBossHpUI sets this from the HP ratio: above 0.6 gives JianKang, above 0.3 gives
	/// ShouShang, anything lower gives YaoSiLe.
	/// </summary>
	private BindableProperty<BloodStatus> mBloodStatus = new BindableProperty<BloodStatus>(true, BloodStatus.JianKang);
	private float JianKangBoold = 0.6f;
	private float ShouShangBoold = 0.3f;
	private float TempBooldValue = 0;

	private BindableProperty<bool> mQuickAttack = new BindableProperty<bool>(true, false);
	private BindableProperty<bool> mCanShowQuickButton = new BindableProperty<bool>(true, false);
	private BindableProperty<bool> mCanShowQuickButtonRedPoint = new BindableProperty<bool>(true, false);
	private BindableProperty<bool> mNeedShowChangeButton = new BindableProperty<bool>(true, false);
	
	#endregion

	#region 全局

	private NianShouUIControl mNianShou;
	private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
	/// <summary>
	/// Lets the owning page refuse to switch while attacks are still playing or a boss transition
	/// is in progress.
	/// </summary>
	public bool NeedStopChangePage => mIsRunning || mBossQieHuangDongHuaZhong;
	#endregion
	
	/// <summary>
	/// Order matters here: mCurrentConfig is loaded first because the property, HP and reward
	/// refreshes read it. InitToolList must also run before RefreshAtkUp and RefreshToolList,
	/// because both of those iterate itemList.
	/// </summary>
	protected override void OnInit()
	{
		// nowCount is the NaSha count, and the displayed level is one higher, e.g. a count of 0
		// shows level 1.
		var nowCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha());
		mCurrentConfig = mDataService.GetCurrentBossConfig();
        SetBossLevel(nowCount + 1);
        // Reuses a stored property when one exists; otherwise it picks a new one, passing Xuan as
        // the exclusion.
        if (!mDataService.TryGetBossProperty(out mCurrentProperty))
        {
        	RefreshBossProperty(BossProperty.Xuan);
        }
        mUIView.SetBossPropertyUIView(mCurrentProperty);
        SetBossName(mCurrentProperty);
        mIsKillAllBoss.AddEvent(OnKillAllBoss, invokeOnAdded: true);
		mBloodStatus.AddEvent(OnBloodStatusChange, invokeOnAdded: true);
		mQuickAttack.AddEvent(mUIView.ShowQuickAttackToggle, invokeOnAdded: true);
		mCanShowQuickButton.AddEvent(mUIView.ShowQuickAttackToggleButton, invokeOnAdded: true);
		mCanShowQuickButtonRedPoint.AddEvent(mUIView.ShowQuickAttackToggleRedPoint, invokeOnAdded: true);
		mNeedShowChangeButton.AddEvent(mUIView.ShowChangeButton, invokeOnAdded: true);
	
		// Current HP is max HP minus the NaHai total, e.g. 1000 - 250 shows 750/1000.
		RefreshBossHpUI(FaLaoHuHang.JieFaLaoZheng(mCurrentConfig.BossMaxHp) - FaLaoHuHang.JieFaLaoZheng(mDataService.NaHai()));
		SetBgColor(mCurrentProperty);
		InitToolList();
		// Called once directly so the reward area is filled before any animation event fires; the
		// same method is then registered as the animation callback.
		OnFinishRewardChangeDongHua();
        RewardChange.IniteAnimaitonEvent(OnFinishRewardChangeDongHua, "NianShouGift", -1f, false);
		mUIView.ShowRewardGuang(false);

		RefreshAtkUp();
		RefreshToolList();
		// Quick attack is both offered and switched on from a NaSha count of 9 upward.
		mCanShowQuickButton.Value = nowCount >= 9;
		mQuickAttack.Value = nowCount >= 9;
		mCanShowQuickButtonRedPoint.Value = !JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetIsClickQuickAttackNianShouButton();
		LuckyButton.InitHightHair(mDataService.HightHair);
		LuckyButton.InitLowHair(mDataService.LowHair);
		// The lucky button is enabled only when HightHair or LowHair is non-null.
		LuckyButton.EnableButton(mDataService.HightHair != null || mDataService.LowHair != null);
	}
	
	protected override void OnShowing()
	{
		mIsRunning = false;
		RefreshHairState();
        // Walks children from the last index down, so children that leave AttackPrePaPa do not
        // shift the ones not yet visited.
        for (int i = mUIView.AttackPrePaPa.childCount - 1; i >= 0; i--)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(mUIView.AttackPrePaPa.GetChild(i).gameObject);
        }

        if (NeedCheckSkipOnShowing)
        {
	        NeedCheckSkipOnShowing = false;
		    // The transition flag is raised before the check so clicks are blocked during a skip
		    // tween. It is cleared only when no skip starts, because otherwise ChangeToNextBoss
		    // and SetNianShou take it over.
		    mBossQieHuangDongHuaZhong = true;
		    if (!CheckNeedSkipBoss())
		    {
			    mBossQieHuangDongHuaZhong = false;
		    }
        }
	}

	/// <summary>
	/// A defined GuDingProperty in the config wins; otherwise a random property is chosen with
	/// exclude passed on. ChangeToNextBoss passes the current property as exclude. Either result is
	/// stored in the data service.
	/// </summary>
	void RefreshBossProperty(BossProperty exclude)
	{
		if (Enum.IsDefined(typeof(BossProperty), mCurrentConfig.GuDingProperty))
		{
			mCurrentProperty = BrireRel.EnumGetter<BossProperty>.GetEnum(mCurrentConfig.GuDingProperty);
		}
		else
		{
			mCurrentProperty = HolidayBossServiceManager.RandomPropertyForBoss(exclude);
		}
	    mDataService.SetBossProperty(mCurrentProperty);
	}

	/// <summary>
	/// One-shot callback: SwitchVisiterModel invokes it once after the next boss is shown and then
	/// clears it.
	/// </summary>
	System.Action mOnFinishBossTuiChange = null;
	
	public void SetOnFinishBossTuiChange(System.Action action)
	{
		mOnFinishBossTuiChange = action;
	}

	public void RefreshToolList()
	{
		foreach (var item in itemList)
		{
			item.RefreshItemCount(FaLaoHuHang.JieFaLaoZheng(mDataService.NaT(item.BombToolData.ID)));
		}
	}
	
	public void RefreshAtkUp()
	{
		foreach (var item in itemList)
		{
			item.RefreshAtkUp(mCurrentProperty);
		}
	}

	/// <summary>
	/// True during a boss entrance, exit or skip. ClickToolItem ignores clicks while it is set, and
	/// OnToolBoomCallBack skips its HP and kill handling.
	/// </summary>
	bool mBossQieHuangDongHuaZhong = false;

	/// <summary>
	/// Replaces the boss display object and plays its entrance. When the entrance ends, a boss
	/// whose NaHai total already reaches max HP is finished at once. Otherwise the skip check runs,
	/// and the transition flag is cleared only if no skip starts.
	/// </summary>
	void SetNianShou(BossProperty property,bool isInit)
	{
		if (isInit)
		{
			mBossQieHuangDongHuaZhong = true;
		}

		if (mNianShou!=null)
		{
			mNianShou.DestorySelf();
			mNianShou = null;
		}
			switch (property)
	        {
	            case BossProperty.Wood:
	                mNianShou = NianShouUIControl.Building(mDataService.MuBossPrefabName, mUIView.NianShouPaPa);
	                break;
	            case BossProperty.Water:
	                mNianShou = NianShouUIControl.Building(mDataService.ShuiBossPrefabName, mUIView.NianShouPaPa);
	                break;
	            case BossProperty.Fire:
	                mNianShou = NianShouUIControl.Building(mDataService.HuoBossPrefabName, mUIView.NianShouPaPa);
	                break;
	            case BossProperty.Xuan:
	                mNianShou = NianShouUIControl.Building(mDataService.XuanBossPrefabName, mUIView.NianShouPaPa);
	                break;
	        }
	        // mNianShou stays null for a property the switch does not list; in that case the
	        // entrance callback never runs and the transition flag keeps its value.
	        if (mNianShou!=null)
	        {
				mNianShou.DoShow();
				mNianShou.PlayNianShouJinChangDongHua(()=> {
					if (FaLaoHuHang.JieFaLaoZheng(mCurrentConfig.BossMaxHp) <= FaLaoHuHang.JieFaLaoZheng(mDataService.NaHai()))
                {
                    ChangeToNextBoss();
                    return;
                }
                else
                {
                	if (!CheckNeedSkipBoss())
                	{
						mBossQieHuangDongHuaZhong = false;
                	};
                }
				});
	        }
	}

	void SetBgColor(BossProperty property)
	{
	}

	public void InitShowNianShouUI()
	{
		SetNianShou(mCurrentProperty, true);
	}

	void RefreshBgYunColor()
	{
		mManager.ChangeShineColor(bgColor);
	}
	
	/// <summary>
	/// Yields one frame per dequeued attack, so a multi-use click is staggered. The item's tool
	/// count is set from the snapshot rather than read again. Entries queued while the loop runs
	/// are handled by the same loop.
	/// </summary>
	private IEnumerator LoopAttackBoss()
	{
		while (mAttackQueue.Count > 0)
		{
			var queue_apc = mAttackQueue.Dequeue();
			queue_apc.TargetItem.SetItemCount(queue_apc.LessToolCount);
			ObjectPool.DefaultObjectPool.GetObjectFromPool("BigEvent/JokerBossPre/Attack", (GameObject gobj) =>
			{
				GameObject gaanim = gobj;
				gaanim.transform.parent = mUIView.AttackPrePaPa;
				gaanim.transform.localPosition = new Vector3(0, 0);
				gaanim.transform.localEulerAngles = Vector3.zero;
				gaanim.transform.localScale = Vector3.one;
		
				HolidayBossAttackAnimation animController = gaanim.GetComponent<HolidayBossAttackAnimation>();
				animController.BuildBomb(queue_apc.BombPath);
				animController.SetNeedShowBombEffect(queue_apc.BombType, queue_apc.Property);
				// Each bomb gets a random tilt within ±35 degrees and a random offset.
				animController.SetJiaoDu(new Vector3(0, 0, Random.Range(-35f, 35f)));
				animController.Setpos(new Vector3(Random.Range(-30, 30), Random.Range(0, 100), 0));
				animController.SetDamage(queue_apc.Damage, queue_apc.KeZhiType);
				animController.SetOnToolBoomCallBack(OnToolBoomCallBack, queue_apc);
				animController.StartAttackAnimation();
			},null, null);
			yield return null;
		}
		mIsRunning = false;
	}

	/// <summary>
	/// Drop rewards reach the manager even during a transition. HP and kill handling are skipped
	/// then, so a late hit cannot overwrite the next boss's bar.
	/// </summary>
	void OnToolBoomCallBack(AttackPrefabConfig queue_apc)
	{
		if (queue_apc.AttackReward != null)
		{
			mManager.AddDiaoLuoItem(queue_apc.AttackReward, queue_apc.BeforNewYearCoinCount, queue_apc.AfterNewYearCoinCount);
		}
		
		if (mBossQieHuangDongHuaZhong)
		{
			return;
		}
		
		RefreshBossHpUI(queue_apc.BossLessHp);
		// Only the last snapshot of a killing batch carries NeedChangeToNextBoss.
		if (queue_apc.NeedChangeToNextBoss)
		{
			mBossQieHuangDongHuaZhong = true;
			ChangeToNextBoss();
		}
		else
		{
			mNianShou.PlayBeAttackedDongHua();
		}
	}

	/// <summary>
	/// Also used as the DOTween setter in CheckNeedSkipBoss. Example: 250 of 1000 gives a ratio of
	/// 0.25, which is not above 0.3, so the status becomes YaoSiLe.
	/// </summary>
	void RefreshBossHpUI(int less)
	{
		// Negative remaining HP is shown as 0, and the ratio is capped at 1.
		if (less < 0)
		{
		  less = 0;
	}
		
	  
		var bossMaxHp = FaLaoHuHang.JieFaLaoZheng(mCurrentConfig.BossMaxHp);
		mUIView.SetLabBossHp($"{less}/{bossMaxHp}");
		float rate = (float)less / bossMaxHp;
		if (rate>1)
		{
			rate = 1;
		}
		mUIView.SetSliBossHp(rate);
		if (rate > JianKangBoold)
		{
			mBloodStatus.Value = BloodStatus.JianKang;
		}
		else if (rate > ShouShangBoold)
		{
			mBloodStatus.Value = BloodStatus.ShouShang;
		}
		else
		{
			mBloodStatus.Value = BloodStatus.YaoSiLe;
		}
	}

	/// <summary>
	/// Data advances before any animation plays: ShanHai and ZengSha run first, and the reward
	/// check uses the old config. mCurrentConfig and the property then switch to the next boss. The
	/// view update waits for the exit animation, and also for the chest UI to close when the reward
	/// type is not yet owned.
	/// </summary>
	void ChangeToNextBoss()
	{
		mDataService.ShanHai();
		mDataService.ZengSha();
		mManager.OnKillBoss();
		bool getReward = mDataService.KillBossTryGetHair(mCurrentConfig, out var reward);
		mCurrentConfig = mDataService.GetCurrentBossConfig();
		RefreshBossProperty(mCurrentProperty);
		RewardChange.Play( "NianShouGift" );
		mNianShou.PlayNianShouTuiChangDongHua(() => {
			if (getReward)
			{
				if (!JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(reward.rewardType))
				{
					mManager.OpenChestPlayingUI(reward, () =>
					{
						SwitchVisiterModel();
					}, "HolidayBossEventPageManager", "OnClickTouZi");
				}
				else
				{
					SwitchVisiterModel();
				}
			}
			else
			{
				SwitchVisiterModel();
			}
		});
	}

	/// <summary>
	/// Refreshes the view for the new boss at full HP and spawns it without setting the transition
	/// flag; the flag stays true from the caller until the entrance callback in SetNianShou clears
	/// it.
	/// </summary>
	void SwitchVisiterModel()
	{
		var nowCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha());
        RefreshHairState();
        SetBossLevel(nowCount + 1);
        RefreshBossHpUI(FaLaoHuHang.JieFaLaoZheng(mCurrentConfig.BossMaxHp));
        mUIView.SetBossPropertyUIView(mCurrentProperty);
        SetBossName(mCurrentProperty);
		RefreshAtkUp();
        SetNianShou(mCurrentProperty, false);
        SetBgColor(mCurrentProperty);
        // Quick attack is forced on only at exactly count 9, so later bosses keep the player's
        // choice; the toggle button itself shows for any count from 9 upward.
        if (nowCount == 9)
        {
	        mQuickAttack.Value = true;
        }
        mCanShowQuickButton.Value = nowCount >= 9;
        if (mOnFinishBossTuiChange != null)
        {
	        mOnFinishBossTuiChange();
	        mOnFinishBossTuiChange = null;
        }
	}
	
	public void SetBossName(BossProperty property)
	{
		// The property's int value indexes mBossNames to get the language key.
		string bname = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(mBossNames[(int)property]);
		mUIView.SetBossName(bname);
	}

	void OnKillAllBoss(bool isKillAll)
	{
		mUIView.ShowGobjGift(!isKillAll);
        mUIView.ShowGobjSuperGift(!isKillAll);
		mUIView.ShowXunHuanUI(isKillAll);	
	}

	void OnBloodStatusChange(BloodStatus status)
	{
		switch (status)
		{
			case BloodStatus.JianKang:
				TempBooldValue = JianKangBoold;
				mUIView.SetSliderForegroundColor(Color.yellow);
				mUIView.EnableBooldSliderForegroundTweenColor(false);
				break;
			
			case BloodStatus.ShouShang:
				TempBooldValue = ShouShangBoold;
				mUIView.SetSliderForegroundColor(Color.red);
				mUIView.EnableBooldSliderForegroundTweenColor(false);
				break;
			
			case BloodStatus.YaoSiLe:
				TempBooldValue = 0;
				mUIView.EnableBooldSliderForegroundTweenColor(true);
				break;
		}

	}

	void SetBossLevel(int level)
	{
		mUIView.SetKillLevel(level);
		mUIView.SetBossNum(level);
	}


	/// <summary>
	/// Once the NaSha count reaches BossCount, the loop UI replaces the gift area. Otherwise the
	/// reward animation object is hidden, then shown again only if a kill reward exists for the
	/// current config index.
	/// </summary>
	public void OnFinishRewardChangeDongHua()
	{
		var runCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha());
        
        if (runCount >= mDataService.BossCount())
        {
	        mIsKillAllBoss.Value = true;
        }
        else
        {
	        RewardChange.SetActiveEx(false);
	        // A missing reward config counts as not big.
	        bool isBigReward = mDataService.GetHolidayBossRewardConfigByJiShaCount(mCurrentConfig.Index)?.IsBig == true;
	        var bigReward = mDataService.GetSelfNexttHolidayBossBigRewardConfigByJiShaCount(mCurrentConfig.Index);
	        //奖励刷新
	        mUIView.SetBigRewardUI(bigReward.Reward);
	        mUIView.SetBigRewardLevel(bigReward.Cost);
	        mUIView.SetBigRewardIsGot(mDataService.GetJinDuRewardIsGot(bigReward.ID));
	        if (mDataService.GetDicSelfKillBossReward.TryGetValue(mCurrentConfig.Index, out var reward))
	        {
		        mUIView.SetRewardUI(reward, isBigReward);
		        RewardChange.SetActiveEx(true);
	        }
	
	        mIsKillAllBoss.Value = false;
        }
	}
	
	/// <summary>
	/// For each of HightHair and LowHair, ownership is decided by comparing the JieFaLaoZi result
	/// of IsOwn with UniqueId followed by the fixed suffix. The probability label is refreshed only
	/// while the item is not owned.
	/// </summary>
	public void RefreshHairState()
	{
		var hightHair = mDataService.HightHair;
		if (hightHair != null)
		{
			var partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(hightHair.rewardType);
			var haveRandomPart = FaLaoHuHang.JieFaLaoZi(partData.IsOwn);
			var curPart = $"{partData.UniqueId}_8888";
			bool hadHair = haveRandomPart.Equals(curPart);
			LuckyButton.SetHightLuckyIsGot(hadHair);
			if (!hadHair)
			{
				LuckyButton.RefreshHightLuckyGaiLv(floatTool.ToStringEX(mDataService.GetHightRewardProbability(mCurrentConfig), "P2"));
			}
		}
		
		var lowHair = mDataService.LowHair;
		if (lowHair != null)
		{
			var partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(lowHair.rewardType);
			var haveRandomPart = FaLaoHuHang.JieFaLaoZi(partData.IsOwn);
			var curPart = $"{partData.UniqueId}_8888";
			bool hadHair = haveRandomPart.Equals(curPart);
			LuckyButton.SetLowLuckyIsGot(hadHair);
			if (!hadHair)
			{
				LuckyButton.RefreshLowLuckyGaiLv(floatTool.ToStringEX(mDataService.GetLowRewardProbability(mCurrentConfig), "P2"));
			}
		}
	}

	/// <summary>
	/// Also records the click in local game data, which OnInit reads to decide whether the red dot
	/// shows.
	/// </summary>
	void ClickQuickAttackToggle()
	{
		mQuickAttack.Value = !mQuickAttack.Value;
		mCanShowQuickButtonRedPoint.Value = false;
		JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetIsClickQuickAttackNianShouButton(true);
	}

	public void ShowLuckyWindow()
	{
		mManager.ShowLuckyWindow(floatTool.ToStringEX(mDataService.GetLowRewardProbability(mCurrentConfig), "P2"),
			floatTool.ToStringEX(mDataService.GetHightRewardProbability(mCurrentConfig), "P2"));
	}

	/// <summary>
	/// Checks whether the next level (NaSha count + 1) can be skipped. If so, it tweens the HP bar
	/// from current HP to 0 over 0.5 s and then calls ChangeToNextBoss. It returns true only when a
	/// skip started, which tells callers to keep the transition flag raised.
	/// </summary>
	public bool CheckNeedSkipBoss()
	{
		var canSkip = mDataService.GetBossLevelCanSkip(FaLaoHuHang.JieFaLaoZheng(mDataService.NaSha()) + 1);
		if (canSkip)
		{
			// 播放砍死动画
			var sharedHp = FaLaoHuHang.JieFaLaoZheng(mCurrentConfig.BossMaxHp) - FaLaoHuHang.JieFaLaoZheng(mDataService.NaHai());
			DOTween.To(() => sharedHp, RefreshBossHpUI, 0, 0.5f).OnComplete(ChangeToNextBoss);
			return true;
		}

		return false;
	}

	public bool NeedCheckSkipOnShowing = false;
	
	private List<HolidayBossToolItemMode> itemList;
	private const int QuickStartCost = 9;
	/// <summary>
	/// Pairs configs[i] with the i-th child of ListParent by index. A count mismatch is only
	/// logged, and the loop still walks configs.Count children. Tools C1–C4 and A4 are also handed
	/// to the manager for the guide.
	/// </summary>
	private void InitToolList()
	{
		var configs = JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService().BossBombToolConfigs;
		if (configs.Count != mUIView.ListParent.childCount)
		{
			Debug.LogError("列表节点数量与集合数量不一致，请检查建立列表节点的方法");
		}
		
		itemList = new List<HolidayBossToolItemMode>();
		var totalCount = configs.Count;
		HolidayBossToolItemMode itemMode;
		HolidayBossBombToolConfig config;
		for (int i = 0; i < totalCount; i++)
		{
			config = configs[i];
			itemMode = mUIView.ListParent.GetChild(i).GetComponent<HolidayBossToolItemMode>();
			itemMode.SetToolConfig(config);
			itemMode.RefreshItemCount(FaLaoHuHang.JieFaLaoZheng(mDataService.NaT(config.ID)));
			itemMode.SetOnClickCallBack(ClickToolItem);
			itemMode.ShowView(true);
			itemList.Add(itemMode);

			if (config.ID.Equals("C1"))
			{
				mManager.SetGuideCShui(itemMode);
			}
			else if (config.ID.Equals("C2"))
			{
				mManager.SetGuideCHuo(itemMode);
			}
			else if (config.ID.Equals("C3"))
			{
				mManager.SetGuideCMu(itemMode);
			}
			else if (config.ID.Equals("C4"))
			{
				mManager.SetGuideCXuan(itemMode);
			}
			else if (config.ID.Equals("A4"))
			{
				mManager.SetGuideAXuan(itemMode);
			}
		}
	}

	/// <summary>
	/// All damage and tool use is written to the data service here, and the animation only replays
	/// it. With quick attack on, uses = min(5, ceil(hp / damage), remaining). Example: hp 250,
	/// damage 60 and 10 tools give ceil(4.17) = 5 uses and 300 damage; the snapshots show HP 190,
	/// 130, 70, 10 and then 0.
	/// </summary>
	void ClickToolItem(HolidayBossToolItemMode item)
	{
		if (mBossQieHuangDongHuaZhong)
		{
			return;
		}
		var remainCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaT(item.BombToolData.ID));
		if (remainCount > 0)
		{
			var attackToolTimes = 1;
			var attack = item.BombToolData.Damage;
			var bossHp = FaLaoHuHang.JieFaLaoZheng(mCurrentConfig.BossMaxHp) - FaLaoHuHang.JieFaLaoZheng(mDataService.NaHai());
			// No attack happens once HP is already at or below zero.
			if (bossHp <= 0)
			{
				return;
			}
			if (mQuickAttack.Value)
			{
				var useTimes = (int)Math.Ceiling(bossHp * 1.0 / attack);
				attackToolTimes = Math.Min(5, Math.Min(useTimes, remainCount));
			}

			var damagValue = attack * attackToolTimes;
			mDataService.ZengHai(FaLaoHuHang.JiaFaLao(damagValue));
			mDataService.ZengT(item.BombToolData.ID, FaLaoHuHang.JiaFaLao(-attackToolTimes), "HolidayBossViewMode", "ClickToolItem");

			var killBoss = (bossHp - damagValue) <= 0;
			if (killBoss)
			{
				FlurryStatisticsGame.NianShouOnKillBoss();
			}

			for (var i = 0; i < attackToolTimes; i++)
			{
				var attackConfig = new AttackPrefabConfig();
				// Each use rolls separately for a coin reward. The coins are added immediately,
				// and the before and after totals are stored for the drop animation.
				var randomValue = RandomEx.ForLoopNext(0, item.BombToolData.AttackRandomMax);
				JinxReward attackReward = null;
				if (randomValue < item.BombToolData.AttackProbability)
				{
					attackReward = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().OpenTheChest(item.BombToolData.AttackChestName);
					mDataService.ZengCC(FaLaoHuHang.JiaFaLao(attackReward.rewardCount), "HolidayBossViewMode", "ClickToolItem");
					attackConfig.AfterNewYearCoinCount = FaLaoHuHang.JieFaLaoZheng(mDataService.NaCC());
					attackConfig.BeforNewYearCoinCount = attackConfig.AfterNewYearCoinCount - attackReward.rewardCount;
				}

				attackConfig.BombPath = item.BombToolData.AttackBombPath;
				attackConfig.Property = item.BombToolData.Property;
				attackConfig.BombType = item.BombToolData.AttackBombType;
				attackConfig.Damage = attack;
				attackConfig.KeZhiType = item.BombToolData.GetCurKeZhiStatus();
				attackConfig.AttackReward = attackReward;
				attackConfig.BossLessHp = (bossHp -= attack);
				if (attackConfig.BossLessHp < 0)
				{
					attackConfig.BossLessHp = 0;
				}

				if (i == attackToolTimes - 1)
				{
					attackConfig.NeedChangeToNextBoss = killBoss;
				}
				else
				{
					attackConfig.NeedChangeToNextBoss = false;
				}

				attackConfig.TargetItem = item;
				// Decremented per use, so each snapshot holds the count to show after that bomb.
				attackConfig.LessToolCount = --remainCount;
				mAttackQueue.Enqueue(attackConfig);
			}

			mManager.OnGuideAttackBoss(item);
			// Starts the coroutine only when none is running; otherwise the new entries join the
			// running loop.
			if (!mIsRunning)
			{
				mIsRunning = true;
				StartCoroutine(nameof(LoopAttackBoss));
			}
		}
		else
		{
			mManager.ShowSimpTips(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
				.GetLanguage("BombNotEnoughTip"));
		}
		
	}

	public void ShowChangeButton( bool show )
	{
		mNeedShowChangeButton.Value = show;
	}
}
