/*
 * Concrete panda song item. SetPandaSongData stores the data and callback, shows the count, parses
 * and caches the target points, and ends by calling RefreshSongStatus. RefreshSongStatus compares
 * the stored got value with the target and then the current points with the target to choose Done,
 * CanGet or NotGet. ClickLingQu repeats those checks from songData, marks the item got and builds
 * one reward per draw for the reward page.
 */
using System;
using LitJson;

[UnityEngine.RequireComponent(typeof(XiongMaoSongItemUIView))]
public class XiongMaoSongItemUIViewModel : SongItemUIViewModelBase
{
    /// <summary>
    /// 设置套装数据
    /// </summary>
    /// <param name="data"></param>
    public override bool SetPandaSongData(PandaSongData data, Action onLingQuCallback)
    {
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userID) || "-1".Equals(userID))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            // Without a user id nothing is stored, the view is not touched and true is returned.
            return true;
        }
        songData = data;
        mOnLingQuCallback = onLingQuCallback;
        mUIView.SetSongCount(FaLaoHuHang.JieFaLaoZi(data.SongShuLiang).Replace(userID, ""));
        string muBiaoJiFenStr = FaLaoHuHang.JieFaLaoZi(songData.MuBiaoJiFen);
        muBiaoJiFenStr = muBiaoJiFenStr.Replace(userID, "");
        // The target is cached in uiDangQianMuBiaoJiFen for RefreshSongStatus; ClickLingQu parses
        // it again from songData instead.
        uiDangQianMuBiaoJiFen = IntTool.Parse(muBiaoJiFenStr);
        return RefreshSongStatus();
    }



    public override bool RefreshSongStatus()
    {
        // Starts as Done, so a missing user id still shows the item as claimed.
        XiongMaoSongStatus songStatus = XiongMaoSongStatus.Done;
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userID) || "-1".Equals(userID))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            songStatus = XiongMaoSongStatus.Done;
        }
        else
        {
            var isGotCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(dataManager.GetPandaSongIsGot(songData)).Replace(userID, ""));
            // A got value equal to the target means already claimed and keeps Done; otherwise
            // current points decide, so with target 100, 120 points give CanGet and 80 give
            // NotGet.
            if (isGotCount != uiDangQianMuBiaoJiFen)
            {
                var coutStr = QiaoGeNiuBi.LianHuaQingWenstr(dataManager.GetCurPandaJiFen());
                var miYao = dataManager.GetCurPandaJiFenMiYao();
                var count = IntTool.Parse(coutStr.Replace(miYao, ""));
                songStatus = count >= uiDangQianMuBiaoJiFen ? XiongMaoSongStatus.CanGet : XiongMaoSongStatus.NotGet;
            }
        }
        SetPandaSongStatus(songStatus);
        // Returns true for Done or NotGet and false only for CanGet.
        return songStatus == XiongMaoSongStatus.Done || songStatus == XiongMaoSongStatus.NotGet;
    }

    /// <summary>
    /// 点击领取
    /// </summary>
    protected override void ClickLingQu()
    {
        string userID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userID) || "-1".Equals(userID))
        {
            UnityEngine.Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        var coutStr = QiaoGeNiuBi.LianHuaQingWenstr(dataManager.GetCurPandaJiFen());
        var miYao = dataManager.GetCurPandaJiFenMiYao();
        var count = IntTool.Parse(coutStr.Replace(miYao, ""));
        int mubiaoCount = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(songData.MuBiaoJiFen).Replace(userID, ""));
        // Points below the target show PandaSaleJiFenBuZuTips; enough points on an item already at
        // the target show DONE.
        if (count >= mubiaoCount)
        {
            var isGotCount = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(dataManager.GetPandaSongIsGot(songData)).Replace(userID, ""));
            if(isGotCount != mubiaoCount)
            {
                // The item is marked got and shown Done before any reward is built, so the early
                // returns below still leave it claimed.
                dataManager.SetPandaSongIsGot(songData);
                SetPandaSongStatus(XiongMaoSongStatus.Done);

                int songshuliang = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(songData.SongShuLiang).Replace(userID, ""));
                var rewards = new System.Collections.Generic.List<JinxReward>();
                // One draw per SongShuLiang; three single-item draws give three entries on one
                // reward page.
                for (int i = 0; i < songshuliang; i++)
                {
                    // Same flag parsing as the bag sale, but with BuSuiPian in place of DengJi as
                    // the second argument.
                    XiongMaoBagRewardType rewardType = (XiongMaoBagRewardType)IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetXiongMaoBagRewardType(FaLaoHuHang.JiaFaLao((int)PanDaZhiFuItemType.XuanZe1), FaLaoHuHang.JiaFaLao((int)PanDaZhiFuItemType.BuSuiPian))).Replace("XiongMaoBag", ""));
                    var rewardList = new System.Collections.Generic.List<JinxReward>();
                    if (rewardType.HasFlag(XiongMaoBagRewardType.Hair))
                    {
                        rewardList.Add(new JinxReward
                        {
                            rewardType = "h00_" + (int)PanDaZhiFuItemType.XuanZe1,
                            rewardCount = 1
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.YiFu))
                    {
                        rewardList.Add(new JinxReward
                        {
                            rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_0",
                            rewardCount = 1
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.Shou))
                    {
                        rewardList.Add(new JinxReward
                        {
                            rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_1",
                            rewardCount = 1
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.KuZi))
                    {
                        rewardList.Add(new JinxReward
                        {
                            rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_2",
                            rewardCount = 1
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.XieZi))
                    {
                        rewardList.Add(new JinxReward
                        {
                            rewardType = "e" + (int)PanDaZhiFuItemType.XuanZe1 + "_3",
                            rewardCount = 1
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.ZiTai))
                    {
                        rewardList.Add(new JinxReward
                        {
                            rewardType = "Pose_e" + (int)PanDaZhiFuItemType.XuanZe1,
                            rewardCount = 1
                        });
                    }
                    // A draw with more than one item ends the whole loop: with SuiPian it goes to
                    // ShowYouCHEATme, otherwise only that draw's items are shown and entries from
                    // earlier draws are dropped.
                    if (rewardList.Count > 1)
                    {
                        if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("XiuXiongMaoChouJiang");
                            return;
                        }
                        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, OnBuySuccess);
                        return;
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
                    {
                        // Turns the single item into a fragment reward with 16 to 24 pieces, as
                        // Random.Range excludes 25.
                        rewardList[0].rewardType = rewardList[0].rewardType + "_SuiPian";
                        rewardList[0].rewardCount = UnityEngine.Random.Range(16, 25); ;
                    }
                    rewards.Add(rewardList[0]);
                }
                // OnBuySuccess from the base invokes mOnLingQuCallback.
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, OnBuySuccess);
                return;
            }
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("DONE");
            return;
        }
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("PandaSaleJiFenBuZuTips");
    }
}
