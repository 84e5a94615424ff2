/*
 * Drives one bunny song reward row. SetPandaSongData passes the song's count and target score
 * through FaLaoHuHang.JieFaLaoZi and strips the current user id from the results.
 * RefreshSongStatus then sets the row's status from the stored claim value and the current score,
 * and a claim click builds and shows the rewards. SetPandaSongData must run first, because the
 * other two methods read the songData and uiDangQianMuBiaoJiFen it stores. Each method reads the
 * user id first and stops early when it is empty or "-1".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(XiongMaoSongItemUIView))]
public class BunnySongItemUIViewModel : SongItemUIViewModelBase
{
    public override bool SetPandaSongData(PandaSongData data, Action onLingQuCallback)
    {
        // When the id is missing, nothing is stored and true is returned, the same value
        // RefreshSongStatus gives for Done or NotGet.
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || userId.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return true;
        }
        songData = data;
        mOnLingQuCallback = onLingQuCallback;
        // The shown count is the JieFaLaoZi result with every copy of userId removed, then
        // displayed as text without parsing.
        mUIView.SetSongCount(FaLaoHuHang.JieFaLaoZi(data.SongShuLiang).Replace(userId, ""));
        var muBiaoJiFen = FaLaoHuHang.JieFaLaoZi(songData.MuBiaoJiFen);
        muBiaoJiFen = muBiaoJiFen.Replace(userId, "");
        // The target score is cached here and compared against in RefreshSongStatus.
        uiDangQianMuBiaoJiFen = IntTool.Parse(muBiaoJiFen);
        return RefreshSongStatus();
    }

    public override bool RefreshSongStatus()
    {
        // Done is the default. It is kept when the user id is missing or when the stored claim
        // value does not parse to the cached target.
        XiongMaoSongStatus songStatus = XiongMaoSongStatus.Done;
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || userId.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            songStatus = XiongMaoSongStatus.Done;
        }
        else if (IntTool.Parse(dataManager.GetBunnySongIsGot(songData).LianHuaQingWenstr().Replace(userId,"")) == uiDangQianMuBiaoJiFen)
        {
            string jiFen = dataManager.GetCurBunnyJiFen().LianHuaQingWenstr();
            string jiFenMiYao = dataManager.GetCurBunnyJiFenMiYao();
            // The current score has its own key removed instead of the user id. For example, a
            // score string "120K" with key "K" gives 120; with a target of 100 the row becomes
            // CanGet, and with a target of 150 it becomes NotGet.
            songStatus = IntTool.Parse(jiFen.Replace(jiFenMiYao, "")) >= uiDangQianMuBiaoJiFen ? XiongMaoSongStatus.CanGet : XiongMaoSongStatus.NotGet;
        }
        SetPandaSongStatus(songStatus);
        // Returns false only for CanGet.
        return songStatus == XiongMaoSongStatus.NotGet || songStatus == XiongMaoSongStatus.Done;
    }

    protected override void ClickLingQu()
    {
        var userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || userId.Equals("-1"))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string jiFen = dataManager.GetCurBunnyJiFen().LianHuaQingWenstr();
        string jiFenMiYao = dataManager.GetCurBunnyJiFenMiYao();
        int curJiFen = IntTool.Parse(jiFen.Replace(jiFenMiYao, ""));
        // The target is parsed again from songData here rather than taken from the cached field.
        int muBiaoJiFen = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(songData.MuBiaoJiFen).Replace(userId, ""));
        if (curJiFen >= muBiaoJiFen)
        {
            // The claim goes ahead only while the stored claim value still parses to the target;
            // otherwise the DONE popup is shown.
            if (IntTool.Parse(dataManager.GetBunnySongIsGot(songData).LianHuaQingWenstr().Replace(userId, "")) == muBiaoJiFen)
            {
                // The song is marked claimed and the row set to Done before any reward page
                // appears.
                dataManager.SetBunnySongIsGot(songData);
                SetPandaSongStatus(XiongMaoSongStatus.Done);
                int songShuLiang = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(songData.SongShuLiang).Replace(userId, ""));
                List<JinxReward> rewardList = new List<JinxReward>();
                // One reward pick is made for each unit of the parsed song count.
                for (int i = 0; i < songShuLiang; i++)
                {
                    // The picked type comes from dataManager, has "XiongMaoBag" removed, and is
                    // parsed to an int whose bits are tested as flags below.
                    XiongMaoBagRewardType rewardType
                    = (XiongMaoBagRewardType)IntTool.Parse(FaLaoHuHang.JieFaLaoZi(dataManager.GetXiongMaoBagRewardType(FaLaoHuHang.JiaFaLao(3), FaLaoHuHang.JiaFaLao(1))).Replace("XiongMaoBag", ""));
                    List<JinxReward> subRewardList = new List<JinxReward>();
                    if (rewardType.HasFlag(XiongMaoBagRewardType.Hair))
                    {
                        subRewardList.Add(new JinxReward
                        {
                            rewardType = "h00_3",
                            rewardCount = 1,
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.YiFu))
                    {
                        subRewardList.Add(new JinxReward
                        {
                            rewardType = "e03_0",
                            rewardCount = 1,
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.Shou))
                    {
                        subRewardList.Add(new JinxReward
                        {
                            rewardType = "e03_1",
                            rewardCount = 1,
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.KuZi))
                    {
                        subRewardList.Add(new JinxReward
                        {
                            rewardType = "e03_2",
                            rewardCount = 1,
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.XieZi))
                    {
                        subRewardList.Add(new JinxReward
                        {
                            rewardType = "e03_3",
                            rewardCount = 1,
                        });
                    }
                    if (rewardType.HasFlag(XiongMaoBagRewardType.ZiTai))
                    {
                        subRewardList.Add(new JinxReward
                        {
                            rewardType = "Pose_e03",
                            rewardCount = 1,
                        });
                    }

                    // With more than one item flag set, the method returns inside the loop. With
                    // SuiPian it calls ShowYouCHEATme; without it, only this sub list is shown,
                    // and picks already in rewardList are not shown.
                    if (subRewardList.Count > 1)
                    {
                        if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
                        {
                            GameGate.sharedInstance.ShowYouCHEATme("XiuXiongMaoChouJiang");
                            return;
                        }
                        chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(subRewardList, OnBuySuccess);
                        return;
                    }

                    if (rewardType.HasFlag(XiongMaoBagRewardType.SuiPian))
                    {
                        // A single item with SuiPian becomes a fragment reward. Random.Range on
                        // ints excludes its upper bound, so the count is 16 to 24.
                        subRewardList[0].rewardType += "_SuiPian";
                        subRewardList[0].rewardCount = UnityEngine.Random.Range(16, 25);
                    }
                    rewardList.Add(subRewardList[0]);
                }
                // All picks are shown together, with OnBuySuccess as the callback.
                chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewardList, OnBuySuccess);
            }
            else
            {
                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("DONE");
            }
        }
        else
        {
            // Shown when the current score is below the target.
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("PandaSaleJiFenBuZuTips");
        }
    }
} 
