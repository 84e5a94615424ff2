/*
 * Shows one exchange reward on the blind-box shop page and performs its exchange. IntiItem stores
 * the BoxDuihuanRewardData, awaits the goods display, picks the box sprite from BoxLevel, shows a
 * grade label for reward types starting with w, e or h, and then sets the buttons and the cost
 * text. ClickButton checks the user id and the balance, deducts the cost through the blind-box
 * service, marks the entry exchanged, logs statistics and shows the reward. The reward display is
 * given ExchangeSuccCallBack, which refreshes the buttons and then the page callback set by
 * SetDuiHuanSuccRefreshCallBack.
 */
using System;



using UnityEngine;
using Newtonsoft.Json;
using BrireRel;


public class jinxBlindBoxShopBoxRewardItem : ViewBase
{
   
   [SerializeField]
   private GoodsInfoItemManager ItemInfo;//显示物品信息的Item
   [SerializeField]
   private UILabel labPinJieLabColor; //物品品阶颜色文本
   [SerializeField]
   private UISprite sprBoxPinJieIcon;//宝箱品阶图标
   [SerializeField]
   private GameObject gobjGou;//领取得对勾
   [SerializeField]
   private GameObject BuyButton;//购买按钮
   [SerializeField]
   private GameObject GotButton;//已兑换按钮
   [SerializeField]
   private UILabel DuiHuanCost;//兑换消耗筹码的数量文本
   [SerializeField]
   private TweenScale RewardTweenScale;//缩放动画（目前只有刷新列表时候使用）
   private GameObject mGobjRewardModel;//3d模型
   private BoxDuihuanRewardData CurReward;//当前奖励信息
   private Action RefreshFunc;//兑换成功后刷新兑换界面方法
   private BlindBoxServiceImpl mBlindBoxService => JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService();//宝箱数据服务类
   
   /// <summary>
   /// Because this is async void, the caller gets control back at the first await; buttons, sprite
   /// and cost text are only set after the goods info finishes, and exceptions are not seen by the
   /// caller.
   /// </summary>
   public async void IntiItem(BoxDuihuanRewardData reward)  //初始化Item
   {
       
       this.CurReward = reward;
       //异步等待设置物品信息完成
       await ItemInfo.SetRewardInfo(reward.reward);
       //显示宝箱Icon
       UIViewEx.SetActiveEx(sprBoxPinJieIcon, true);
       ChosseBoxSprite(reward.BoxLevel);
       //如果奖励种类为武器，显示品阶色卡
       if (reward.reward.rewardType.StartsWith("w"))
       {
           // Every w is removed and the rest is parsed as the level, for example w12 gives 12 for
           // GetZuoLuoData; anything else left in the string makes int.Parse throw.
           int Lv = int.Parse(reward.reward.rewardType.Replace("w", ""));
           var tmpData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(Lv);
           labPinJieLabColor.SetPinJieLabel(tmpData.PinJie);//设置品阶颜色
           UIViewEx.SetActiveEx(labPinJieLabColor, true);
       }
       //如果奖励为山子/珊瑚，显示品阶色卡
       else if (reward.reward.rewardType.StartsWith("e"))
       {
           // The e and h types use the same part lookup, keyed by the full rewardType.
           var tmpData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
               .GetPartDataByPartId(reward.reward.rewardType);
           labPinJieLabColor.SetPinJieLabel(tmpData.PinJie);
           UIViewEx.SetActiveEx(labPinJieLabColor, true);
       }
       //如果奖励为水草，显示品阶色卡
       else if (reward.reward.rewardType.StartsWith("h"))
       {
           var tmpData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
               .GetPartDataByPartId(reward.reward.rewardType);
           labPinJieLabColor.SetPinJieLabel(tmpData.PinJie);
           UIViewEx.SetActiveEx(labPinJieLabColor, true);
       }
       else
       {
           // Every other reward type hides the grade label.
           UIViewEx.SetActiveEx(labPinJieLabColor, false);
       }
       

       //刷新按钮状态
       RefreshButton();
       //当前消耗筹码数量
       UIViewEx.SetTextEx(DuiHuanCost, FaLaoHuHang.JieFaLaoZi(reward.DuiHuanCostIntegral));

   }


   /// <summary>
   /// Exchange stays offered while this index is not exchanged and the reward was either not
   /// received before or is an e type. For example, a received w reward that is not exchanged gives
   /// GotButton and the check mark.
   /// </summary>
   private void RefreshButton()//刷新按钮状态
   {
       //是否已领取过
       bool isYylq =  JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService()
           .isYYHaoinfo(CurReward.reward, false); 
       //是否显示兑换（未兑换&&（未领取||奖励是鱼））
       bool isShowDuiHuanButton = !mBlindBoxService.GetIsExchangeCurBoxReward(CurReward.Index)
                                  && (!isYylq || CurReward.reward.rewardType.StartsWith("e"));
       
       //设置兑换或已兑换按钮显示的状态
       UIViewEx.SetActiveEx(BuyButton, isShowDuiHuanButton);
       UIViewEx.SetActiveEx(GotButton, !isShowDuiHuanButton);
       //如果已领取或已兑换，显示对号
       UIViewEx.SetActiveEx(gobjGou, isYylq || !isShowDuiHuanButton);
   }
   /// <summary>
   /// The deduction happens before the entry is marked and the reward is shown, and hasKouChu
   /// records whether it has already happened.
   /// </summary>
   public void ClickButton()//兑换按钮点击
   {
       
       string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
       //检测到筹码数据异常时的处理
       void SetPlayerZuoBi()
       {
           Debug.Log("作弊了:修改supercoin");
           // Zero followed by the user id is passed through JiaFaLao and handed to ZengYuBiMaoTai,
           // then user data is saved and the cheat notice is shown.
           var UserShuanJU = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", 0, UserID));
           JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().ZengYuBiMaoTai(UserShuanJU, "jinxBlindBoxShopBoxRewardItem", "ClickButtonZuoBi", true);
           JinxHttpClien.SharedJinxHttpClien().SaveUserData(false, false);
           GameGate.sharedInstance.ShowYouCHEATme("XiuFishCoinCount");
       }
       //若获取不到UserID
       if (string.IsNullOrEmpty(UserID) || UserID.Equals("-1"))
       {
           // Without a user id the stored values cannot be read, so the exchange stops with an
           // error popup.
           Debug.LogError("代码错误UDERID为空无法加密");
           JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup("Erro:108");
           return;
       }
       bool hasKouChu = false;
       try
       {
           // The stored balance is decoded with JieFaLaoZi and the user id is removed before
           // parsing; any exception here lands in the catch and takes the tamper path.
           int playerHasIntegral =
               IntTool.Parse(
                   FaLaoHuHang.JieFaLaoZi(mBlindBoxService.GetUserHaveBlindBoxIntegralCount())
                       .Replace(UserID, "")); 
           // The cost is decoded with JieFaLaoZheng and compared as an int with the balance.
           int isZheng = FaLaoHuHang.JieFaLaoZheng(CurReward.DuiHuanCostIntegral);
           if (playerHasIntegral < isZheng)
           {
               // When the balance is too low, two localized lines are shown in one popup and
               // nothing is deducted.
               string s1 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_Tips_Integral_NotEnough");
               string s2 = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("BlindBox_Tips_Integral_GoOpenPage");
               JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(s1 + "\n" + s2);
               return;
           }
           //扣除筹码
           var UserShuJu = FaLaoHuHang.JiaFaLao(string.Format("{0}{1}", -isZheng, UserID));
           // The change is the negated cost followed by the user id, for example a cost of 30
           // gives -30 plus the id, passed through JiaFaLao.
           mBlindBoxService.ZengYuBiMaoTai(UserShuJu, "jinxBlindBoxShopBoxRewardItem", "ClickButton", true);
           // This is set right after the deduction, so later failures are only logged and do not
           // run SetPlayerZuoBi.
           hasKouChu = true;
           //设置奖励已兑换
           mBlindBoxService.SetIsExchangeCurBoxReward(CurReward.Index, true);
           //日积月累
           FlurryStatisticsGame.SuperBoxUseCount(1);
           //上传log统计兑换奖励成功
           SuccDuiHuanUpFlurry(CurReward);
           // ExchangeSuccCallBack is passed here, so the button refresh waits for the reward
           // display.
           chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(CurReward.reward, ExchangeSuccCallBack, GetRewardWay.SuperBox);
           FlurryStatisticsGame.SuperCoin_UseWay_SuperBox(IntTool.Parse(CurReward.DuiHuanCostIntegral));

       }
       catch (Exception e)
       {
           // After the cost is taken, an exception is only logged; before that it is treated as
           // tampered data.
           if (hasKouChu)
           {
               Debug.LogException(e);
               return;
           }
           SetPlayerZuoBi();
       }
   }

   /// <summary>
   /// Own buttons refresh first, so the index marked exchanged shows GotButton before the owning
   /// page reloads.
   /// </summary>
   private void ExchangeSuccCallBack()
   {
       RefreshButton();
       RefreshFunc?.Invoke();
   }

   public void SetDuiHuanSuccRefreshCallBack(Action RefreshCallBack)//设置刷新页面回调
   {
       RefreshFunc = RefreshCallBack;
   }
   
   /// <summary>
   /// The scale tween replays only if one is assigned, and KejiTaskIn is stopped before it is
   /// played at 0.6.
   /// </summary>
   public void StarRewardTweenScale()
   {
       if (RewardTweenScale != null)
       {
           RewardTweenScale.Replay();
       }
       JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopAudio("KejiTaskIn");
       JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlaytAudio("KejiTaskIn", 0.6f, false);
   }
   //兑换成功后上传Log
   private void SuccDuiHuanUpFlurry(BoxDuihuanRewardData data)
   {
       // Only the first matching prefix is logged, and q types other than q000 and q001 log
       // nothing in the switch. Types that match no branch go straight to the spend log at the
       // end.
       var logSource = "duihuan";
       //超级币
       if (data.reward.rewardType.StartsWith("GameCoin"))
       {
           FlurryStatisticsGame.SuperCoin_GetWay_SuperBox(data.reward.rewardCount,logSource);
       }
       //金鱼币
       else if (data.reward.rewardType.StartsWith("GoldFish"))
       {
           FlurryStatisticsGame.GoldFish_GetWay_SuperBox(data.reward.rewardCount,logSource);
       }
       //虚拟一级
       else if (data.reward.rewardType.StartsWith("rebirthtool"))
       {
           FlurryStatisticsGame.RebirthTool_GetWay_SuperBox(data.reward.rewardCount,logSource);
       }
       //鱼仁币
       else if (data.reward.rewardType.StartsWith("yurenbi"))
       {
           FlurryStatisticsGame.YRcoin_GetWay_SuperBox(data.reward.rewardCount,logSource);
       }
       //金谷粒
       else if (data.reward.rewardType.StartsWith("goldticks"))
       {
           FlurryStatisticsGame.GoldTick_GetWay_SuperBox(data.reward.rewardCount,logSource);
       }
       //道具奖励
       else if (data.reward.rewardType.StartsWith("t"))
       {
           FlurryStatisticsGame.Tool_GetWay_SuperBox(data.reward.rewardType,data.reward.rewardCount,logSource);
       }
       //货币钻石，代币
       else if (data.reward.rewardType.StartsWith("q"))
       {
           switch (data.reward.rewardType)
           {
               case "q000":
                   FlurryStatisticsGame.Coin_GetWay_SuperBox(data.reward.rewardCount,logSource);
                   break;
               case "q001":
                   FlurryStatisticsGame.Diamond_GetWat_SuperBox(data.reward.rewardCount,logSource);
                   break;
           }
       }
       //武器奖励
       else if (data.reward.rewardType.StartsWith("w") || data.reward.rewardType.StartsWith("W"))
       {
           // Substring(1) drops the leading w or W, so W7 logs weapon 7.
           FlurryStatisticsGame.Get_Weapon_Success_Detail(int.Parse(data.reward.rewardType.Substring(1)),"superbox_"+logSource);
       }
       //统计本次消耗的筹码数
       FlurryStatisticsGame.GoldFish_UseWay_DuiHuan(FaLaoHuHang.JieFaLaoZheng(data.DuiHuanCostIntegral), data.reward.rewardType,data.reward.rewardCount);
   }
   //根据宝箱等级改变宝箱Sprite
   private void ChosseBoxSprite(BlindBoxLevel boxType)
   {
       // Levels map in reverse, from C to BlindBox4 up to S to BlindBox1; an unknown level logs an
       // error and keeps the current sprite.
       switch (boxType)
       {
           case BlindBoxLevel.C:
               sprBoxPinJieIcon.spriteName = "BlindBox4";
               break;
           case BlindBoxLevel.B:
               sprBoxPinJieIcon.spriteName = "BlindBox3";
               break;
           case BlindBoxLevel.A:
               sprBoxPinJieIcon.spriteName = "BlindBox2";
               break;
           case BlindBoxLevel.S:
               sprBoxPinJieIcon.spriteName = "BlindBox1";
               break;
           default:
               Debug.LogError("Invalid box type!");
               break;
       }
   }
   public class qqzone
   {
       public Color32 yanse;
   }
}
