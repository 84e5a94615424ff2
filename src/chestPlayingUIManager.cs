/*
 * Drives the chest-opening and reward-reveal screen. Entry points lazily create a
 * ChestPlayingUIController and show a chest; on the open tap they roll its reward through
 * rewardService and then reveal reward models one at a time. Chests wait in
 * finalTrophyTreasureChestList and rewards in duplicateResultRewardList; both are taken from the
 * end and mirrored in SunnyPlayerPrefs under OPEN_CHEST_LIST and GIVE_REWARD_LIST, while
 * UnlockRewardlist is taken from the front. Each continue tap serves the next unlock, reward or
 * chest; once all are empty the controller is destroyed, stored callbacks fire and closing
 * notifications are posted. Named coroutines pace the animations while MyButton.isFreeze blocks
 * input.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using System;
using System.Linq;
using DG.Tweening.Core;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine.iOS;
using TweenSettingsExtensions = DG.Tweening.TweenSettingsExtensions;


public class chestPlayingUIManager : MonoBehaviour
	{   
		/// <summary>
		/// Preference key for the slash-joined list of unopened chest names. InitChestListData
		/// writes it, and RemoveOpenedChest and RemoveAllChest trim it.
		/// </summary>
		public static string OPEN_CHEST_LIST
		{ 
			get{return GMKeys.K_C_OL;}
		}
	
		/// <summary>
		/// Preference key for the slash-joined "type,count" entries of pending rewards.
		/// SaveRewardListData writes it, and RemoveRewardListData drops one entry for each reward
		/// shown.
		/// </summary>
		public static string GIVE_REWARD_LIST
		{ 
			get{return GMKeys.K_G_RL;}
		}
		
		/// <summary>
		/// Preference key holding the current GetRewardWay as its enum name, read and written
		/// through the mRewardFromWay property. Unlike the two keys above, it is read once into a
		/// static field.
		/// </summary>
		public static string REWARD_GET_WAY = GMKeys.K_CU_GW;
	
		/// <summary>
		/// Set in Start. IsShowingChestUi tests it together with its controller to tell whether the
		/// chest screen currently exists.
		/// </summary>
		public static chestPlayingUIManager chestPlayingUIManagerInstance;
	
		/// <summary>
		/// Chests still to open. The last element is the one shown next, and DeleteRewardList
		/// removes the last element after each chest reward is shown.
		/// </summary>
		private IList<string> finalTrophyTreasureChestList = new List<string> ();
	
		/// <summary>
		/// Rewards still to reveal, used as a stack: the last element is shown next and
		/// DeleteRewardList pops it. The shared reveal can insert leftover copies at index 0, which
		/// makes them come last, and NurseEventAddChest appends, which makes an added chest come
		/// next.
		/// </summary>
		private List<JinxReward> duplicateResultRewardList = new List<JinxReward> ();

		/// <summary>
		/// Rewards waiting on the unlock screen. Unlike the other two queues, these are served from
		/// index 0 by ShowJinxUnlockRewardContinue.
		/// </summary>
		private List<JinxReward> UnlockRewardlist = new List<JinxReward>();
	
		/// <summary>
		/// Seconds DelayShowUnlockReward waits after the unlock animation starts before revealing
		/// the reward. It then waits this plus 2 more seconds, 2.9 in all, before hiding the lock
		/// model.
		/// </summary>
		private float DelayShowUnlockRewardTime = 0.9f;

		/// <summary>
		/// What rewardService.GetRealReward reports for the last shown reward. DelayChangeReturns
		/// switches the display to it when its type differs from what was shown or the item was not
		/// new.
		/// </summary>
		private JinxReward returnReward;
	
		/// <summary>
		/// Name of the chest currently on screen, set at the end of ShowChest. OpenTreasureChest,
		/// StartOpenTreasureChest and DeleteRewardList choose sounds, animations and reward logic
		/// from it.
		/// </summary>
		private string chestName;
	
		/// <summary>
		/// The batch opened by one tap: StartOpenTreasureChest rolls one reward per entry. The
		/// shared reveal uses its first entry as the chest name for statistics and for
		/// RemoveOpenedChest.
		/// </summary>
		private List<string> m_ChestList;
		
		/// <summary>
		/// Source labels passed to CollectRewardPure; when empty, the class and method names are
		/// used instead. SetLaiYuan sets them and the closing sequence clears them.
		/// </summary>
		private string LaiYuanLeiMing = "";
		private string LaiYuanFangFaMing = "";

		/// <summary>
		/// True when the flow began from the in-game result data. On close it chooses
		/// JINX_RESULT_PAGE_SHOW over JINX_ASSET_REFRESH.
		/// </summary>
		private bool isfromResult = false;
	
		/// <summary>
		/// Pooled chest model currently shown. ShowResultInfo returns it to the pool and clears the
		/// field.
		/// </summary>
		private GameObject Chest;

		/// <summary>
		/// Pooled reward model currently shown. It is returned to the pool before another model
		/// replaces it.
		/// </summary>
		private GameObject ObjrewardModel;
	
		private ChestPlayingUIController mUiController;

		/// <summary>
		/// When set, the shared reveal writes the remaining reward count to the consecutive-open
		/// label before each reveal.
		/// </summary>
		private bool NeedShowJiShuLab = false;
	
		/// <summary>
		/// When set, a multi-chest batch merges its rewards by type instead of keeping one reward
		/// per chest.
		/// </summary>
		private bool NeedPopAllReward = false;

		/// <summary>
		/// When set, the "x N" chest count label is filled before the chest is shown. The closing
		/// sequence clears it.
		/// </summary>
		private bool NeedShowChestCountLab = false;

		/// <summary>
		/// Invoked once, then cleared, when every queue is empty in
		/// ShowRemainingTreasureChesContinue.
		/// </summary>
		private RewardPopDelegate rewardPopCallBack;

		/// <summary>
		/// Invoked and cleared on each continue tap in ContinueOpenTreasureChest. It is also stored
		/// by the single-reward entry points.
		/// </summary>
		private System.Action CloseRewardCallBack;
		/// <summary>
		/// Invoked once and cleared by the shared reveal, right after a reward has been collected
		/// and its chest entry removed.
		/// </summary>
		private System.Action GetRewardCallBack;

		/// <summary>
		/// Close callback. During close, isInvokedCloseCallback is set true just before the call,
		/// and the callback is cleared only if the flag is still true afterwards. A callback that
		/// stores a new one through SetCloseChestPlayingUICallBack resets the flag to false, so the
		/// new callback is kept instead of being erased.
		/// </summary>
		private System.Action CloseChestPlayingUICallBack;
		private bool isInvokedCloseCallback = true;
	
		/// <summary>
		/// Set when more than one unlock reward is queued, so that each unlock reveal refreshes the
		/// "x N" unlock counter.
		/// </summary>
		private bool NeedShowUnlockJiShuLab = false;

		/// <summary>
		/// Set by DelayShowUnlockReward just before a reveal. DelaytweenColorReward then waits 1
		/// second instead of ShowUnlockRewardTime, and clears the flag.
		/// </summary>
		private bool IsNeedPlayUnlock = false;

		/// <summary>
		/// Together these give the 0.45 second wait in ChestBoxStartDown and
		/// WithOutChestBoxStartDown before the result info replaces the chest.
		/// </summary>
		private float waitBoxStartDown = 0.1f;
		private float boxDown = 0.35f;

		/// <summary>
		/// Seconds DelaytweenColorReward waits before showing unlock reward info when no unlock
		/// animation was played.
		/// </summary>
		private float ShowUnlockRewardTime =0.2f;

		/// <summary>
		/// Each service property resolves through JinxServiceFactory on every access instead of
		/// caching the instance.
		/// </summary>
		private AudioService mAudioService
		{
			get
			{
				return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
			}
		}

		private HolidayBossServiceManager HolidayBossService
		{
			get {return JinxServiceFactory.SharedJinxServiceFactory().GetHolidayBossService();}
		}

        #region GetServices
        private ZuoLuoManager zuoLuoDataService
        {
            get
            {
                return JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
            }
        }

        private NurseShopDataService nurseShopDataService
        {
            get { return JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService(); }
        }

        private JinxRewardService rewardService
        {
            get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService(); }
        }

        private QuaviRiaDataService gameDataService
        {
            get { return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService(); }
        }
        #endregion

        /// <summary>
        /// Publishes this component through the static instance and subscribes it to five
        /// chest-related notification names.
        /// </summary>
        private void Start ()
		{
			chestPlayingUIManagerInstance = this;
		
			NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.JINX_IN_GAME_TREASURE_CHEST_PAGE_SHOW);

			NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.NEW_JINX_IN_GAME_TREASURE_CHEST_PAGE_SHOW);
			
			NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.JINX_UI_OPEN_CHESTS);
		
			NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.OPEN_TREASURE_CHEST);
		
			NotificationCenter.DefaultCenter.AddObserver (this, JinXNotificationConstant.CONTINUE_OPEN_TREASURE_CHEST);
		}
	
	
		
		/// <summary>
		/// Creates the UI controller only when none exists, so every entry point can await this.
		/// The controller stays until DestroyChestPlayingController nulls it during close.
		/// </summary>
		private async System.Threading.Tasks.Task Init ()
		{
			if (mUiController == null) {
				await CreateChestPlayingController ();
			}
		}
		
		public void SetRewardPopCallBack (RewardPopDelegate _rewardPopCallBack = null)
		{
			this.rewardPopCallBack = _rewardPopCallBack;
		}
	
		/// <summary>
		/// Storing a callback clears isInvokedCloseCallback. See CloseChestPlayingUICallBack for
		/// how this keeps a callback that was stored from inside another close callback.
		/// </summary>
		public void SetCloseChestPlayingUICallBack (System.Action callback = null)
		{
			this.isInvokedCloseCallback = false;
			this.CloseChestPlayingUICallBack = callback;
		}
		
		public void SetGetRewardCallBack(System.Action callback = null)
		{
			this.GetRewardCallBack = callback;
		}
	
		/// <summary>
		/// Opens the chests handed to OpenChestPool. A given reward list is stored as the live
		/// reward queue itself, not a copy, so rewards popped while showing are also removed from
		/// the caller's list. Those rewards are shown before any chest, because
		/// ShowRemainingTreasureChesContinue serves rewards first.
		/// </summary>
		public async void OpenRewardPageChest (List<string> _chestString, List<JinxReward> _DirectShowResultReward = null, RewardPopDelegate _rewardPopCallBack = null)
		{
			OpenChestPool.sharedOpenChest ().SetNeedOpenChestList (_chestString);
		
			this.rewardPopCallBack = _rewardPopCallBack;
		
			this.duplicateResultRewardList = new List<JinxReward> ();
		
			if (_DirectShowResultReward != null) {
				this.duplicateResultRewardList = _DirectShowResultReward;
			}
		
			await OpenChestLists ();

			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.HIDE_UIROOT_1);
		}
	
		/// <summary>
		/// Shows the busy indicator, makes sure the controller exists, reloads the chest queue from
		/// OpenChestPool, mirrors it to preferences and hides every controller part. It then lets
		/// ShowRemainingTreasureChesContinue pick what appears first, and calls DoShow only after
		/// that choice is made.
		/// </summary>
		private async System.Threading.Tasks.Task OpenChestLists ()
		{
			JinxCommonPopup.JuhuaShow();
			
			await Init();

			this.finalTrophyTreasureChestList = OpenChestPool.sharedOpenChest ().GetChestList();
		
			this.InitChestListData (finalTrophyTreasureChestList);

			this.mUiController.ShowChestModel (false);
		
			this.mUiController.ShowOpenChestButton (false);
		
			this.mUiController.ShowResultModel (false);
		
			this.mUiController.ShowResultInfo (false);
		
			this.mUiController.ShowKaiXiangTeXiao (false);

			this.mUiController.ShowBianChengZuanShi (false);

			this.mUiController.ShowIsNew (false);

			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.CLOSE_WEAPON_PARTICLE);

            // False, so closing posts an asset refresh instead of returning to the result page.
            this.isfromResult = false;
		
			await ShowRemainingTreasureChesContinue ();
			
			JinxCommonPopup.JuhuaHide();
			
			this.mUiController.DoShow ();
		}

		/// <summary>
		/// Entry for the in-game result flow. It marks the player as being in the result screen,
		/// switches the music when a Player exists, and loads the chests saved in
		/// temporarySavePointDataManager's final trophy data.
		/// </summary>
		private async void NewJinxInGameTreasureChestPageShow ()
		{
			if (Player.sharedPlayer () != null) { 
				Player.sharedPlayer ().isInResult = true; 
				
				this.mAudioService.PlayBGM ("BGM_Jinx", 1.0f, true, true);
			}
			
			JinxCommonPopup.JuhuaShow();
				
			await Init();
	
			this.finalTrophyTreasureChestList = Player.sharedPlayer ().ingamedatamanager.temporarySavePointDataManager.GetFinalTrophyData ().trophyTreasureChest;

			InitChestListData (finalTrophyTreasureChestList);
			
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.CLOSE_WEAPON_PARTICLE);

            // True, so the close path posts JINX_RESULT_PAGE_SHOW and returns to the result page.
            this.isfromResult = true;

			await ShowRemainingTreasureChesContinue ();
		
			JinxCommonPopup.JuhuaHide();
			
			this.mUiController.DoShow ();
		}
	
		/// <summary>
		/// Same steps as NewJinxInGameTreasureChestPageShow.
		/// </summary>
		private async void JinxInGameTreasureChestPageShow ()
		{
			if (Player.sharedPlayer () != null) { 
				Player.sharedPlayer ().isInResult = true; 
				this.mAudioService.PlayBGM("BGM_Jinx",1.0f,true,true);
			}

			JinxCommonPopup.JuhuaShow();
				
			await Init();
			
			this.finalTrophyTreasureChestList = Player.sharedPlayer ().ingamedatamanager.temporarySavePointDataManager.GetFinalTrophyData ().trophyTreasureChest;

			InitChestListData (finalTrophyTreasureChestList);
			
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.CLOSE_WEAPON_PARTICLE);

            this.isfromResult = true;

			await ShowRemainingTreasureChesContinue ();
		
			JinxCommonPopup.JuhuaHide();
			
			this.mUiController.DoShow ();
		}
	
		/// <summary>
		/// Chooses what comes next, in this order: a pending reward (the last in the queue), then
		/// the last remaining chest, otherwise the closing sequence. Example: with rewards [r1, r2]
		/// and chests [b000], r2 is shown now, and b000 appears only after both rewards are gone.
		/// </summary>
		private async System.Threading.Tasks.Task ShowRemainingTreasureChesContinue ()
		{
			if (this.duplicateResultRewardList.Count > 0) {
				await DirectShowResultReward (this.duplicateResultRewardList [this.duplicateResultRewardList.Count - 1]);
			
				return;
			}
		
			if (this.finalTrophyTreasureChestList.Count > 0) {
				string _chestName = this.finalTrophyTreasureChestList [this.finalTrophyTreasureChestList.Count - 1];
			
				int count = this.finalTrophyTreasureChestList.Count;

				// Only the chest being shown goes into the batch, so chests taken from this queue
				// are opened one per tap.
				this.m_ChestList = new List<string> { _chestName };

				await ShowRemainingTreasureChest (_chestName, count);
			
				return;
			}
				
			// Closing sequence. Flags, the reward source and the source labels are reset, the
			// chest pool is cleared and the controller is destroyed; then the stored callbacks run
			// before the final notifications are posted.
			this.NeedShowJiShuLab = false;

			this.NeedShowChestCountLab = false;

			this.mRewardFromWay = GetRewardWay.Normal;
            
			LaiYuanLeiMing = "";
			LaiYuanFangFaMing = "";
			
			OpenChestPool.sharedOpenChest ().ClearChestList ();
		
			DestroyChestPlayingController ();
		
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_CHECK_HAVE_REDPOINT);
		
			// Cleared after one call so that a later close does not repeat it.
			if (this.rewardPopCallBack != null) {
				this.rewardPopCallBack ();
			
				this.rewardPopCallBack = null;
			}
		
			if (this.CloseChestPlayingUICallBack != null) {
				this.isInvokedCloseCallback = true;
				
				this.CloseChestPlayingUICallBack ();

				if (isInvokedCloseCallback)
				{
					this.CloseChestPlayingUICallBack = null;
				}
			}
				
			// Result-flow sessions return to the result page; all others only ask for an asset
			// refresh.
			if (this.isfromResult) {
				NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_RESULT_PAGE_SHOW);
			} else {
				NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_ASSET_REFRESH);
			}
		
			HomePopupControl.S_CanOpenHaoPingWindow = true;
		
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.JINX_ChestPlayingUI_CloseEvent);
		}

		/// <summary>
		/// Joins the entries with "/" and no trailing slash: ["q000,500", "t001,3"] becomes
		/// "q000,500/t001,3". An empty list stores an empty string.
		/// </summary>
		private void SaveRewardListData(IList<string> _RewardList)
		{
			var strValue = "";
			
			for (int i = 0; i < _RewardList.Count; i++)
			{
				if (i == _RewardList.Count - 1)
				{
					strValue += _RewardList[i];
				}
				else
				{
					strValue += _RewardList[i] + "/";
				}
			}
			
			PreviewLabs.SunnyPlayerPrefs.SetString (GIVE_REWARD_LIST, strValue, true);
		}

		/// <summary>
		/// Removes only the first entry equal to RewardStr and rewrites the rest. Example: stored
		/// "q000,500/t001,3/q000,500" with RewardStr "q000,500" leaves "t001,3/q000,500". Nothing
		/// happens when the key has never been written.
		/// </summary>
		private void RemoveRewardListData(string RewardStr)
		{
			List<string> res = new List<string>();
			
			if (!PreviewLabs.SunnyPlayerPrefs.HasKey(GIVE_REWARD_LIST))
			{
				return;
			}
		
			// Both '/' and space act as separators, and the pieces pass through
			// DeleteStringBlank.DeleteBlank before matching.
			string[] save = PreviewLabs.SunnyPlayerPrefs.GetString (GIVE_REWARD_LIST).Split (new char[] {'/', ' '});

			save = DeleteStringBlank.DeleteBlank(save);

			bool bOk = false;
			// bOk turns true at the first match, so later equal entries are kept.
			for (int i = 0; i < save.Length; ++i)
			{
				if (save[i] != RewardStr || bOk)
				{
					res.Add(save[i]);
				}
				else
				{
					bOk = true;
				}
			}
			SaveRewardListData(res);
		}
		
		/// <summary>
		/// Same "/" format as SaveRewardListData, stored under OPEN_CHEST_LIST.
		/// </summary>
		private void  InitChestListData(IList<string> chestList){

			var strValue = "";

			for (int i = 0; i < chestList.Count; i++)
			{
				if (i == chestList.Count - 1)
				{
					strValue += chestList[i];
				}
				else
				{
					strValue += chestList[i] + "/";
				}
			}
			
			PreviewLabs.SunnyPlayerPrefs.SetString (OPEN_CHEST_LIST, strValue, true);
		}

		/// <summary>
		/// Removes the first saved chest equal to chestNameId and rewrites the rest, in the same
		/// way as RemoveRewardListData.
		/// </summary>
		private void RemoveOpenedChest(string chestNameId)
		{
			List<string> res = new List<string>();
			
			if (!PreviewLabs.SunnyPlayerPrefs.HasKey(OPEN_CHEST_LIST))
			{
				return;
			}
		
			string[] save = PreviewLabs.SunnyPlayerPrefs.GetString (OPEN_CHEST_LIST).Split (new char[] {'/', ' '});

			save = DeleteStringBlank.DeleteBlank(save);

			bool bOk = false;
			for (int i = 0; i < save.Length; ++i)
			{
				if (save[i] != chestNameId || bOk)
				{
					res.Add(save[i]);
				}
				else
				{
					bOk = true;
				}
			}

			InitChestListData(res);
		}

		/// <summary>
		/// Writes an empty list only if the key already exists. Used once a multi-chest batch has
		/// been turned into rewards.
		/// </summary>
		private void RemoveAllChest(){
			if (PreviewLabs.SunnyPlayerPrefs.HasKey(OPEN_CHEST_LIST))
			{
				PreviewLabs.SunnyPlayerPrefs.SetString (OPEN_CHEST_LIST, "", true);
			}
		}
	
		/// <summary>
		/// Opens a batch of chests from the UI. The whole list becomes m_ChestList, so one tap
		/// opens every chest, and only the first name chooses the model. Example: ["NC001",
		/// "NC001", "NC001"] shows one model with the count label "x " plus the count. It also
		/// shows the consecutive counter unless needPopAllReward is set.
		/// </summary>
		public async void NEWJinxUITreasureChestPageShow (List<string> ChestList, System.Action callback = null , bool needPopAllReward = false)
		{
			JinxCommonPopup.JuhuaShow();
			
			await Init ();
			
			// A null callback keeps whatever CloseRewardCallBack was stored before.
			if(callback != null)
			{
				CloseRewardCallBack = callback;
			}
		
			this.isfromResult = false;

			this.NeedShowJiShuLab = false;
		
			this.NeedPopAllReward = needPopAllReward;

			InitChestListData (ChestList);
			
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.CLOSE_WEAPON_PARTICLE);
            this.m_ChestList = ChestList;

			var chest_name = ChestList [0];
		
			// Count labels are turned on only for batches of more than one chest whose first name
			// matches one of these kinds.
			if (chest_name.Substring (0, 2) == "NC" || chest_name.Substring(0,2) == "YR" || chest_name.StartsWith("BlindBox") || chest_name.StartsWith("ChunJieDuiHuanChest") 
				|| chest_name.StartsWith(HolidayBossService.ChestName) || chest_name.StartsWith(HolidayBossService.GuideChestName)) {
				if (ChestList.Count > 1) {
					if (!needPopAllReward)
					{
						this.NeedShowJiShuLab = true;
					}
				
					this.NeedShowChestCountLab = true;
				}
			}
		
			if (this.NeedShowChestCountLab) {
				this.mUiController.SetChestCountLab ("x " + IntTool.ToStringEX (ChestList.Count));
			}

			await ShowRemainingTreasureChest (chest_name, ChestList.Count);
            
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.HIDE_UIROOT_1);

			JinxCommonPopup.JuhuaHide();
			
			this.mUiController.DoShow ();
		}
	
		/// <summary>
		/// Notification wrapper. The chest name is read from the notification data under MESEEAGE
		/// and opened as a one-chest batch with no callback.
		/// </summary>
		public void JinxUITreasureChestPageShow (Notification notif)
		{
			string chest_name = notif.data [JinXNotificationConstant.MESEEAGE].ToString ();
		
			var ChestList = new List<string> { chest_name };
			
			NEWJinxUITreasureChestPageShow(ChestList);
		}

		/// <summary>
		/// Places the chest model for _chestName. A GoodsConfigService chest entry, when present,
		/// supplies the prefab, scale, rotation and reward source; otherwise LoadDefaultChest
		/// derives them from the name. ShowChest then runs in both cases.
		/// </summary>
		private async System.Threading.Tasks.Task ShowRemainingTreasureChest (string _chestName, int count)
		{
			async System.Threading.Tasks.Task LoadDefaultChest()
			{
				// The default prefab is "InGameChest_" plus the name, and the prefixes below
				// replace it. Traced examples: "b999" gives InGameChest_b002, "b950" gives
				// InGameChest_b000, "b812" gives InGameChest_b001, and names starting with b7 give
				// InGameChest_b002.
				var defaultChestPath = "InGameChest_" + _chestName;

				var chestPath = defaultChestPath;

				if (_chestName.Substring (0, 2) == "b9") {
					chestPath = _chestName == "b999" ? "InGameChest_b002" : "InGameChest_b000";
				} else if (_chestName.Substring (0, 2) == "b8") {
					chestPath = "InGameChest_b001";
				} else if (_chestName.Substring (0, 2) == "b7") {
					chestPath = "InGameChest_b002";
				} else if (_chestName.Substring (0, 2) == "YR") {
					chestPath = "InGameChest_YurenChest";
				} else if (_chestName.Substring (0, 2) == "NC") {
					chestPath = "BigEvent/NurseShopPre/HUSHI_CHEST";
				} else if (_chestName == "bEventBuyChest") {
					chestPath = "InGameChest_saishi";
				} else if (_chestName.StartsWith ("BlindBox")) {
					// Blind box names other than BlindBox1 to BlindBox4 keep the default path.
					switch (_chestName)
					{
						case "BlindBox1":
							chestPath = "BigEvent/ManghePre/BOX-S";
							break;
						case "BlindBox2":
							chestPath = "BigEvent/ManghePre/BOX-A";
							break;
						case "BlindBox3":
							chestPath = "BigEvent/ManghePre/BOX-B";
							break;
						case "BlindBox4":
							chestPath = "BigEvent/ManghePre/BOX-C";
							break;
					}
				} else if (_chestName == HolidayBossService.ChestName || _chestName == HolidayBossService.GuideChestName) {
					chestPath = "BigEvent/JokerBossPre/JokerBossChest";
				} else if (_chestName.StartsWith ("ChunJieDuiHuanChest")) {
					chestPath = "BigEvent/ChunJieDuiHuanPre/NewYearChest";
				}

				// Taken from the shared pool; ShowResultInfo hands it back.
				this.Chest = await ObjectPool.DefaultObjectPool.GetObjectFromPool (chestPath);

				// Chests outside the event kinds have their second child hidden here.
				// OldOpenTreasureChest shows it again when the chest is opened.
				if (!(_chestName.Substring (0, 2) == "NC" || _chestName.Substring (0, 2) == "YR" || _chestName.StartsWith ("BlindBox") || _chestName.StartsWith ("ChunJieDuiHuanChest") || _chestName.StartsWith (HolidayBossService.ChestName) || _chestName.StartsWith (HolidayBossService.GuideChestName))) {
					this.Chest.transform.GetChild (1).gameObject.SetActive (false);
				}

				this.Chest.transform.parent = this.mUiController.GetChestModel ().transform;

				// Transform presets per chest kind. b000 and b001 get the same scale and rotation
				// as the final default, plus a -100 z offset.
				if (_chestName == "b000" || _chestName == "b001") {
					this.Chest.transform.localScale = new Vector3 (10f, 10f, 10f);
					this.Chest.transform.localEulerAngles = new Vector3 (-77f, 170f, -13f);
					this.Chest.transform.localPosition = new Vector3 (0f, 0f, -100f);
				} else if (_chestName == "b100" || _chestName == "b101" || _chestName == "b102" || _chestName == "b103" || _chestName == "b104" || _chestName == "b105") {
					this.Chest.transform.localScale = Vector3.one;
					this.Chest.transform.localEulerAngles = Vector3.zero;
					this.Chest.transform.localPosition = Vector3.zero;
				} else if (_chestName.Substring (0, 2) == "YR") {
					this.Chest.transform.localScale = new Vector3 (15f, 15f, 15f);
					this.Chest.transform.localEulerAngles = new Vector3 (0f, -180f, 0f);
					this.Chest.transform.localPosition = Vector3.zero;
				} else if (_chestName.Substring (0, 2) == "NC") {
					this.Chest.transform.localScale = new Vector3 (0.12f, 0.12f, 0.12f);
					this.Chest.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
					this.Chest.transform.localPosition = Vector3.zero;
				} else if (_chestName.StartsWith ("BlindBox")) {
					this.Chest.transform.localScale = new Vector3 (0.12f, 0.12f, 0.12f);
					this.Chest.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
					this.Chest.transform.localPosition = Vector3.zero;
				} else if (_chestName.StartsWith (HolidayBossService.ChestName) || _chestName.StartsWith (HolidayBossService.GuideChestName)) {
					this.Chest.transform.localScale = new Vector3 (266f, 266f, 266f);
					this.Chest.transform.localEulerAngles = new Vector3 (-90f, 180f, 0f);
					this.Chest.transform.localPosition = Vector3.zero;
				} else if (_chestName.StartsWith ("ChunJieDuiHuanChest")) {
					this.Chest.transform.localScale = new Vector3 (150f, 150f, 150f);
					this.Chest.transform.localEulerAngles = new Vector3 (0f, 0f, 0f);
					this.Chest.transform.localPosition = Vector3.zero;
				} else {
					this.Chest.transform.localScale = new Vector3 (10f, 10f, 10f);
					this.Chest.transform.localEulerAngles = new Vector3 (-77f, 170f, -13f);
					this.Chest.transform.localPosition = Vector3.zero;
				}

				// The reward source defaults to Normal. The mRewardFromWay setter saves it to
				// preferences at once, and later GetRealReward calls read it back to test for
				// SuperBox.
				this.mRewardFromWay = GetRewardWay.Normal;

				if (_chestName.StartsWith ("BlindBox")) {
					this.mRewardFromWay = GetRewardWay.SuperBox;
				} else if (_chestName.StartsWith ("NC")) {
					this.mRewardFromWay = GetRewardWay.NurseShop;
				} else if (_chestName.StartsWith ("YR")) {
					this.mRewardFromWay = GetRewardWay.YRShop;
				} else if (_chestName.StartsWith (HolidayBossService.ChestName) || _chestName.StartsWith (HolidayBossService.GuideChestName)) {
					this.mRewardFromWay = GetRewardWay.HolidayMarket;
				} else if (_chestName.StartsWith ("ChunJieDuiHuanChest")) {
					this.mRewardFromWay = GetRewardWay.ChunJieDuiHuan;
				} else if (_chestName.StartsWith ("b10")) {
					this.mRewardFromWay = GetRewardWay.FeverChest;
				}
			}

			// Final common step. It puts the chest tree on layer 8, zeroes the rotation of its
			// first child and the position of the holder, shows the tap-to-open button and plays
			// the idle animation. chestName is recorded last, so later steps see the chest now on
			// screen.
			void ShowChest()
			{
				NGUITools.SetLayer (mUiController.GetChestModel (), 8);

				this.Chest.transform.GetChild (0).localEulerAngles = Vector3.zero;

				this.mUiController.GetChestModel ().transform.localPosition = Vector3.zero;

				this.mUiController.SetTapToOpenLabel (gameDataService.GetLanguage ("TAPTOOPEN"));

				this.mUiController.ShowOpenChestButton (true);

				this.mUiController.ShowChestModel (true);

				SetChestAnimation (_chestName);

				this.chestName = _chestName;
			}

            // A configured chest entry overrides every name-based rule in LoadDefaultChest.
            ChestsInfo chestInfo = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetChestsInfo(_chestName);
			
            if (chestInfo == null)
            {
	            await LoadDefaultChest ();
            }
            else
            {
	            this.Chest = await ObjectPool.DefaultObjectPool.GetObjectFromPool(
		            chestInfo.ChestModelPath);
                this.Chest.transform.parent = this.mUiController.GetChestModel().transform;
                this.Chest.transform.localScale = chestInfo.LocalScale;
                this.Chest.transform.localEulerAngles = chestInfo.LocalEA;
                this.Chest.transform.localPosition = Vector3.zero;
                
                this.mRewardFromWay = chestInfo.Way;
			}

            ShowChest ();
		}
		
		/// <summary>
		/// Open-button handler. It freezes input, hides the button, counts one chest toward the
		/// open-chest task, plays the open sound and animation, and lowers the UI music to 0.2. It
		/// then starts two named coroutines: one restores the music after 2 seconds, the other
		/// rolls rewards after 1.2 seconds.
		/// </summary>
		private void OpenTreasureChest ()
		{
			
			// Name-based open path for chests without a config entry.
			void OldOpenTreasureChest()
			{
				
				// The fever sound is chosen when the second character of the name is '1', as in
				// "b103"; "b001" gets the normal sound.
				if (chestName[1].ToString() == "1")
				{
					this.mAudioService.StopAudio("SFX_BoxOpen_Fever");
					
					this.mAudioService.PlaytAudio("SFX_BoxOpen_Fever", 1.0f);
				}
				else
				{
					this.mAudioService.StopAudio("SFX_BoxOpen");
					
					this.mAudioService.PlaytAudio("SFX_BoxOpen", 1.0f);
				}

				if (chestName.Substring(0, 2) == "NC") {
					mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("HUSHI_CHEST_OPEN");
				} else if (chestName.StartsWith ("XueRen")) {
					mUiController.GetChestModel ().transform.Find<Animator> ("XueRenChest").Play ("XueRen_open");
				} else if (chestName.StartsWith ("GhostChest")) {
					mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("NanGua_open");
				} else if (chestName.Substring (0, 2) == "SC") {
					mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("KeAiDuo_open");
				} else if (chestName.StartsWith ("BlindBox")) {
					mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("Manghe_open");
				} else if (chestName.StartsWith(HolidayBossService.ChestName) || chestName.StartsWith(HolidayBossService.GuideChestName))
				{
					mUiController.GetChestModel().transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("NewYearChest_open");
				} else if (chestName.StartsWith("ChunJieDuiHuanChest"))
				{
					mUiController.GetChestModel().transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("NewYearChest_open");
				} else {
					mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("baoxiang_open");
				}
				
				// Shows again the second child that LoadDefaultChest hid, for the same set of
				// chest kinds.
				if (!(chestName.Substring(0, 2) == "NC" || chestName.Substring(0, 2) == "YR" || chestName.StartsWith("BlindBox") || chestName.StartsWith("ChunJieDuiHuanChest") || chestName.StartsWith(HolidayBossService.ChestName) || chestName.StartsWith(HolidayBossService.GuideChestName)))
				{
					mUiController.GetChestModel().transform.GetChild(0).GetChild(1).gameObject.SetActive(true);
				}
			}
			
			MyButton.isFreeze = true;
			
			this.mUiController.ShowOpenChestButton (false);

			TaskService.SharedTaskService.OnKPIChanged (TaskService.TARGET_TYPE_OPEN_CHEST, 1);

            ChestsInfo chestInfo = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetChestsInfo(chestName);
            
            if (chestInfo == null)
            {
	            OldOpenTreasureChest();
            }
            else
            {
	            this.mAudioService.StopAudio(chestInfo.OpenAudioName);
                        
	            this.mAudioService.PlaytAudio(chestInfo.OpenAudioName, 1.0f);

	            mUiController.GetChestModel().transform.GetChild(0).GetChild(0).GetComponent<Animator>()
		            .Play(chestInfo.ChestAnimatorStatusName);
            }
            
			
			if (Player.sharedPlayer () != null) {
				this.mAudioService.SetVolumeByName ("BGM_Jinx", 1.0f);
			}
		
			this.mAudioService.SetUIBGMVolume (0.2f);
		
			// Started by name, so StopAllCoroutines in ContinueOpenTreasureChest or
			// DestroyChestPlayingController can cancel both.
			StartCoroutine ("DelayResetBgmVolum");
		
			StartCoroutine ("DelayOpenTreasureChest");
		
		}
		
		/// <summary>
		/// After 2 seconds, DOTween moves the UI music volume from its current value to 1 over 2
		/// seconds. When a Player exists, the in-game track is faded to full as well.
		/// </summary>
		private IEnumerator DelayResetBgmVolum ()
		{
			yield return new WaitForSeconds (2.0f);
			
			DOTween.To (() => this.mAudioService.GetUIBGMVolume (), (x) => this.mAudioService.SetUIBGMVolume (x), 1, 2.0f);
		
			if (Player.sharedPlayer () != null) {
				this.mAudioService.TweenAudioVolumeByName ("BGM_Jinx", 1.0f, 2.0f);
			}
			
		}
	
		/// <summary>
		/// The 1.2 second wait lets the open animation play before rewards are rolled and shown.
		/// </summary>
		private IEnumerator DelayOpenTreasureChest ()
		{
			yield return new WaitForSeconds (1.2f);
		
			StartOpenTreasureChest ();
		}
		
		/// <summary>
		/// Rolls rewards for m_ChestList and shows the first. The event purchase chest takes its
		/// reward type from preferences, with count 1. A single chest is shown as a chest reward,
		/// so its entry leaves the chest queue. A batch is turned into the reward queue and shown
		/// from there.
		/// </summary>
		private async void StartOpenTreasureChest ()
		{
			this.mUiController.SetChestCountLab ("");

			if (chestName == "bEventBuyChest") {

				JinxReward rewarditem = new JinxReward ();

				rewarditem.rewardCount = 1;
			
				rewarditem.rewardType = PreviewLabs.SunnyPlayerPrefs.GetString (GMKeys.K_E_B_C);
				
				await ShowResultRewardPage (rewarditem, true, chestName, true);

				return;
			}
		
			// chestName is passed as chestId, so SetRewardModel can fall back to
			// ChangeRewardInError's coin amount for this chest if the model fails to load.
			if (this.m_ChestList.Count == 1) {
				await ShowResultRewardPage (OpenChestGetReward (m_ChestList [0], 0), true, chestName, true);

				return;
			}
		
			if (this.m_ChestList.Count > 1) {
				var ResultList = new List<JinxReward> ();

				// Merge mode adds up counts by reward type. Example: three chests giving q000
				// x100, q000 x200 and t001 x1 become q000 x300 and t001 x1.
				if (this.NeedPopAllReward) {
					var resultdic = new Dictionary<string, int> ();
					for (int i = 0; i < m_ChestList.Count; i++) {
						var item = OpenChestGetReward (m_ChestList [i], i);
						// For chests starting with NC, a part reward is replaced by nurse3 x2, and
						// the nurse counter reset, in two cases: its IsOwn value passed through
						// JieFaLaoZi equals UniqueId plus "_8888", or the same type was already
						// rolled in this batch.
						if (m_ChestList[i].StartsWith("NC"))
						{
							if (item.rewardType.StartsWith("e")||item.rewardType.StartsWith("h"))
							{
								var part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(item.rewardType);
								if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId+"_8888") || resultdic.ContainsKey(item.rewardType))
								{
									item.rewardType = "nurse3";
									item.rewardCount = 2;
									nurseShopDataService.SetOpenHuShiNotGoldCount(0.JiaFaLao());
								}
							}
						}
						if (resultdic.ContainsKey (item.rewardType)) {
							resultdic [item.rewardType] += item.rewardCount;
						} else {
							resultdic.Add (item.rewardType, item.rewardCount);
						}
					}

                    foreach (var j in resultdic)
                    {
                        // Types starting with e, h, w or a are split back into one entry per unit,
                        // so each copy is revealed on its own; other types stay summed. Example:
                        // e012 with a total of 2 becomes two e012 x1 entries.
                        if (j.Key.StartsWith("e") || j.Key.StartsWith("h") || j.Key.StartsWith("w") || j.Key.StartsWith("a"))
                        {
                            for (int m = 0; m < j.Value; m++)
                            {
                                JinxReward item = new JinxReward();

                                item.rewardType = j.Key;

                                item.rewardCount = 1;

                                ResultList.Add(item);


                                SaveChestForFlurry(m_ChestList[0], item);
                            }
                        }
                        else
                        {
                            JinxReward item = new JinxReward();

                            item.rewardType = j.Key;

                            item.rewardCount = j.Value;

                            ResultList.Add(item);


                            SaveChestForFlurry(m_ChestList[0], item);
                        }
					}
			
				} else {
					// hasGet.Add returns false for a type already seen, which marks the duplicate.
					var hasGet = new HashSet<string>();
					
					for (int i = 0; i < m_ChestList.Count; i++) {
						var item = OpenChestGetReward (m_ChestList [i], i);
						if (m_ChestList[i].StartsWith("NC"))
						{
							if (item.rewardType.StartsWith("e")||item.rewardType.StartsWith("h"))
							{
								var part = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(item.rewardType);
								if (part.IsOwn.JieFaLaoZi().Equals(part.UniqueId+"_8888") || !hasGet.Add(item.rewardType))
								{
									item.rewardType = "nurse3";
									item.rewardCount = 2;
									nurseShopDataService.SetOpenHuShiNotGoldCount(0.JiaFaLao());
								}
							}
						}
						ResultList.Add (item);

						SaveChestForFlurry (m_ChestList [i], item);
					}
			
					// Reversing makes the first chest's reward the last element, which is shown
					// first. Example: chests [A, B, C] give [rA, rB, rC], reversed to [rC, rB,
					// rA], so rA appears first, then rB, then rC.
					ResultList.Reverse ();
				}
			
				// The batch is now tracked as rewards, so the saved chest list is emptied before
				// the rewards are saved under GIVE_REWARD_LIST.
				RemoveAllChest ();
			
				this.SetJinxDuplicateRewardlist (ResultList);
			
				SaveRewardListData (ChangeDuplicateResultRewardListToSaveRwdStr (duplicateResultRewardList));
			
				var currectreward = this.duplicateResultRewardList [this.duplicateResultRewardList.Count - 1];
			
				this.mAudioService.PlaytAudio ("SFX_F_GetChest", 1.0f);

				await Init();
				
				// IsOpenChest is false here, so DeleteRewardList pops the reward queue rather than
				// the chest queue.
				await ShowResultRewardPage (currectreward, false, "-1", true);
				
			}
		}
		
		/// <summary>
		/// Backed by preferences, not a field: each set writes REWARD_GET_WAY and each get reads it
		/// back.
		/// </summary>
		private GetRewardWay mRewardFromWay
		{
			set => SetCurRewardGetWay(value);
			get => GetCurRewardGetWay();
		}

		/// <summary>
		/// Rolls one reward for a chest through rewardService.OpenTheChest, then applies rules per
		/// chest kind. NC chests keep a counter toward a guaranteed nurse3, YR chests report weapon
		/// drops, and blind boxes reroll results that are not allowed and apply their own counter.
		/// index is the chest's position in m_ChestList.
		/// </summary>
		private JinxReward OpenChestGetReward (string _chestName,  int index)
		{
			var resultReward = rewardService.OpenTheChest (_chestName);

			// Blind box counter, kept per chestData.Level. A weapon result resets it. Otherwise it
			// grows by one, and on reaching BaoDiCost the reward is replaced by opening the chest
			// named in BaoDiChest and the counter resets. Example: BaoDiCost 50 with a stored
			// count of 49 gives 50, so the replacement happens. A BaoDiChest of "none" skips the
			// counter.
			void BaoDiMangHe()
			{
				var chestData = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService()
					.GetBlindBoxChestData(_chestName);
				if (chestData != null)
				{
					var baoDiRewardName = chestData.BaoDiChest.JieFaLaoZi();
			
					if (!baoDiRewardName.Equals("none"))
					{
						string times;

						if (resultReward.rewardType.StartsWith("w"))
						{
							times = 0.JiaFaLao();
						}
						else
						{
							var cost = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService()
								.GetCurBaoDiCost(chestData.Level).JieFaLaoZheng();

							var charCost = chestData.BaoDiCost.JieFaLaoZheng();
					
							cost++;
					
							if (cost >= charCost)
							{
								resultReward = rewardService.OpenTheChest (baoDiRewardName);

								times = 0.JiaFaLao();
							}
							else
							{
								times = cost.JiaFaLao();
							}
						}
						
						JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().SetCurBaoDiCost(chestData.Level, times);
					}
				}
				
			}

			if (_chestName.StartsWith ("NC")) {
				if (resultReward.rewardType.StartsWith ("nurse")) {
					if (resultReward.rewardType.EndsWith ("3")) {
						nurseShopDataService.SetOpenHuShiNotGoldCount (0.JiaFaLao ());
					} else {
						// Any nurse result not ending in "3" advances the counter, and reaching
						// MaxOpenHuShiNotGoldCount upgrades the result to nurse3 x1. Example: with
						// a maximum of 10 and a stored 9, the count becomes 10, the reward becomes
						// nurse3 and the counter goes back to 0.
						var openTimes = nurseShopDataService.GetOpenHuShiNotGoldCount ().JieFaLaoZheng ();
					
						openTimes++;
					
						if (openTimes >= BrireRel.SingleTon<JinxNurseConfigService>.ShareSingleTon.MaxOpenHuShiNotGoldCount.JieFaLaoZheng ()) {
							resultReward.rewardType = "nurse3";
						
							resultReward.rewardCount = 1;
						
							nurseShopDataService.SetOpenHuShiNotGoldCount (0.JiaFaLao ());
						} else {
							nurseShopDataService.SetOpenHuShiNotGoldCount (openTimes.JiaFaLao ());
						}
					}
				
				
					FlurryStatisticsGame.HuShiPill_Get_Way_Detail (resultReward.rewardType, resultReward.rewardCount, "hs_chest");
				}
			
			} else if (_chestName.StartsWith ("YR")) {
				if (resultReward.rewardType.StartsWith ("w") || resultReward.rewardType.StartsWith ("W")) {
					// The weapon id is the text after the first letter: "w12" reports 12.
					FlurryStatisticsGame.Get_Weapon_Success_Detail (int.Parse (resultReward.rewardType.Substring (1)),
						"yr_chest");
				}
			}
			else if (_chestName.StartsWith ("BlindBox"))
			{
				// Rerolls until the result is allowed. A result passes when GetOpenCanGetCost
				// returns false, or the user's recharge total reaches cost.ChongZhi, or the
				// default character's level exceeds cost.RoleLevel while the adjusted open count
				// exceeds cost.OpenCount.
				while (true)
				{
					var canGet = !JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().GetOpenCanGetCost(resultReward.rewardType, out var cost);
					
					canGet = canGet ||
					JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi() >= cost.ChongZhi.JieFaLaoZheng();

					// && binds before ||, so the level and the open count must both pass. The open
					// count subtracts the chests in the batch from this one to the end: with a
					// total of 20 and a batch of 5, index 0 sees 15 and index 4 sees 19.
					canGet = canGet ||
					 JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter()
						 .level >
					   cost.RoleLevel.JieFaLaoZheng() &&
					   FlurryStatisticsGame.GetUserTotalOpenBoxCount(_chestName) -
					   (m_ChestList.Count - index) > cost.OpenCount.JieFaLaoZheng();
					
					if (canGet)
					{
						break;
					}
				
					resultReward = rewardService.OpenTheChest(_chestName);
				}
				
				// The counter runs after the reroll loop, so it only sees an allowed reward.
				BaoDiMangHe();
				
				SuperBoxGetRewardUpFlurry(resultReward);
				
			}

			return resultReward;
		}

		/// <summary>
		/// Reports a blind box reward to FlurryStatisticsGame by type. The first matching prefix
		/// wins, and unmatched types report nothing.
		/// </summary>
		private void SuperBoxGetRewardUpFlurry(JinxReward resultReward)
		{
			if (resultReward.rewardType.StartsWith("w") || resultReward.rewardType.StartsWith("W"))
			{
                // The weapon id is the text after the first letter. Weapons are reported only when
                // IsOwn, passed through JieFaLaoZi, does not equal UniqueId plus "_8888".
                var zhuang = zuoLuoDataService.GetZuoLuoData(int.Parse (resultReward.rewardType.Substring (1)));

                if (!zhuang.IsOwn.JieFaLaoZi().Equals(zhuang.UniqueId+"_8888"))
                {
                    FlurryStatisticsGame.Get_Weapon_Success_Detail(zhuang.UniqueIdInt, "superbox_openbox");
                }
                

                return;
			}
					
			if (resultReward.rewardType.StartsWith("GoldFish"))
			{
				FlurryStatisticsGame.GoldFish_GetWay_SuperBox(resultReward.rewardCount, "openbox");
						
				return;
			}
					
			if (resultReward.rewardType.StartsWith("GameCoin"))
			{
				FlurryStatisticsGame.SuperCoin_GetWay_SuperBox(resultReward.rewardCount, "openbox");
						
				return;
			}
					
			if (resultReward.rewardType.StartsWith("rebirthtool"))
			{
				FlurryStatisticsGame.RebirthTool_GetWay_SuperBox(resultReward.rewardCount, "openbox");
						
				return;
			}
					
					
			if (resultReward.rewardType.StartsWith("yurenbi"))
			{
				FlurryStatisticsGame.YRcoin_GetWay_SuperBox(resultReward.rewardCount, "openbox");
						
				return;
			}

			if (resultReward.rewardType.StartsWith("goldticks"))
			{
				FlurryStatisticsGame.GoldTick_GetWay_SuperBox(resultReward.rewardCount, "openbox");
						
				return;
			}

			if (resultReward.rewardType.StartsWith("t"))
			{
				FlurryStatisticsGame.Tool_GetWay_SuperBox(resultReward.rewardType, resultReward.rewardCount, "openbox"); 
						
				return;
			}

			if (resultReward.rewardType.StartsWith("q"))
			{
				
				// Among q types, only q000/qm000 and q001/qm001 are reported.
				if (resultReward.rewardType == "q000" || resultReward.rewardType == "qm000")
				{
					FlurryStatisticsGame.Coin_GetWay_SuperBox(resultReward.rewardCount, "openbox");
				}
				else if (resultReward.rewardType == "q001" || resultReward.rewardType == "qm001")
				{
					FlurryStatisticsGame.Diamond_GetWat_SuperBox(resultReward.rewardCount, "openbox");
				}

				return;
			}
					
		}
	
		/// <summary>
		/// Public entry for showing one reward. It sets the reward source and shows the reward as a
		/// non-chest reward, so the shared reveal pops the last element of the reward queue.
		/// </summary>
		public async void ChestRwdShowNEW (JinxReward resultReward, System.Action callback = null, GetRewardWay RewardGetWay = GetRewardWay.Normal)
		{
			mRewardFromWay = RewardGetWay;

			await ChestRwdShowNEWNotChangeGetWay (resultReward, callback);
			
		}

		/// <summary>
		/// Shows a reward without changing the saved reward source. The callback is stored for the
		/// next continue tap.
		/// </summary>
		private async System.Threading.Tasks.Task ChestRwdShowNEWNotChangeGetWay (JinxReward resultReward, System.Action callback = null)
		{
			this.CloseRewardCallBack = callback;
			
			this.mAudioService.PlaytAudio ("SFX_F_GetChest", 1.0f);

			await Init();
			
			await ShowResultRewardPage (resultReward, false);

			
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.HIDE_UIROOT_1);
		}

		/// <summary>
		/// Stores the close callback first, so it fires when the queues empty after this reward.
		/// </summary>
		public void ChestRwdShowNEWSetCloseChestCB (JinxReward resultReward, System.Action closeChestPlayingUICallBack = null, System.Action callback = null, GetRewardWay RewardGetWay = GetRewardWay.Normal)
		{
			this.SetCloseChestPlayingUICallBack (closeChestPlayingUICallBack);
			
			this.ChestRwdShowNEW (resultReward, callback, RewardGetWay);
		}
	
		private async System.Threading.Tasks.Task DirectShowResultReward (JinxReward resultReward)
		{
			await ShowResultRewardPage (resultReward, false);
		}

		/// <summary>
		/// Maps a reward type to the pool name of its model or sprite, choosing a display speed
		/// along the way. Types that match no branch use the goods config modelResourcePath. The
		/// starting name survives only for q types outside the ids listed in that branch.
		/// </summary>
		private string GetModelNameByReward (JinxReward resultReward)
		{
			var ModelName = "InGameTestCube";

			// The result model and the type icon are reset first, so a branch that sets no icon
			// leaves it blank.
			mUiController.ResetResultModel ();
		
			mUiController.SetResultModelIsIcon (false);
			
			mUiController.SetGoodsTypeIcon("", AtlasTypes.Jinx_UI_Player0824);

			if ((resultReward.rewardType.Substring (0, 1)).Equals ("t")) {
			
				mUiController.SetResultModelSpeed (0.2f);
			
				ModelName = "InUITool_" + resultReward.rewardType;
			
			} else if ((resultReward.rewardType.Substring (0, 1)).Equals ("q")) {
			
				mUiController.SetResultModelSpeed (0.2f);
			
				if (resultReward.rewardType == "q000" || resultReward.rewardType == "qm000") {
					ModelName = "UiMod_Qiandai";
				} else if (resultReward.rewardType == "q001" || resultReward.rewardType == "qm001") {
					ModelName = "UiMod_Diamond";
				} else if (resultReward.rewardType == "q003") {
					ModelName = "RimeModel";
				} else if (resultReward.rewardType == "q004") {
					ModelName = "DianQuan";
				}
			
			} else if (resultReward.rewardType.Substring (0, 1).Equals ("e") || resultReward.rewardType.Substring (0, 1).Equals ("E") || resultReward.rewardType.Substring (0, 1).Equals ("h") || resultReward.rewardType.Substring (0, 1).Equals ("H")) {
				// Fragments use the part prefab plus "_SuiPian" at speed 0; whole parts use the
				// prefab at speed 0.2.
				var HasSuiPian = resultReward.rewardType.EndsWith ("_SuiPian");

				// Every lowercase t and the "_SuiPian" suffix are removed before lowercasing:
				// "et012_SuiPian" becomes "e012".
				var partId = resultReward.rewardType.Replace ("t", "").Replace ("_SuiPian", "").ToLower ();
			
				var rewardEquipment = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId (partId);
			
				if (HasSuiPian) {
					mUiController.SetResultModelSpeed (0.0f);
					
					ModelName = rewardEquipment.PartPrefabPath + "_SuiPian";

				} else {
					mUiController.SetResultModelSpeed (0.2f);
					
					ModelName = rewardEquipment.PartPrefabPath;
				}

				mUiController.SetGoodsTypeIcon(rewardEquipment.PartType switch
				{
					ZBPartType.YiFu => "a1-yifu",
					ZBPartType.ShouTao => "a1-shou",
					ZBPartType.KuZi => "a1-kuzi",
					ZBPartType.XieZi => "a1-xiezi",
					ZBPartType.FaXing => "a1-maozi",
					_ => string.Empty
				}, AtlasTypes.Jinx_UI_Player0824);

			} else if (resultReward.rewardType.Substring (0, 1).Equals ("w") || resultReward.rewardType.Substring (0, 1).Equals ("W")) {
				mUiController.SetResultModelSpeed (0.2f);
			
				int weaponIndex;
			
				// The weapon index skips a second-character t, so "wt15" and "w15" both give 15.
				if (resultReward.rewardType.Substring (1, 1).Equals ("t") || resultReward.rewardType.Substring (1, 1).Equals ("T")) {
				
					weaponIndex = int.Parse (resultReward.rewardType.Substring (2));
				} else {
					weaponIndex = int.Parse (resultReward.rewardType.Substring (1));
				}
				
				ModelName = zuoLuoDataService.GetZuoLuoData (weaponIndex).PartPrefabPath;
			} else if (resultReward.rewardType.StartsWith("K") ||resultReward.rewardType.StartsWith("k"))
			{
				var goodsId = resultReward.rewardType.Replace("K", "k");
				
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(goodsId).spriteName;
				
				
				mUiController.SetGoodsTypeIcon("a1-Skin", AtlasTypes.Jinx_UI_Player0824);
			}
			
			
			else if (resultReward.rewardType.Substring (0, 1).Equals ("A") || resultReward.rewardType.Substring (0, 1).Equals ("a")) {
                var goodsIId = resultReward.rewardType.Replace ("A", "a");
			
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (goodsIId).modelResourcePath;

				mUiController.SetGoodsTypeIcon("a1-touXiang", AtlasTypes.Jinx_UI_Player0824);
			}
			
				
			else if (resultReward.rewardType == "goldticks") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "golden_ticket";
			} else if (resultReward.rewardType == "freepower") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "tili";
			} else if (resultReward.rewardType == "noadsfreecoin") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "FreecoinNoad";
			} else if (resultReward.rewardType == "noadsGameOver") {
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = "x3_Noad";
			} else if (resultReward.rewardType == "freecointriplecard") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "FreeCoinx3";
			} else if (resultReward.rewardType == "noadsrebirth") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "rebirth_Noad";
			}
				
			else if (resultReward.rewardType.StartsWith("Pose_e"))
			{
				mUiController.SetResultModelSpeed(0.0f);
				
				ModelName = resultReward.rewardType;

				mUiController.SetGoodsTypeIcon("a1-Pose", AtlasTypes.Jinx_UI_Player0824);
			}
			else if (resultReward.rewardType.StartsWith("LC_"))
			{
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = resultReward.rewardType;
				
				mUiController.SetGoodsTypeIcon("a1-ZhuangShi", AtlasTypes.Jinx_UI_Player0824);
			}
			else if (resultReward.rewardType ==  ("checknameticks")) {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType).spriteName;
			} else if (resultReward.rewardType ==  ("GenderCard")) {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType).spriteName;
			}else if (resultReward.rewardType == "q100") {
				mUiController.SetResultModelSpeed (0.2f);
			
				ModelName = "RimeModel";
			} else if (resultReward.rewardType == "yurenbi") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "Yuren_Bi";
			} else if (resultReward.rewardType == "CardHuanHua") {
				mUiController.SetResultModelSpeed (0.2f);
			
				ModelName = "In_ui_tool_HuanHua";
			} else if (resultReward.rewardType == "gailv") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "LUCKY_VALUE";
			} else if (resultReward.rewardType.StartsWith ("nurse")) {
				mUiController.SetResultModelSpeed (0.2f);
			
				var rewardItem = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType);

				ModelName = "BigEvent/NurseShopPre/"+rewardItem.modelResourcePath;

			}else if (resultReward.rewardType.StartsWith ("NC")) {
				mUiController.SetResultModelSpeed (0.0f);
			
				var rewardItem = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType);

				ModelName = "BigEvent/NurseShopPre/"+rewardItem.modelResourcePath;

			} else if (resultReward.rewardType == "MonthCard") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = "YueKa";
			}  else if (resultReward.rewardType == "rebirthtool") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType).spriteName;
			} else if (resultReward.rewardType == "dailycoffee") {
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType).spriteName;
			} else if (resultReward.rewardType.StartsWith("FD_"))
			{
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).spriteName;

				var data = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiDetailDataByGoodsId(resultReward.rewardType);

				mUiController.SetGoodsTypeIcon(data.DetailType switch
				{
					LuFeiDetailType.EyeShadow => "a1-yanying",
					LuFeiDetailType.EyeBall => "a1-eyesBall",
					LuFeiDetailType.Mouth => "a1-mouth",
					_ => string.Empty
				}, AtlasTypes.Jinx_UI_Player0824);
			}
			else if (resultReward.rewardType.StartsWith("BlindBox"))
			{
				mUiController.SetResultModelSpeed(0.0f);
				
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.StartsWith("NotAdCoin"))
			{
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().GetGoodsInfoId()))
			{
				mUiController.SetResultModelSpeed (0.0f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}else if (resultReward.rewardType.Equals(HolidayBossService.ChestName) || resultReward.rewardType.Equals(HolidayBossService.GuideChestName))
			{
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}else if (resultReward.rewardType.StartsWith("ChunJieDuiHuanChest"))
			{
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.Equals("ShanZhiFenChen"))
			{
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.StartsWith("ChunJieDuiHuanChest"))
			{
				mUiController.SetResultModelSpeed (0.0f);

				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.StartsWith("ChunJieDuiHuanBi"))
			{
				mUiController.SetResultModelSpeed (0.0f);

				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.StartsWith("YueKa_XMoZu")||resultReward.rewardType.StartsWith("JiKa_ZMoZu"))
			{
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
			}
			else if (resultReward.rewardType.Equals("CJHeiDongDuiHuanBi"))
			{
				mUiController.SetResultModelSpeed (0.0f);
				
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).spriteName;
			}
			else if (resultReward.rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().GetHuoBiGoodsInfo().goodListID))
			{
				mUiController.SetResultModelSpeed (0.0f);
                
				ModelName = JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().GetHuoBiGoodsInfo().modelResourcePath;
			}
			else {
				
				mUiController.SetResultModelSpeed (0.2f);
			
				ModelName = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (resultReward.rewardType).modelResourcePath;
			}

			return ModelName;
		}
	
        /// <summary>
        /// Fallback reward used when a chest's reward model fails to load: always q000, with the
        /// amount chosen by chest name. Example: "b104" gives 550, while any unlisted name,
        /// including the default chestId "-1", gives 300.
        /// </summary>
        private JinxReward ChangeRewardInError (string _chestName)
		{

			JinxReward resultReward = new JinxReward ();
		
			if (_chestName == "b000") {
				resultReward.rewardType = "q000";
			
				resultReward.rewardCount = 500;
			
				return resultReward;
			} else if (_chestName == "b001") {
				resultReward.rewardType = "q000";
			
				resultReward.rewardCount = 1000;
			
				return resultReward;
			} else if (_chestName == "b002") {
				resultReward.rewardType = "q000";

				resultReward.rewardCount = 15000;

				return resultReward;
			} else if (_chestName == "b100") {
				resultReward.rewardType = "q000";
			
				resultReward.rewardCount = 100;

				return resultReward;
			} else if (_chestName == "b101") {
				resultReward.rewardType = "q000";

				resultReward.rewardCount = 200;

				return resultReward;
			} else if (_chestName == "b102") {
				resultReward.rewardType = "q000";

				resultReward.rewardCount = 300;

				return resultReward;
			} else if (_chestName == "b103") {
				resultReward.rewardType = "q000";

				resultReward.rewardCount = 400;

				return resultReward;
			} else if (_chestName == "b104") {
				resultReward.rewardType = "q000";

				resultReward.rewardCount = 550;

				return resultReward;
			} else if (_chestName == "b105") {
				resultReward.rewardType = "q000";

				resultReward.rewardCount = 1000;

				return resultReward;
			} else {
				resultReward.rewardType = "q000";
			
				resultReward.rewardCount = 300;
			
				return resultReward;
			}
		}
	
		/// <summary>
		/// Releases the buttons half a second after a new-item reveal.
		/// </summary>
		private IEnumerator AfterIsNewAnimationUnLockButton ()
		{
			yield return new WaitForSeconds (0.5f);
		
			MyButton.isFreeze = false;
		}
	
		/// <summary>
		/// Both timers wait waitBoxStartDown + boxDown, 0.45 seconds, before ShowResultInfo.
		/// ShowResultRewardPage picks one by BoxNeedDown.
		/// </summary>
		private IEnumerator ChestBoxStartDown ()
		{
			yield return new WaitForSeconds (waitBoxStartDown+boxDown);
		
			ShowResultInfo ();
		}
	
		private IEnumerator WithOutChestBoxStartDown ()
		{
			yield return new WaitForSeconds (waitBoxStartDown+boxDown);
		
			ShowResultInfo ();
		}
	
		/// <summary>
		/// Hides the chest, returns its model to the pool, clears the field, then shows the result
		/// info. A second call finds Chest null and only toggles the panels.
		/// </summary>
		private void ShowResultInfo ()
		{
			mUiController.ShowChestModel (false);
		
			if (Chest != null) {
				ObjectPool.DefaultObjectPool.returnObjectToPool (Chest);
				
				Chest = null;
			}
		
			this.mUiController.ShowResultInfo (true);
		}
	
		private void DelayHideOpenChestParticle ()
		{
			this.mUiController.ShowKaiXiangTeXiao (false);
		}
	
		/// <summary>
		/// Fills the result texts for a reward: count, detail line, weapon stats and localized
		/// name. Fragments show "x" plus the count, and rewards outside the part and weapon groups
		/// show "+" plus the count.
		/// </summary>
		private void ShowInfo (JinxReward resultRewardData)
		{
			var needShowShuliang = false;

			this.mUiController.ShowTryGobj (false);
			
			mUiController.SetGiftDetailLab ("");

			if ((resultRewardData.rewardType.Substring (0, 1)).Equals ("e") || resultRewardData.rewardType.Substring (0, 1).Equals ("E") || resultRewardData.rewardType.Substring (0, 1).Equals ("h") || resultRewardData.rewardType.Substring (0, 1).Equals ("H")) {
				needShowShuliang = resultRewardData.rewardType.EndsWith ("_SuiPian");

				mUiController.SetGiftCount (needShowShuliang ? string.Format ("x{0}", resultRewardData.rewardCount) : "");

				mUiController.ShowWeaponDetail (false);
			
				// A second character of t marks a trial item, which shows the trial marker and the
				// trial description.
				if (resultRewardData.rewardType.Substring (1, 1).Equals ("t") || resultRewardData.rewardType.Substring (1, 1).Equals ("T")) {
				
					this.mUiController.ShowTryGobj (true);
				
					mUiController.SetGiftDetailLab (gameDataService.GetLanguage ("TryDecribe"));

					this.mUiController.ShowNormalItem (true);
				
				}
			} else if ((resultRewardData.rewardType.Substring (0, 1)).Equals ("w") || resultRewardData.rewardType.Substring (0, 1).Equals ("W")) {
			
				mUiController.ShowWeaponDetail (true);
			
				this.mUiController.ShowNormalItem (false);
			
				needShowShuliang = resultRewardData.rewardType.EndsWith ("_SuiPian");
			
				// Weapon id: "_SuiPian" is removed, the text lowercased, then every t and w
				// removed. "Wt015_SuiPian" becomes "015", which parses to 15.
				int weaponId = IntTool.Parse (resultRewardData.rewardType.Replace ("_SuiPian", "").ToLower ().Replace ("t", "").Replace ("w", ""));
			
				ZuoLuoData curzuoluodata = zuoLuoDataService.GetZuoLuoData (weaponId);
				
				float topMult = curzuoluodata.UITopFenShuJiaCheng;

				// The bonus percent is the multiplier times 100, rounded to an int: 0.25 gives 25
				// before IntTool.ToStringEX formats it.
				this.mUiController.SetScMultiLab ("+" + IntTool.ToStringEX (Convert.ToInt32(topMult*100)) + "%");
			
				this.mUiController.SetATKLab (string.Format ("[ffffff]{0}[-][c0c0c0FF] / {1}[-]", curzuoluodata.UIChuShiMeiLi, curzuoluodata.UITopMeiLi));
				
				this.mUiController.SetPinJie (curzuoluodata.PinJie);
			
				mUiController.SetGiftCount (needShowShuliang ? string.Format ("x{0}", resultRewardData.rewardCount) : "");
				
				if (resultRewardData.rewardType.Substring (1, 1).Equals ("t") || resultRewardData.rewardType.Substring (1, 1).Equals ("T")) {
				
					this.mUiController.ShowTryGobj (true);
				
					mUiController.SetGiftDetailLab (gameDataService.GetLanguage ("TryDecribe"));

					this.mUiController.ShowNormalItem (true);
				
					this.mUiController.ShowWeaponDetail (false);
				
				
				}
			} else {
			
				mUiController.ShowWeaponDetail (false);
			
				this.mUiController.ShowNormalItem (true);

				mUiController.SetGiftCount ("+" + IntTool.ToStringEX (resultRewardData.rewardCount));
				
				string detailLan = "";

				if (resultRewardData.rewardType.Substring (0, 1).Equals ("t")) {
				
					IList<JinxMarketToolData> marketToolList = gameDataService.GetAllMarketToolData ();
				
					for (int i = 0; i < marketToolList.Count; i++) {
						if (marketToolList [i].id == resultRewardData.rewardType) {
							detailLan = gameDataService.GetLanguage (marketToolList [i].desc);
							
							mUiController.SetGiftDetailLab (detailLan);
						}
					}
				
				} else if (resultRewardData.rewardType.Substring (0, 1).Equals ("q")) {
					if (resultRewardData.rewardType == "q003") {
					
						detailLan = gameDataService.GetLanguage ("Chest_Rim_description");
						
						mUiController.SetGiftDetailLab (detailLan);
					}
					
					if (resultRewardData.rewardType == "q004") {
						
						
						detailLan = gameDataService.GetLanguage ("Chest_DianQuan_description");
						
						mUiController.SetGiftDetailLab (detailLan);
					}
					
					if (resultRewardData.rewardType == "q001" || resultRewardData.rewardType == "qm001") {
					
						 detailLan = gameDataService.GetLanguage ("Chest_Diamond_description");
						
						mUiController.SetGiftDetailLab (detailLan);
					}
					
					if (resultRewardData.rewardType == "q000" || resultRewardData.rewardType == "qm000") {
					
						 detailLan = gameDataService.GetLanguage ("Chest_Coin_description");
						
						mUiController.SetGiftDetailLab (detailLan);
					}
				} else if (resultRewardData.rewardType.Substring (0, 1).Equals ("A") || resultRewardData.rewardType.Substring (0, 1).Equals ("a")) {
					detailLan = gameDataService.GetLanguage ("Chest_UseICON_description");
					
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType == "goldticks") {
					
						detailLan = gameDataService.GetLanguage ("JinxCommonPopup_EVENTTICKS_BuyGoldTicksWindow_TIPS");
						
						mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType.Substring (0, 2).Equals ("NC")) {
					
					detailLan = gameDataService.GetLanguage ("NURSE_CHEST_INTRODUCTION");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType.StartsWith ("nurse")) {
				
					detailLan = gameDataService.GetLanguage ("PILL_INTRODUCTION");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType ==  ("freepower")) {
				
					detailLan = gameDataService.GetLanguage ("Shop_InfinitePower_Title1") + gameDataService.GetLanguage ("Shop_InfinitePower_Title2");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType ==  ("noadsfreecoin")) {
					

						detailLan = gameDataService.GetLanguage ("Shop_NoAds_Title") + gameDataService.GetLanguage ("Shop_NoAds_Freecoins_Tips");
						
					mUiController.SetGiftDetailLab (detailLan);
				}  else if (resultRewardData.rewardType ==  ("noadsGameOver")) {
					
					detailLan = gameDataService.GetLanguage ("HuGanGift_NoAds_x3") + gameDataService.GetLanguage ("Shop_NoAds_Freecoins_Tips");
						
					mUiController.SetGiftDetailLab (detailLan);
				}
				else if (resultRewardData.rewardType ==  ("freecointriplecard")) {
					
						detailLan = gameDataService.GetLanguage ("Shop_TripleCard_Describe1") + gameDataService.GetLanguage ("Shop_NoAds_Freecoins_Tips");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType ==  ("noadsrebirth")) {
				
					detailLan = gameDataService.GetLanguage ("Shop_NoAds_Title") + gameDataService.GetLanguage ("Shop_NoAds_Rebirth_Tips");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType ==  ("checknameticks")) {
				
						detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType ==  ("GenderCard")) {
					
						detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				}  else if (resultRewardData.rewardType ==  ("q100")) {
					
					detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				}else if (resultRewardData.rewardType ==  ("yurenbi")) {
					
						detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				}
				else if (resultRewardData.rewardType ==  ("CardHuanHua")) {
					
					detailLan = gameDataService.GetLanguage ("RULE_BROKEN_TIPS");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType ==  ("MonthCard")) {
					
						detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				}
				else if (resultRewardData.rewardType == "rebirthtool")
				{
						detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType == "dailycoffee")
				{
						detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType.StartsWith("FD"))
				{
					detailLan = "";
						
					mUiController.SetGiftDetailLab (detailLan);
				} else if (resultRewardData.rewardType.StartsWith("Pose_e")) {
					needShowShuliang = resultRewardData.rewardType.EndsWith ("_SuiPian");

					mUiController.SetGiftCount (needShowShuliang ? string.Format ("x{0}", resultRewardData.rewardCount) : "");

					mUiController.ShowWeaponDetail (false);
			
					detailLan = gameDataService.GetLanguage("PoseDesc");
						
					mUiController.SetGiftDetailLab (detailLan);
				} else {
					
					
					mUiController.SetGiftDetailLab ("");
				}

			}
		
			string displayReward;
			
			// Part and weapon names are normalised the same way as the ids above, so the goods
			// lookup finds them: "ht03_SuiPian" becomes "h03".
			if ((resultRewardData.rewardType.Substring (0, 1)).Equals ("e") || resultRewardData.rewardType.Substring (0, 1).Equals ("E")
				|| resultRewardData.rewardType.Substring (0, 1).Equals ("h") || resultRewardData.rewardType.Substring (0, 1).Equals ("H")
				|| resultRewardData.rewardType.Substring (0, 1).Equals ("w") || resultRewardData.rewardType.Substring (0, 1).Equals ("W")) {
				displayReward = resultRewardData.rewardType.Replace ("_SuiPian", "").ToLower ().Replace ("t", "");
			} else {

				displayReward = resultRewardData.rewardType;

			}

			if (resultRewardData.rewardType.StartsWith("Pose_e"))
			{
				displayReward = resultRewardData.rewardType.Replace ("_SuiPian", "");
			}
			
			var modelItem = BrireRel.SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo (displayReward);

			// Without a goods entry, the raw type string is shown as the name.
			if (modelItem != null) {
				displayReward = gameDataService.GetLanguage (modelItem.localizedName);
				
				// Avatar items whose name key does not start with "UserIcon" all share one generic
				// name.
				if (modelItem.itemType == ItemTag.Avatar && !modelItem.localizedName.StartsWith("UserIcon"))
				{
					displayReward = gameDataService.GetLanguage ("Chest_UseICON_RewardName");
				}
				
				if (needShowShuliang) {
					displayReward = string.Format(gameDataService.GetLanguage ("PartSuiPianName"), displayReward);
				}
			}
	
			mUiController.SetGoodsName (displayReward);
		
			this.mUiController.ShowResultInfo (true);
		}
		
		/// <summary>
		/// false means the shown reward was not collected as new, so the display switches to
		/// returnReward after DelayChangeReturns' 1 second wait.
		/// </summary>
		private void Call4FinishEfc2ChangeReturns (bool data)
		{
			if (!data)
			{
				StartCoroutine ("DelayChangeReturns");
			}
		}

		/// <summary>
		/// This form reads returnReward when it starts, for the name-based StartCoroutine call
		/// above.
		/// </summary>
		private IEnumerator DelayChangeReturns ()
		{
			yield return DelayChangeReturns (returnReward);
		}
		
		private IEnumerator DelayChangeReturns (JinxReward _returnReward)
		{
			MyButton.isFreeze = true;
			
			yield return new WaitForSeconds (1.0f);
		
			StartChangeReturns (_returnReward);
		}
		
		/// <summary>
		/// Replaces the shown model with the model for the converted reward, refreshes its info,
		/// hides the chest and releases input.
		/// </summary>
		private async void StartChangeReturns (JinxReward _returnReward)
		{
			mUiController.ShowBianChengZuanShi (false);

			mUiController.ShowBianChengZuanShi (true);

			mUiController.SetResultModelIsIcon(false);

			if (ObjrewardModel != null) {
				ObjectPool.DefaultObjectPool.returnObjectToPool (ObjrewardModel);
			}

			mAudioService.PlaytAudio("SFX_Giftaway", 1.0f, false);


			ObjrewardModel = await SetRewardModel (_returnReward);

			ShowInfo (_returnReward);

			ShowResultInfo ();

			MyButton.isFreeze = false;
		}
	
		/// <summary>
		/// Continue-button handler. It cancels pending coroutines, rewrites the saved chest list
		/// from what remains, hides every panel and returns the reward model to the pool. It then
		/// serves, in order, the unlock screen, the last pending reward, or
		/// ShowRemainingTreasureChesContinue, which opens the next chest or closes.
		/// CloseRewardCallBack runs once afterwards.
		/// </summary>
		private async void ContinueOpenTreasureChest ()
		{
			StopSelfAllCoroutines ();
		
			InitChestListData (finalTrophyTreasureChestList);
		
			mUiController.ShowChestModel (false);
		
			mUiController.ShowOpenChestButton (false);
		
			mUiController.ShowResultModel (false);
		
			mUiController.ShowResultInfo (false);
		
			mUiController.ShowKaiXiangTeXiao (false);

            mUiController.ShowBianChengZuanShi(false);

            mUiController.ShowIsNew(false);

			if (ObjrewardModel != null) {
				ObjectPool.DefaultObjectPool.returnObjectToPool (ObjrewardModel);
			}

			// Queued unlock rewards take priority over both the reward and the chest queues.
			if (this.UnlockRewardlist.Count > 0)
			{
				ShowUnlockPage();
			}
			else
			{
				if (duplicateResultRewardList.Count > 0)
				{
					await ShowResultRewardPage (duplicateResultRewardList[duplicateResultRewardList.Count-1], false);
				}
				else
				{
					await ShowRemainingTreasureChesContinue ();
				}
				
			}

			// Without a Player instance, the role page model and the system unlock state are
			// refreshed.
			if (Player.sharedPlayer () == null) {
				NotificationCenter.DefaultCenter.PostNotification (JinXNotificationConstant.JINX_ROLE_PAGE_MODEL_SHOW, null);
            
            
				NotificationCenter.DefaultCenter.PostNotification (JinXNotificationConstant.JINX_REFRESH_SYSTEM_UNLOCK, null);
			}
		
			if (this.CloseRewardCallBack != null) {
				this.CloseRewardCallBack ();
			
				this.CloseRewardCallBack = null;
			}
		}
	
		/// <summary>
		/// Instantiates the controller prefab under this object, resets its transform and labels,
		/// and wires the open button to OpenTreasureChest and the continue button to
		/// ContinueOpenTreasureChest. QiXunADManager.SetisOpenChest is set true here and back to
		/// false in DestroyChestPlayingController.
		/// </summary>
		private async System.Threading.Tasks.Task CreateChestPlayingController ()
		{
			QiXunADManager.SetisOpenChest (true);
		
			GameObject obj = await BrireRel.SingleTon<ObjectPoolAssetManager>.ShareSingleTon.InstantiateZiYuanLuJin ("UI/chestPlayingController", this.transform);
		
			obj.transform.localPosition = Vector3.zero;
		
			obj.transform.localScale = Vector3.one;
		
			obj.transform.rotation = Quaternion.identity;
		
			mUiController = obj.GetComponent<ChestPlayingUIController> ();
		
			mUiController.SetUnlockJiShu ("");
		
			mUiController.SetLianKaiJiShu ("");
		
			mUiController.ShowJieSuoDetail (false);
		
			mUiController.SetChestCountLab ("");
		
			mUiController.ShowResultInfo (false);
		
			mUiController.ShowOpenChestButton (false);

			mUiController.SetClickOpenChestBtnCallBack (OpenTreasureChest);

			mUiController.SetContinueOpenTreasureChest (ContinueOpenTreasureChest);
		}
	
		/// <summary>
		/// Undoes CreateChestPlayingController. It stops coroutines, destroys the controller object
		/// and clears the field so the next Init builds a new one, posts SHOW_UIROOT_1 to match the
		/// HIDE_UIROOT_1 posted by the entry points, and releases input.
		/// </summary>
		private void DestroyChestPlayingController ()
		{
			QiXunADManager.SetisOpenChest (false);
		
			StopSelfAllCoroutines ();
		
			Destroy (mUiController.gameObject);
		
			mUiController = null;
		
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_UIROOT_1);

			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.SHOW_WEAPON_PARTICLE);
			
			MyButton.isFreeze = false;
		}
	
		/// <summary>
		/// True only while the instance exists and holds a controller, that is, from Init until the
		/// closing sequence.
		/// </summary>
		public static bool IsShowingChestUi ()
		{
			return chestPlayingUIManagerInstance != null && chestPlayingUIManagerInstance.mUiController != null;
		}
	
		private void StopSelfAllCoroutines ()
		{
			StopAllCoroutines ();
		}
	
		/// <summary>
		/// Replaces the unlock queue with a new list holding the same reward objects. Null leaves
		/// the current queue.
		/// </summary>
		public void SetUnlockRewardlistlist(List<JinxReward> _DirectShowResultReward = null)
		{
			
			if (_DirectShowResultReward != null) {
				UnlockRewardlist = new List<JinxReward> ();
				
				
				for (int i = 0; i < _DirectShowResultReward.Count; i++) {
					var ListedReward = _DirectShowResultReward [i];
			
					UnlockRewardlist.Add (ListedReward);
				}
			}
		}

		/// <summary>
		/// Reveals the front unlock reward through the shared reveal without popping the reward
		/// queue, then removes it from UnlockRewardlist and refreshes the unlock counter when
		/// enabled. With an empty list, it only clears the counter flag.
		/// </summary>
		private async void ShowJinxUnlockRewardContinue()
		{
			if ((UnlockRewardlist.Count > 0))
			{
				await Init();

				var currectreward = new JinxReward(UnlockRewardlist[0]);

				this.mAudioService.PlaytAudio("SFX_F_GetChest", 1.0f);

				await ShowUnlockResultRewardPage(currectreward, false); 
				
				UnlockRewardlist.RemoveAt (0);


                if (this.NeedShowUnlockJiShuLab)
                {
                	ShowUnlockJiShuLab();
                }

                if (currectreward.rewardType.Substring(0, 1).Equals("e") || currectreward.rewardType.Substring(0, 1).Equals("E"))
                {
                	if ((!currectreward.rewardType.Substring(1, 1).Equals("t") && !currectreward.rewardType.Substring(1, 1).Equals("T")))
					{
                		// For a non-trial e part, the id is rebuilt with a lowercase e ("E012"
                		// becomes "e012") and passed to SetTZPartToBao together with that id plus
                		// "_8888" run through JiaFaLao.
                		var somethingLike = $"e{currectreward.rewardType.Substring(1, currectreward.rewardType.Length - 1)}";
	                
                		JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().SetTZPartToBao
		                (   
			                $"{somethingLike}_8888".JiaFaLao(),
			                somethingLike);		                
					}
                }

            }
			else
			{
				NeedShowUnlockJiShuLab = false;
			}
		}
	
	
		private void SetUnlockMode ()
		{
			InitUnlockMode();
			
			mUiController.ShowChestModel (true);
		}
	
		/// <summary>
		/// Loads the lock prefab under the chest holder. The callback puts the holder on layer 8
		/// and sets the fixed scale, rotation and position.
		/// </summary>
		private void InitUnlockMode ()
		{
			
			void UnlockModeLoad_Prefab(GameObject chest)
			{
				NGUITools.SetLayer (mUiController.GetChestModel (), 8);
				
				chest.transform.localScale = new Vector3 (17, 17, 17);
				
				chest.transform.localEulerAngles = new Vector3 (-9.6f, 156.7f, 6.4f);
				
				chest.transform.localPosition = Vector3.zero;
			}
			

			ResourceManager.LoadPrefab ("PrimitiveObjects/ingame_suo", UnlockModeLoad_Prefab, mUiController.GetChestModel ().transform);
		}
	
		/// <summary>
		/// Shows the unlock screen for the front unlock reward: a counter when more than one is
		/// queued, the unlock reason, and the open button rewired to OpenUnlock with the UNLOCK
		/// label. The button keeps that handler until a new controller is created.
		/// </summary>
		public async void ShowUnlockPage ()
		{
			JinxCommonPopup.JuhuaShow();
			
			await Init ();
			
			JinxCommonPopup.JuhuaHide();
		
			// Cancels a pending reveal from an earlier unlock, so it cannot overlap this screen.
			StopCoroutine ("DelayShowUnlockReward");
			
			if (UnlockRewardlist.Count > 1) {
				this.NeedShowUnlockJiShuLab = true;

				ShowUnlockJiShuLab ();
			}

			JinxReward resultReward = new JinxReward (UnlockRewardlist [0]);
		
			ShowUnlockReason (resultReward);
		
			mUiController.ShowChestModel (false);
			
			mUiController.ShowOpenChestButton (false);
		
			mUiController.SetClickOpenChestBtnCallBack (OpenUnlock);
		
			mUiController.SetTapToOpenLabel (gameDataService.GetLanguage ("UNLOCK"));
		
			mUiController.ShowOpenChestButton (true);
		
			mUiController.ShowResultModel (false);
		
			mUiController.ShowResultInfo (false);

		    mUiController.ShowKaiXiangTeXiao (false);

			mUiController.ShowBianChengZuanShi (false);

		    mUiController.ShowIsNew (false);
		    
		    SetUnlockMode ();

			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.HIDE_UIROOT_1);
		}
	
		/// <summary>
		/// Saves the whole reward queue to preferences, then shows its last element. The queue must
		/// hold at least one reward.
		/// </summary>
		public void ShowRewardPage (System.Action callback = null, GetRewardWay way =  GetRewardWay.Normal)
		{
			SaveRewardListData (ChangeDuplicateResultRewardListToSaveRwdStr (duplicateResultRewardList));
			
			JinxReward resultReward = this.duplicateResultRewardList [this.duplicateResultRewardList.Count - 1];

			ChestRwdShowNEW (resultReward,callback, way);
		}
	
		public async void ShowRewardPageNoChangeGetWay (System.Action callback = null)
		{
			SaveRewardListData (ChangeDuplicateResultRewardListToSaveRwdStr (duplicateResultRewardList));
			
			JinxReward resultReward = this.duplicateResultRewardList [this.duplicateResultRewardList.Count - 1];

			await ChestRwdShowNEWNotChangeGetWay (resultReward,callback);
		}
	
		/// <summary>
		/// Installs a reward list, expanding blind box 5 and 6 entries, registers the close
		/// callback, then saves and shows the last reward.
		/// </summary>
		public void GetRewardListShowRewardPage (List<JinxReward> _DirectShowResultReward, System.Action closeUICallBack = null, System.Action callback = null, GetRewardWay way =  GetRewardWay.Normal)
		{
			this.SetJinxDuplicateRewardlist (_DirectShowResultReward);
			
			this.SetCloseChestPlayingUICallBack (closeUICallBack);
			
			this.ShowRewardPage (callback,way);
		}
		
		/// <summary>
		/// LM and FFM replace the class and method names passed to CollectRewardPure until the
		/// screen closes.
		/// </summary>
		public void SetLaiYuan(string LM,string FFM)
		{
			LaiYuanLeiMing = LM;
			LaiYuanFangFaMing = FFM;
		}
		


		/// <summary>
		/// Encodes each reward as "type,count": q000 x500 becomes "q000,500". RemoveRewardListData
		/// later removes entries by the same string.
		/// </summary>
		private List<string> ChangeDuplicateResultRewardListToSaveRwdStr (List<JinxReward> _duplicateResultRewardList)
		{
			List<string> res = new List<string> ();
		
			for (int i = 0; i < _duplicateResultRewardList.Count; i++) {
				res.Add (ChangeOneRewardSaveRwdStr (_duplicateResultRewardList [i]));
			}
			
			return res;
		}

		private string ChangeOneRewardSaveRwdStr(JinxReward _duplicateResultReward)
		{
			return _duplicateResultReward.rewardType + "," + (_duplicateResultReward.rewardCount).ToString ();
		}
		
		/// <summary>
		/// Replaces the reward queue with copies of the given rewards. BlindBox5 and BlindBox6
		/// entries expand into rewardCount separate count-1 entries named by GetBlindBoxName, so
		/// BlindBox6 x3 becomes three entries. Null keeps the current queue.
		/// </summary>
		public void SetJinxDuplicateRewardlist (List<JinxReward> _DirectShowResultReward = null)
		{
			if (_DirectShowResultReward != null) {
				duplicateResultRewardList = new List<JinxReward> ();
				
				
				for (int i = 0; i < _DirectShowResultReward.Count; i++) {
					var ListedReward = new JinxReward (_DirectShowResultReward [i]);

					if (ListedReward.rewardType == "BlindBox6" || ListedReward.rewardType == "BlindBox5")
					{
						var newRewradList = new List<JinxReward>();

						for (int j = 0; j < ListedReward.rewardCount; j++)
						{
							var secondList = new JinxReward()
							{
								rewardType = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().GetBlindBoxName(ListedReward.rewardType), 
								rewardCount = 1
							};
							
							newRewradList.Add(secondList);
						}
						
						duplicateResultRewardList.AddRange(newRewradList);
					}
					else
					{
						duplicateResultRewardList.Add (ListedReward);
					}
				}
				
			}
		}
	
		public void SetJinxDuplicateReward (JinxReward _DirectShowResultReward = null)
		{
			if (_DirectShowResultReward != null) {
				duplicateResultRewardList = new List<JinxReward> ();
				
				duplicateResultRewardList.Add (new JinxReward (_DirectShowResultReward));
			}
		}

		/// <summary>
		/// Unlock-button handler. It freezes input, plays the box sound, sets the UI music to full,
		/// hides the button, loads the lock model again if the holder is empty, plays its "jiesuo"
		/// animation and starts the delayed reveal.
		/// </summary>
		public void OpenUnlock ()
		{
			MyButton.isFreeze = true;
		
			this.mAudioService.StopAudio ("SFX_BoxOpen");
		
			this.mAudioService.PlaytAudio ("SFX_BoxOpen", 1.0f);
		
			if (Player.sharedPlayer () != null) {
				this.mAudioService.SetVolumeByName ("BGM_Jinx", 1.0f);
			}
		
			this.mAudioService.SetUIBGMVolume (1.0f);
		
			StartCoroutine ("DelayResetBgmVolum");
		
			mUiController.ShowOpenChestButton (false);
		
			if (mUiController.GetChestModel ().transform.childCount == 0) {
				InitUnlockMode ();
			}
			
			mUiController.GetChestModel ().transform.GetChild (0).GetComponent<Animator> ().Play ("jiesuo");

			this.StartCoroutine ("DelayShowUnlockReward");
		}
	
		/// <summary>
		/// After 0.9 seconds, marks the reveal as following the unlock animation and shows the
		/// reward. 2.9 seconds later, 3.8 seconds after the tap, it hides the lock model.
		/// </summary>
		private IEnumerator DelayShowUnlockReward ()
		{
			yield return new WaitForSeconds (DelayShowUnlockRewardTime);

			IsNeedPlayUnlock = true;
			
			ShowJinxUnlockRewardContinue ();

			yield return new WaitForSeconds (DelayShowUnlockRewardTime + 2.0f);

			mUiController.ShowChestModel (false);
		}
	
		/// <summary>
		/// Core reveal shared by every path. It loads and places the reward model, fills the info,
		/// pops the matching queue, and collects the reward unless NeedCollectReward is false. It
		/// then fires GetRewardCallBack, plays sounds, and chooses between the NEW badge and a
		/// delayed switch to the converted reward. With isUnlcok set, the reward queue is not
		/// popped and no bonus chest is rolled.
		/// </summary>
		private async System.Threading.Tasks.Task fixShowResultRewardPage (JinxReward _resultReward, bool isUnlcok, bool IsOpenChest = true, string chestId = "-1", bool NeedCollectReward = true)
		{
			// The counter is written before the queue pops, so it includes the reward now shown:
			// with 5 pending, it shows 5.
			if (NeedShowJiShuLab)
			{
				ShowJiShuLab();
			}
			
			string _chestName = "";
			
			if (m_ChestList != null && m_ChestList.Count >0)
			{
				_chestName = m_ChestList[0];
			}
			
			MyButton.isFreeze = true;
		
			mUiController.GetResultModel ().localScale = Vector3.one;
		
			ObjrewardModel = await SetRewardModel (_resultReward, IsOpenChest, chestId);
			
			// With no model, the queue entry is still removed and input released, so continue
			// moves on.
			if (ObjrewardModel == null)
			{
				DeleteRewardList (IsOpenChest, isUnlcok);

				MyButton.isFreeze = false;

				return;
			}

			ShowInfo (_resultReward);
		
			mUiController.GetResultModel ().localPosition = Vector3.zero;
		
			mUiController.ShowResultModel (true);
		
			mUiController.ShowKaiXiangTeXiao (true);

			mUiController.ShowBianChengZuanShi (false);

			DeleteRewardList (IsOpenChest, isUnlcok);

			var isNewKey = false;

			var stopReturn = false;
			
			if (NeedCollectReward)
			{
				// Fallback source labels name this class and method when SetLaiYuan has not
				// supplied any.
				var _collectRewardLM = string.IsNullOrEmpty(LaiYuanLeiMing) ? "chestPlayingUIManager":LaiYuanLeiMing;

				var _collectRewardFFM = string.IsNullOrEmpty(LaiYuanFangFaMing) ? "fixShowResultRewardPage":LaiYuanFangFaMing;
		
				// GetRealReward returns what is actually granted; a different type sets
				// stopReturn.
				returnReward = rewardService.GetRealReward (_resultReward, true, mRewardFromWay == GetRewardWay.SuperBox);
		
			
				stopReturn = returnReward.rewardType != _resultReward.rewardType;

				isNewKey = CheckIsNew (_resultReward);
				
				// A new, unchanged reward is collected as it is. Otherwise returnReward is
				// collected with "_NotNew" appended to the method label, and input is released at
				// once.
				if (isNewKey && !stopReturn)
				{
					rewardService.CollectRewardPure (_resultReward, true, _collectRewardLM, _collectRewardFFM);

					if (IsOpenChest)
					{
						SaveChestForFlurry (_chestName, _resultReward);
					}
					
					if (!isUnlcok)
					{
						StartCoroutine (AfterIsNewAnimationUnLockButton ());
					}

					// For a new weapon, part or avatar with a count above 1, the extra copies
					// (count minus 1) go through GetRealReward and are inserted at index 0, so
					// they come last. Example: w12 x3 queues the GetRealReward result for w12 x2
					// at the front.
					if (!_resultReward.rewardType.EndsWith("_SuiPian") && (_resultReward.rewardType.StartsWith ("w") || _resultReward.rewardType.StartsWith ("W")
					    || _resultReward.rewardType.StartsWith("e") || _resultReward.rewardType.StartsWith("E")
                        || _resultReward.rewardType.StartsWith("h") || _resultReward.rewardType.StartsWith("H")
                        || _resultReward.rewardType.StartsWith("a") || _resultReward.rewardType.StartsWith("A")) && _resultReward.rewardCount > 1)
					{
						JinxReward firstVersionItemReward = new JinxReward();

						firstVersionItemReward.rewardType = _resultReward.rewardType;

						firstVersionItemReward.rewardCount = _resultReward.rewardCount - 1;

						var newReward = rewardService.GetRealReward (firstVersionItemReward, true, mRewardFromWay == GetRewardWay.SuperBox);

						this.duplicateResultRewardList.Insert (0, newReward);
					}
				}
				else
				{
					rewardService.CollectRewardPure (returnReward, true, _collectRewardLM, _collectRewardFFM + "_NotNew");
					
					MyButton.isFreeze = false;
				}
			}
			else
			{
				// Display-only mode: nothing is collected, and the reward counts as new.
				isNewKey = true;
				
				StartCoroutine (AfterIsNewAnimationUnLockButton ());
			}

			// Chest rewards remove their chest from the saved chest list by the batch's first
			// name.
			if (IsOpenChest)
			{
				RemoveOpenedChest (_chestName);
			}

			if (GetRewardCallBack != null)
			{
				GetRewardCallBack();
				GetRewardCallBack = null;
			}
			
			this.mAudioService.PlayYinXiao ("KejiTaskIn", 0.6f);
		
			this.mAudioService.PlayYinXiao ("SFX_GetBag", 1.0f);
		
			// Runs before the badge test below, so the currency exclusions there affect only the
			// NEW badge, not the switch to returnReward.
			Call4FinishEfc2ChangeReturns(isNewKey && !stopReturn);

			// Currencies, tools and similar stackable types do not show the NEW badge.
			if ((_resultReward.rewardType.Substring (0, 1)).Equals ("Q") || (_resultReward.rewardType.Substring (0, 1)).Equals ("q")
				|| (_resultReward.rewardType.Substring (0, 1)).Equals ("t") || (_resultReward.rewardType.Substring (0, 1)).Equals ("T")
				|| (_resultReward.rewardType.Substring (0, 1)).Equals ("g")
				|| _resultReward.rewardType == "yurenbi" || _resultReward.rewardType == "CardHuanHua"
				|| _resultReward.rewardType == "gailv" || _resultReward.rewardType == "rebirthtool" || _resultReward.rewardType == ("GoldFish")
				|| _resultReward.rewardType.StartsWith ("BlindBox") || _resultReward.rewardType.StartsWith ("GameCoin") || _resultReward.rewardType.StartsWith("NotAdCoin")) {
				isNewKey = false;
			}
		
			
			if (isNewKey) {
			
				this.mUiController.ShowIsNew (true);
			}


		}
	
		
		/// <summary>
		/// After the reveal, removes this reward's "type,count" entry from the saved queue, then
		/// after 0.45 seconds hides the chest and shows the info.
		/// </summary>
		private async System.Threading.Tasks.Task ShowResultRewardPage (JinxReward _resultReward, bool IsOpenChest = true, string chestId = "-1", bool BoxNeedDown = false)
		{
			
			await fixShowResultRewardPage(_resultReward, false, IsOpenChest, chestId);

			RemoveRewardListData(ChangeOneRewardSaveRwdStr(_resultReward));
			
			if (BoxNeedDown)
			{
				StartCoroutine ("ChestBoxStartDown");
			}
			else
			{
				StartCoroutine ("WithOutChestBoxStartDown");
			}
			
		}
		
		/// <summary>
		/// Unlock-flow reveal. It hides the unlock detail, runs the shared reveal without popping
		/// the reward queue, then stops and restarts DelaytweenColorReward so only one is pending.
		/// </summary>
		private async System.Threading.Tasks.Task ShowUnlockResultRewardPage (JinxReward _resultReward, bool IsOpenChest = true, string chestId = "-1" )
		{
			mUiController.ShowJieSuoDetail (false);

			await fixShowResultRewardPage(_resultReward, true, IsOpenChest, chestId);

			const string coroutineName = "DelaytweenColorReward";
			
			StopCoroutine(coroutineName);

			StartCoroutine (coroutineName);
		}
		
		/// <summary>
		/// Waits 1 second after an unlock animation, otherwise ShowUnlockRewardTime, then shows the
		/// info and the NEW badge and releases input.
		/// </summary>
		private IEnumerator DelaytweenColorReward ()
		{
			float needTime = IsNeedPlayUnlock ? 1.0f : ShowUnlockRewardTime;
			
			yield return new WaitForSeconds (needTime);

			this.ShowResultInfo ();

			mUiController.ShowIsNew (true);

			if (IsNeedPlayUnlock)
			{
				IsNeedPlayUnlock = false;
			}

			MyButton.isFreeze = false;
		}

		/// <summary>
		/// Fills the unlock reason for part rewards. e parts take icon, text and cost from their
		/// unlock config, and h parts use a fixed icon and text. Other types leave the detail panel
		/// as it was.
		/// </summary>
		private void ShowUnlockReason (JinxReward _resultReward)
		{
			if (_resultReward.rewardType != null) {
				
				string substr = _resultReward.rewardType.Substring (0, 1).ToLower ();
				
				string reasionSpriteName = "";
				
				string reasion = "";
				
				int unlockCost = 0;
				
				if (substr == "e") {
					
					var rewardEquipment = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId (_resultReward.rewardType);
				
					reasionSpriteName = GetUnlockReasonIconSpriteName (rewardEquipment);
				
					reasion = GetUnlockReasonText (rewardEquipment);

					unlockCost = int.Parse (rewardEquipment.UnlockConfig.UIUnlockCost);
				}
				else if (substr == "h") {
				
					reasionSpriteName = "Player_Icon_GIRL_big";

					reasion = gameDataService.GetLanguage ("Chest_UnlockHair");

					unlockCost = (JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_resultReward.rewardType).UnlockConfig.UnlockCost).JieFaLaoZheng ();
						
				} else {
					return;
				}


				this.mUiController.SetUnlcokCount (unlockCost);
			
				this.mUiController.SetUnlockItemLab (reasion);
			
				this.mUiController.SetUnlockItemIcon (reasionSpriteName);
			
				this.mUiController.ShowJieSuoDetail (true);
			}
		}
				
		/// <summary>
		/// Unlock types not listed here give an empty text, just as GetUnlockReasonIconSpriteName
		/// gives an empty sprite name.
		/// </summary>
		private string GetUnlockReasonText(IPartData rewardEquipment)
		{
			string reasion = "";
			switch(rewardEquipment.UnlockConfig.UnlockType)
			{
				case ItemUnlockType.Score:
					reasion = gameDataService.GetLanguage ("Chest_Unlockaway_SCORE");
					break;
				case ItemUnlockType.EasyTraveled:
					reasion =  gameDataService.GetLanguage ("FarTravel_Easy");							
					break;
				case ItemUnlockType.NorMalTraveled:
					reasion = gameDataService.GetLanguage ("FarTravel_Noramal");
					break;
				case ItemUnlockType.HellTraveled:
					reasion = gameDataService.GetLanguage ("FarTravel_Hard");
					break;
				case ItemUnlockType.Perfect:
					reasion = gameDataService.GetLanguage ("Chest_Unlockaway_PERFECT");
					break;
				case ItemUnlockType.Combo:
					reasion = gameDataService.GetLanguage ("Chest_Unlockaway_COMBO");
					break;	
			}
			return reasion;
		}	
		
		private string GetUnlockReasonIconSpriteName(IPartData rewardEquipment)
		{
			string resionSpriteName = "";
			switch(rewardEquipment.UnlockConfig.UnlockType)
			{
				case ItemUnlockType.Score:
					resionSpriteName = "Player_Icon_Jiangbei_Big";
					break;
				case ItemUnlockType.EasyTraveled:
					resionSpriteName = "ingame_guoguan_tishi";
					break;
				case ItemUnlockType.NorMalTraveled:
					resionSpriteName = "ingame_guoguan_tishi";
					break;
				case ItemUnlockType.HellTraveled:
					resionSpriteName = "ingame_guoguan_tishi";
					break;
				case ItemUnlockType.Perfect:
					resionSpriteName = "Player_Icon_Renwu_Perfect";
					break;
				case ItemUnlockType.Combo:
					resionSpriteName = "Player_Icon_Renwu_Combo";
					break;
			}
			return resionSpriteName;
		}
	
		/// <summary>
		/// Loads the reward model from the pool by the name from GetModelNameByReward, then places
		/// it through AddRewardInfoInModel. Flat rewards reuse the "UserIcon" sprite prefab, with
		/// the reward type as the sprite; fragments use "SuiPianPrefab"; weapons use
		/// GetWeaponFromPool; everything else loads by name.
		/// </summary>
		private async System.Threading.Tasks.Task<GameObject> SetRewardModel (JinxReward _resultReward,  bool IsOpenChest = true, string chestId = "-1")
		{
			var rewardModelName = GetModelNameByReward (_resultReward);
			
			try
			{
				// Names starting with a or A load straight from the pool.
				if (rewardModelName.Substring(0,1)=="a"||rewardModelName.Substring(0,1)=="A")
				{
					
					var spriteModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(rewardModelName);
					
					AddRewardInfoInModel (spriteModel, _resultReward.rewardType, _resultReward.rewardCount);
					
					SetLayerInRewardModel (spriteModel, _resultReward.rewardType);

					return spriteModel;
				}

				if (rewardModelName == "FreecoinNoad" || rewardModelName == "tili" || rewardModelName == "changing_name" ||rewardModelName == "Player_Icon_Gender_Big" 
					|| rewardModelName == "rebirth_Noad" || rewardModelName == "golden_ticket" || rewardModelName == "FreeCoinx3" || rewardModelName=="FuhuoBi" || rewardModelName == "ZuiForChest" || rewardModelName == ("EyesForChest") || rewardModelName=="YanyingForChest"|| rewardModelName == "x3_Noad" || rewardModelName == "NewFish") {
					var adRewardModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool ("UserIcon");
				
					adRewardModel.GetComponent<UISprite> ().spriteName_UIAtlas (_resultReward.rewardType);
				
				
					AddRewardInfoInModel (adRewardModel, _resultReward.rewardType, _resultReward.rewardCount);
				
					SetLayerInRewardModel(adRewardModel, _resultReward.rewardType);

					return adRewardModel;
				}
				
				if (rewardModelName.StartsWith("yanying") || rewardModelName.StartsWith("zui") || rewardModelName.StartsWith("eyesball") || rewardModelName.StartsWith("LC_")) {
					var adRewardModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool ("UserIcon");
				
					adRewardModel.GetComponent<UISprite> ().spriteName_UIAtlas (_resultReward.rewardType);
				
				
					AddRewardInfoInModel (adRewardModel, _resultReward.rewardType, _resultReward.rewardCount);
				
					SetLayerInRewardModel(adRewardModel, _resultReward.rewardType);
					
					return adRewardModel;
				}


                if (rewardModelName.StartsWith("Pose_e"))
                {
	                if (rewardModelName.EndsWith("_SuiPian"))
	                {
		                var equipModel = await ObjectPool.DefaultObjectPool
			                .GetObjectFromPool("SuiPianPrefab");

		                var suiPianManager = equipModel.GetComponent<GoodsSuiPianItemManager>();

		                suiPianManager.SetRewardInfo(_resultReward);

		                AddRewardInfoInModel (equipModel, _resultReward.rewardType, _resultReward.rewardCount);
                
		                SetLayerInRewardModel (equipModel, _resultReward.rewardType);
		                
		                return equipModel;
	                }
	                else
	                {
		                var adRewardModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool ("UserIcon");

		                adRewardModel.GetComponent<UISprite>().spriteName_UIAtlas ("Pose",AtlasTypes.PaiZhao);

                        AddRewardInfoInModel (adRewardModel, _resultReward.rewardType, _resultReward.rewardCount);
                
                        SetLayerInRewardModel (adRewardModel, _resultReward.rewardType);
                        
                        return adRewardModel;
	                }
                }
                
                
				
				if (rewardModelName == "YueKa" || rewardModelName == "coffe") {
					var adRewardModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool ("UserIcon");
				
					adRewardModel.GetComponent<UISprite> ().spriteName_UIAtlas (_resultReward.rewardType);
				
				
					AddRewardInfoInModel (adRewardModel, _resultReward.rewardType, _resultReward.rewardCount);
				
					SetLayerInRewardModel(adRewardModel, _resultReward.rewardType);
					
					return adRewardModel;
				}
			
			
				if (rewardModelName.StartsWith("Skin")) {
                    var adRewardModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UserIcon");

                    var sprite = adRewardModel.GetComponent<UISprite>();
				
					sprite.spriteName_UIAtlas (_resultReward.rewardType);
				
				
					AddRewardInfoInModel (adRewardModel, _resultReward.rewardType, _resultReward.rewardCount);
				
					SetLayerInRewardModel (adRewardModel, _resultReward.rewardType);
					
					return adRewardModel;
				}
			
				if (rewardModelName.EndsWith("_SuiPian"))
				{
					var equipModel = await ObjectPool.DefaultObjectPool
						.GetObjectFromPool("SuiPianPrefab");

					var suiPianManager = equipModel.GetComponent<GoodsSuiPianItemManager>();

					suiPianManager.SetRewardInfo(_resultReward);

					AddRewardInfoInModel (equipModel, _resultReward.rewardType, _resultReward.rewardCount);
                
					SetLayerInRewardModel (equipModel, _resultReward.rewardType);
					
					return equipModel;
				}

				if (rewardModelName.Substring (0, 1).Equals ("w") || rewardModelName.Substring (0, 1).Equals ("W"))
				{
					GameObject weaponModel = await ObjectPool.DefaultObjectPool.GetWeaponFromPool (rewardModelName);
				
					AddRewardInfoInModel (weaponModel, _resultReward.rewardType, _resultReward.rewardCount);
				
					SetLayerInRewardModel (weaponModel, _resultReward.rewardType);

	                return weaponModel;
				}
				
				var modelObject = await ObjectPool.DefaultObjectPool.GetObjectFromPool (rewardModelName);
				
				AddRewardInfoInModel (modelObject, _resultReward.rewardType, _resultReward.rewardCount);
				
				SetLayerInRewardModel (modelObject, _resultReward.rewardType);
				
				return modelObject;
			}
			catch (Exception exception)
			{
				// Any exception raised by the loads or by AddRewardInfoInModel, such as a missing
				// Locate config, lands here. The model name is recorded and a replacement reward
				// chosen: ChangeRewardInError coins for chest rewards, GetRealReward otherwise.
				// Its model is then loaded without a further catch.
				Debug.Log ("ex===" + exception);
				
				rewardService.RecordErrorModelName(rewardModelName, chestId);
			
				if (IsOpenChest) {
					_resultReward = ChangeRewardInError (chestId);
				} else {
					_resultReward = rewardService.GetRealReward (_resultReward);
				}
			
				var ModelName = GetModelNameByReward (_resultReward);

				GameObject modelObject = await ObjectPool.DefaultObjectPool.GetObjectFromPool (ModelName);
			
				AddRewardInfoInModel (modelObject, _resultReward.rewardType, _resultReward.rewardCount);
			
				SetLayerInRewardModel (modelObject, _resultReward.rewardType);
				
				return modelObject;
            }
		}
		
		/// <summary>
		/// Reports a chest reward to FlurryStatisticsGame by reward kind and by the chest name's
		/// first two characters: b1, b7, b8 or YR. Other pairs report nothing. Example: q000 x500
		/// from "b102" calls Coin_Get_Way_FeverChest(500). A null chest name returns at once.
		/// </summary>
		private void SaveChestForFlurry(string _chestName, JinxReward _curjinxreward)
		{
			if (_chestName == null)
			{
				return;
			}
		
			if (_curjinxreward.rewardType == "q000")
			{
				if (_chestName.Substring(0, 2) == "b1")
				{
					FlurryStatisticsGame.Coin_Get_Way_FeverChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b7")
				{
					FlurryStatisticsGame.Coin_Get_Way_LevelGiftChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b8")
				{
					FlurryStatisticsGame.Coin_Get_Way_FREECHEST(_curjinxreward.rewardCount);
				
					return;
				} 

				if (_chestName.Substring(0, 2) == "YR")
				{
					FlurryStatisticsGame.Coin_Get_Way_YRCHEST(_curjinxreward.rewardCount);

					return;
				}

				
			} else if (_curjinxreward.rewardType == "q001")
			{
				
				if (_chestName.Substring(0, 2) == "b1")
				{
					FlurryStatisticsGame.Diamond_Get_Way_FeverChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b7")
				{
					FlurryStatisticsGame.Diamond_Get_Way_LevelGiftChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b8")
				{
					FlurryStatisticsGame.Diamond_Get_Way_FREECHEST(_curjinxreward.rewardCount);
				
					return;
				} 
				
				if (_chestName.Substring(0, 2) == "YR")
				{
					FlurryStatisticsGame.Diamond_Get_Way_YRCHEST(_curjinxreward.rewardCount);

					return;
				}
			}else if ((_curjinxreward.rewardType.StartsWith("T")||_curjinxreward.rewardType.StartsWith("t"))) 
			{
				
				if (_chestName.Substring(0, 2) == "b1")
				{
					FlurryStatisticsGame.Tool_Get_Way_FeverChest(_curjinxreward.rewardType, _curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b7")
				{
					FlurryStatisticsGame.Tool_Get_Way_LevelGiftChest(_curjinxreward.rewardType, _curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b8")
				{
					FlurryStatisticsGame.Tool_Get_Way_FREECHEST(_curjinxreward.rewardType, _curjinxreward.rewardCount);
				
					return;
				} 
				
				if (_chestName.Substring(0, 2) == "YR")
				{
					FlurryStatisticsGame.Tool_Get_Way_YRCHEST(_curjinxreward.rewardType, _curjinxreward.rewardCount);

					return;
				}
			}
			else if(_curjinxreward.rewardType.StartsWith("NC"))
			{
				if (_chestName.Substring(0, 2) == "b1")
				{
					FlurryStatisticsGame.HuShiChest_Get_Way_OpenFeverChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b7")
				{
					FlurryStatisticsGame.HuShiChest_Get_Way_OpenLvGiftChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "b8")
				{
					FlurryStatisticsGame.HuShiChest_Get_Way_OpenFreeChest(_curjinxreward.rewardCount);

					return;
				} 
				
				if (_chestName.Substring(0, 2) == "YR")
				{
					FlurryStatisticsGame.HuShiChest_Get_Way_OpenJorkerChest(_curjinxreward.rewardCount);

					return;
				}
			}
			else if(_curjinxreward.rewardType.StartsWith("yurenbi"))
			{
				if (_chestName.Substring(0, 2) == "YR")
				{
					FlurryStatisticsGame.YRCoin_Get_Way_YRChest(_curjinxreward.rewardCount);
                
					return;
				}
			}
			else if(_curjinxreward.rewardType.StartsWith("CardHuanHua"))
			{
				if (_chestName.Substring(0, 2) == "YR")
				{
					FlurryStatisticsGame.HuanHua_Get_Way_YR_Chest(_curjinxreward.rewardCount);
                
					return;
				}
			}
		}
		
		/// <summary>
		/// A reward counts as new when the statistics service reports no ownership of its type.
		/// </summary>
		private bool CheckIsNew (JinxReward _jinxreward)
		{
			return !JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(_jinxreward.rewardType);
		}
	
		/// <summary>
		/// Pops the queue that fed the reveal: the last chest for chest rewards, otherwise the last
		/// reward. Unlock reveals leave the reward queue alone, and a chest reward outside the
		/// unlock flow may also add a bonus chest.
		/// </summary>
		private void DeleteRewardList (bool _IsOpenChest, bool _IsUnlock)
		{
			if (_IsOpenChest) {
				if (finalTrophyTreasureChestList.Count > 0) {
					finalTrophyTreasureChestList.RemoveAt (finalTrophyTreasureChestList.Count - 1);
				}

				if (chestName != null && !_IsUnlock) {
					NurseEventAddChest ();
				}
			} else if (!_IsUnlock) {
				if (duplicateResultRewardList.Count > 0) {
					duplicateResultRewardList.RemoveAt (duplicateResultRewardList.Count - 1);
				}
			}
		}
	
		/// <summary>
		/// Plays the idle animation for the chest kind. Holiday boss chests play none, and all
		/// others fall to "baoxiang_UI".
		/// </summary>
		private void SetChestAnimation (string _chestName)
		{
			if (_chestName.Substring (0, 2) == "NC") {
			
				mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("HUSHI_CHEST_idel");
			} 
		
			else if (_chestName.Substring (0, 2) == "SC") {
			
				mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("KeAiDuo_Idel");
			} else if (_chestName.StartsWith ("XueRen")) {
			
				mUiController.GetChestModel ().transform.Find<Animator> ("XueRenChest").Play ("XueRen_idel");
			
			} else if (_chestName.StartsWith ("GhostChest")) {
			
				mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("NanGua_idel");
			
			} else if (_chestName.Substring (0, 2) == "YR") {
			
				mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("iDel");
			}else if (_chestName.StartsWith("BlindBox"))
			{
				mUiController.GetChestModel().transform.GetChild(0).GetChild(0).GetComponent<Animator>().Play("MangheIDEL");
			}else if (_chestName.Equals(HolidayBossService.ChestName) || _chestName.Equals(HolidayBossService.GuideChestName))
			{
				
			}
			else {
			
				mUiController.GetChestModel ().transform.GetChild (0).GetChild (0).GetComponent<Animator> ().Play ("baoxiang_UI");
			
			}

		}
	
		/// <summary>
		/// Remaining-reward counter, formatted by IntTool.ToStringEX.
		/// </summary>
		private void ShowJiShuLab ()
		{
			mUiController.SetLianKaiJiShu (IntTool.ToStringEX (duplicateResultRewardList.Count));
		}
	
		private void ShowUnlockJiShuLab ()
		{
			if (UnlockRewardlist.Count > 0) {
				mUiController.SetUnlockJiShu ("x " + IntTool.ToStringEX (UnlockRewardlist.Count));
			} else {
				
				mUiController.SetUnlockJiShu ("");
			}
		}
	
		/// <summary>
		/// Applies only while the nurse event is unlocked and not complete. Random.Range(0, 1000)
		/// with ints returns 0 to 999, and the values 0 and 1 pass: a 2 in 1000 chance per chest.
		/// </summary>
		public bool CanGetHuShiChest ()
		{
			if (JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsUnlockHuShiEvent () && !JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService().GetIsCompleteHuShiEvent ()) {
			
				int temp_i = 1;
			
				if (UnityEngine.Random.Range (0, 1000) <= temp_i) {
					return true;
				}
			}
		
			return false;
		}
	
		/// <summary>
		/// The bonus chest is appended, which makes it the next reward shown.
		/// </summary>
		private void NurseEventAddChest ()
		{
			if (CanGetHuShiChest ()) {
				JinxReward newItem = new JinxReward ();
			
				newItem.rewardType = "NC001";
			
				newItem.rewardCount = 1;
			
				duplicateResultRewardList.Add (newItem);
			}
		}
	
		/// <summary>
		/// Replaces the reward queue and saves it under GIVE_REWARD_LIST in one call.
		/// </summary>
		public void SetAndSaveJinxduplicateRewardlist (List<JinxReward> _DirectShowResultReward)
		{
			SetJinxDuplicateRewardlist (_DirectShowResultReward);

			SaveRewardListData (ChangeDuplicateResultRewardListToSaveRwdStr (duplicateResultRewardList));
		}

		public void SetAndSaveJinxduplicateReward(JinxReward _DirectShowResultReward)
		{
			SetJinxDuplicateReward (_DirectShowResultReward);
			SaveRewardListData (ChangeDuplicateResultRewardListToSaveRwdStr (duplicateResultRewardList));
		}

		/// <summary>
		/// Shows a copy of the last reward without saving the queue first.
		/// </summary>
		public void ShowRewardPageNotSaveRewardList(GetRewardWay way =  GetRewardWay.Normal)
		{
			var reward = new JinxReward(duplicateResultRewardList [this.duplicateResultRewardList.Count - 1]);
			ChestRwdShowNEW (reward,null,way);
		}

		/// <summary>
		/// Stores the enum name, such as "SuperBox".
		/// </summary>
		private void SetCurRewardGetWay (GetRewardWay way)
		{
			PreviewLabs.SunnyPlayerPrefs.SetString(REWARD_GET_WAY, way.ToString(), false);
		}

		/// <summary>
		/// A missing key, or text EnumGetter cannot match, falls back to Normal.
		/// </summary>
		private GetRewardWay GetCurRewardGetWay()
		{
			if (!PreviewLabs.SunnyPlayerPrefs.HasKey(REWARD_GET_WAY))
			{
				return GetRewardWay.Normal;
			}

			var data = PreviewLabs.SunnyPlayerPrefs.GetString(REWARD_GET_WAY);

			return BrireRel.EnumGetter<GetRewardWay>.GetEnum(data, GetRewardWay.Normal);
		}
		
		/// <summary>
		/// Display-only reveal: NeedCollectReward is false, so nothing is collected and the reward
		/// counts as new, and the saved reward list is not touched. IsOpenChest is false, so the
		/// shared reveal still pops the last queued reward.
		/// </summary>
		public async void ShowChestUIPageNotSaveReward (JinxReward resultReward, System.Action callback = null, GetRewardWay RewardGetWay =  GetRewardWay.Normal)
		{
			mRewardFromWay = RewardGetWay;
			
			this.CloseRewardCallBack = callback;
			
			this.mAudioService.PlaytAudio ("SFX_F_GetChest", 1.0f);

			JinxCommonPopup.JuhuaShow();

			await Init();
			
			await fixShowResultRewardPage (resultReward, false, false, "-1", false);
			
			JinxCommonPopup.JuhuaHide();
			
			StartCoroutine ("WithOutChestBoxStartDown");

			
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.HIDE_UIROOT_1);
		}
		
		/// <summary>
		/// Shows an exchanged reward: first the original reward's model, then either the NEW badge
		/// or, after 1 second, the converted reward. Nothing is collected here.
		/// </summary>
		public async void ShowRewardFromHeiDong (HeiDongDuiHuanRewardData heiDongReward, System.Action callback = null)
		{
			mRewardFromWay = GetRewardWay.Normal;
			
			this.CloseRewardCallBack = callback;
			
			this.mAudioService.PlaytAudio ("SFX_F_GetChest", 1.0f);

			JinxCommonPopup.JuhuaShow();

			await Init();
			
			await FixShowResultRewardPageFromHeiDong (heiDongReward);

			JinxCommonPopup.JuhuaHide();
			
			StartCoroutine ("WithOutChestBoxStartDown");

			
			NotificationCenter.DefaultCenter.PostNotification (this, JinXNotificationConstant.HIDE_UIROOT_1);
		}
		
		private async System.Threading.Tasks.Task FixShowResultRewardPageFromHeiDong(HeiDongDuiHuanRewardData heiDongReward)
		{
			MyButton.isFreeze = true;

			mUiController.GetResultModel().localScale = Vector3.one;

			ObjrewardModel = await SetRewardModel(heiDongReward.OriginalReward, false);

			if (ObjrewardModel == null)
			{
				MyButton.isFreeze = false;

				return;
			}
			
			ShowInfo(heiDongReward.OriginalReward);

			mUiController.GetResultModel().localPosition = Vector3.zero;

			mUiController.ShowResultModel(true);

			mUiController.ShowKaiXiangTeXiao(true);

			mUiController.ShowBianChengZuanShi(false);

			// 没有转换，那么直接播放动画
			if (heiDongReward.ChangeReward == null)
			{
				StartCoroutine(AfterIsNewAnimationUnLockButton());
				
				mUiController.ShowIsNew(true);
			}
			// 否则直接转换，然后播放转换动画
			else
			{
				StartCoroutine(DelayChangeReturns(heiDongReward.ChangeReward));
				
				mUiController.ShowIsNew(false);
			}

			mAudioService.PlayYinXiao ("KejiTaskIn", 0.6f);
			
			mAudioService.PlayYinXiao ("SFX_GetBag", 1.0f);
		}
		
		/// <summary>
		/// When rewards are queued, shows them and reports true through the close callback once the
		/// queues empty and the screen closes. With none queued, it reports false at once.
		/// </summary>
		public void CheckNeedFaJiang(Action<bool> onFinishFaJiang)
		{
			if (this.duplicateResultRewardList != null && this.duplicateResultRewardList.Count > 0)
			{
				SetCloseChestPlayingUICallBack (()=> {
					
					onFinishFaJiang?.Invoke(true);
				
				});
			
				ShowRewardPage ();
			}
			else
			{
				onFinishFaJiang?.Invoke(false);
			}
		}

        /// <summary>
        /// Every branch puts the model on layer 8; weapons use SetLayerEx and also refresh their
        /// colour through XinZBManager.
        /// </summary>
        internal static void SetLayerInRewardModel(GameObject rewardModel, string rewardType)
        {
            if (rewardModel != null)
            {
                if ((rewardType.Substring(0, 1)).Equals("e") || (rewardType.Substring(0, 1)).Equals("E"))
                {
                    
                    NGUITools.SetLayer(rewardModel, 8);
                }
                else if ((rewardType.Substring(0, 1)).Equals("w") || (rewardType.Substring(0, 1)).Equals("W"))
                {
                    rewardModel.SetLayerEx(8);
                    
                    XinZBManager.RefreshZuoLuoModelColor(null, rewardModel);
                }
                else if ((rewardType.Substring(0, 1)).Equals("h") || (rewardType.Substring(0, 1)).Equals("H"))
                {
                    NGUITools.SetLayer(rewardModel, 8);
                }
                else
                {
                    NGUITools.SetLayer(rewardModel, 8);
                }
            }
        }
        
        /// <summary>
        /// Parents the model under the result holder with a zeroed transform, then applies a scale
        /// and rotation by reward type; the first matching branch wins.
        /// </summary>
        private void AddRewardInfoInModel(GameObject rewardModel, string rewardType, int rewardCount)
        {
            if (rewardModel != null)
            {
                rewardModel.transform.parent = mUiController.GetResultModel();

                rewardModel.transform.localEulerAngles = Vector3.zero;

                rewardModel.transform.localPosition = Vector3.zero;

                rewardModel.transform.localScale = Vector3.one;

                if (rewardType == "noadsrebirth" || rewardType == "noadsfreecoin" || rewardType == "freepower" ||
                    rewardType == "checknameticks" || rewardType == "GenderCard" || rewardType == "goldticks" ||
                    rewardType == "freecointriplecard" || rewardType == "MonthCard" || rewardType == "rebirthtool" ||
                    rewardType == "dailycoffee" || rewardType.StartsWith("FD") || rewardType == "noadsGameOver" || rewardType == "CJHeiDongDuiHuanBi" || rewardType.StartsWith("LC_"))
                {
                    rewardModel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else if (rewardType.StartsWith("Pose_e"))
                {
	                if (!rewardType.EndsWith("_SuiPian"))
	                {
		                rewardModel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

		                rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

		                return;
	                }
	                
	                rewardModel.transform.localScale = Vector3.one * 0.5F;
                }
                else if (rewardType == "yurenbi")
                {
                    rewardModel.transform.localScale = Vector3.one;

                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else if (rewardType == "CardHuanHua")
                {
                    rewardModel.transform.localScale = new Vector3(25, 25, 25);

                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else if (rewardType == "gailv")
                {
                    rewardModel.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);

                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

                    // The reward count is written into two labels on the model's first child.
                    rewardModel.transform.GetChild(0).GetChild(1).GetComponent<UILabel>().text =
                        rewardCount.ToString();

                    rewardModel.transform.GetChild(0).GetChild(2).GetComponent<UILabel>().text =
                        rewardCount.ToString();
                }
                else if (rewardType.StartsWith("nurse"))
                {
                    rewardModel.transform.localScale = new Vector3(70, 70, 70);

                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, -40);
                }
                else if (rewardType.StartsWith("NC"))
                {
                    rewardModel.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);

                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else if (rewardType == "GameCoin")
                {
                    rewardModel.transform.localScale = new Vector3(0.17f, 0.17f, 0.17f);

                    rewardModel.transform.localEulerAngles = new Vector3(-90, 0f, 0f);
                }
                else if (rewardType == "GoldFish")
                {
                    rewardModel.transform.localScale = Vector3.one;
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if (rewardType.StartsWith("BlindBox"))
                {
                    rewardModel.transform.localScale = new Vector3(0.12f, 0.12f, 0.12f);

                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if (rewardType == "NotAdCoin")
                {
                    rewardModel.transform.localScale = new Vector3(3.5f, 3.5f, 3.5f);
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if (rewardType.StartsWith("SuiPian"))
                {
                    rewardModel.transform.localScale = new Vector3(1.7f, 1.7f, 1.7f);

                    rewardModel.transform.localEulerAngles = new Vector3(90f, 0f, 0f);
                }
                else if (rewardType.StartsWith(HolidayBossService.BoomToolTagName))
                {
                    rewardModel.transform.localScale = new Vector3 (100, 100, 100);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
                else if (rewardType.Equals(HolidayBossService.ChestName) || rewardType.Equals(HolidayBossService.GuideChestName))
                {
                    rewardModel.transform.localScale = new Vector3(190, 190, 190);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(10f, 180f, 0f);
                }
                else if (rewardType.StartsWith("ChunJieDuiHuanChest") )
                {
                    rewardModel.transform.localScale = new Vector3(150f, 150f, 150f);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
                else if (rewardType.StartsWith("ChunJieDuiHuanBi") )
                {
                    rewardModel.transform.localScale = new Vector3(100, 100, 100);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(0f, 180f, 0f);
                }
                else if (rewardType.StartsWith(HolidayBossService.GoodsId))
                {
               
                    rewardModel.transform.localScale = new Vector3 (75, 75, 75);
                
                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);
                }
                else if(rewardType.Equals(HolidayBossService.LuckyChestName))
                {
                    rewardModel.transform.localScale = new Vector3(180f, 180f, 180f);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(-85f, -160f, 0f);
                }
                else if(rewardType==JinxServiceFactory.SharedJinxServiceFactory().GetHuoWenManager().GetGoodsInfoId())
                {
                    rewardModel.transform.localScale = new Vector3(90f, 90f, 90f);
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if(rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().GetHuoBiGoodListID()))
                {
                    rewardModel.transform.localScale = Vector3.one*150f;
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if(rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().GetJiaSuGoodListID()))
                {
                    rewardModel.transform.localScale = Vector3.one*150f;
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if(rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetCurGongChangHuodong().GeDuiHuanGoodListID()))
                {
                    rewardModel.transform.localScale = Vector3.one*150f;
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if(rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().GetHuoBiGoodsInfo().goodListID))
                {
                    rewardModel.transform.localScale = Vector3.one*150f;
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if(rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetJXDGDataLoginManager().GetDuiHuanBiGoodsInfo().goodListID))
                {
                    rewardModel.transform.localScale = Vector3.one*150f;
                    
                    rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if (rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().GetDuiHuanBiGoodsInfo().goodListID))
                {
	                rewardModel.transform.localScale = Vector3.one * 70;
	                
	                rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if (rewardType.Equals(JinxServiceFactory.SharedJinxServiceFactory().GetWuSuoPuDataManager().GetHuoBiGoodsInfo().goodListID))
                {
	                rewardModel.transform.localScale = Vector3.one * 70;
	                
	                rewardModel.transform.localEulerAngles = Vector3.zero;
                }
                else if (rewardType.Equals("ShanZhiFenChen"))
                {
                    rewardModel.transform.localScale = new Vector3(80f, 80f, 80f);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
                else if (rewardType.Equals("YueKa_XMoZu") || rewardType.Equals("JiKa_ZMoZu"))
                {
                    rewardModel.transform.localScale = new Vector3(1f, 1f, 1f);
                    
                    rewardModel.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
                }
                else
                {
                    // Fallback by first letter; the letter is lowercased before matching.
                    switch (rewardType.Substring(0, 1).ToLower())
                    {
                        case "t":
                            rewardModel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                            rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

                            break;
                        case "e":
                        case "E":

                            // Whole parts move under the equipment holder and are placed from
                            // their Locate config at half its icon scale, so an icon scale of 2
                            // gives 1. A missing config throws, and SetRewardModel's catch handles
                            // it.
                            if (!rewardType.EndsWith("_SuiPian"))
                            {
                                var partId = rewardType.Replace("t", "").Replace("T", "");

                                var rewardEquipment = JinxServiceFactory.SharedJinxServiceFactory()
                                    .GetShanZhiDataService().GetPartDataByPartId(partId);


                                if (rewardEquipment.Locate == null)
                                {
                                    throw new Exception("没有配置套装：" + rewardEquipment.UniqueId + "的坐标系配置");
                                }

                                rewardModel.transform.parent = mUiController.GetEquipModel();

                                rewardModel.transform.localPosition = new Vector3(
                                    rewardEquipment.Locate.IconPocation.x,
                                    rewardEquipment.Locate.IconPocation.y, 0f);

                                rewardModel.transform.localEulerAngles =
                                    rewardEquipment.Locate.IconAngles;

                                rewardModel.transform.localScale = rewardEquipment.Locate.IconScale / 2;
                            }
                            else
                            {
                                rewardModel.transform.localScale = Vector3.one * 0.5F;
                            }

                            break;
                        case "h":
                        case "H":

                            if (!rewardType.EndsWith("_SuiPian"))
                            {
                                rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

                                // 0.8 times 2 gives a scale of 1.6.
                                rewardModel.transform.localScale = Vector3.one * 0.8f * 2;
                            }
                            else
                            {
                                rewardModel.transform.localScale = Vector3.one * 0.5F;
                            }

                            break;
                        case "w":
                        case "W":

                            if (!rewardType.EndsWith("_SuiPian"))
                            {
                                // The weapon index is what remains after removing t and w, so
                                // "wt7" gives 7. Missing Locate data throws, as in the part case.
                                int weaponIndex =
                                    int.Parse(rewardType.ToLower().Replace("t", "").Replace("w", ""));
                                ZuoLuoData zlm = zuoLuoDataService.GetZuoLuoData(weaponIndex);

                                if (zlm.Locate == null)
                                {
                                    throw new Exception("没有配置武器：" + zlm.UniqueIdInt.ToString() + "的坐标系配置");
                                }

                                rewardModel.transform.parent = mUiController.GetWeaponModel();

                                rewardModel.transform.localPosition = zlm.Locate.IconPocation;

                                rewardModel.transform.localEulerAngles = zlm.Locate.IconAngles;

                                rewardModel.transform.localScale = zlm.Locate.IconScale;
                            }
                            else
                            {
                                rewardModel.transform.localScale = Vector3.one * 0.5F;
                            }

                            break;
                        case "k":
                        case "K":

                            rewardModel.transform.localScale = new Vector3(0.4f, 0.4f, 0.4f);

                            rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

                            break;
                        case "a":
                        case "A":

                            rewardModel.transform.localScale = new Vector3(0.3f, 0.3f, 0.3f);

                            rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

                            break;
                        case "q":
                            switch (rewardType)
                            {
                                case "q000":
                                case "qm000":
                                    rewardModel.transform.localScale = new Vector3(17, 17, 17);

                                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, 0);

                                    break;
                                case "q001":
                                case "qm001":
                                    rewardModel.transform.localScale = new Vector3(30, 30, 30);

                                    rewardModel.transform.localEulerAngles = new Vector3(0, 0, -30);

                                    break;
                                case "q003":
                                    rewardModel.transform.localScale = new Vector3(0.78f, 0.78f, 0.78f);

                                    rewardModel.transform.localEulerAngles = new Vector3(-90f, 0f, 0f);

                                    break;
                                case "q004":
                                    rewardModel.transform.localScale = new Vector3(550, 550, 550);

                                    rewardModel.transform.localEulerAngles = new Vector3(45f, 45f, 0f);

                                    break;
                            }

                            break;
                    }
                }


            }
        }
     }
