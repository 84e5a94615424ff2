/*
 * Shows event reward popups and works through a list of events one at a time. For each event it
 * claims every ranking step the player has completed but has not yet been rewarded for. For each
 * such step it marks the step as rewarded, uploads the progress and, on success, shows the step's
 * first task reward. The popup's callback collects the task reward and resumes the search from the
 * next step, moving to the next event when no steps remain. A second entry point shows a whole
 * list of rank rewards at once. Both display paths fill pooled reward slots through RefreshReward
 * and split rewards into chest types and other rewards, which CloseEventRewardPage passes on when
 * the popup closes.
 */
using BrireRel;
using System;
using System.Collections.Generic;
using UnityEngine;

public class JinxEventRewardPageController : MonoBehaviour
{
    /// <summary>
    /// Reward types beginning with "b" that the last show call collected; they are passed on as
    /// chest rewards when the page closes.
    /// </summary>
    private List<string> chestString = new List<string>();
    /// <summary>
    /// Non-chest rewards of the last show call, as converted by the reward service; this list is
    /// rebuilt on every show.
    /// </summary>
    private List<JinxReward> duplicateResultRewardList = new List<JinxReward>();

    /// <summary>
    /// Cleared once it has been invoked or passed on, so this page never runs one popup's callback
    /// twice.
    /// </summary>
    public RewardPopDelegate rewardPopCallBack = null; // 奖励弹框CallBack
    public UIAtlas UserheadICON;
    public UIAtlas goodsAtlas;
    public Transform trafRewardList;
    public Transform trafRewardTips;
    [SerializeField] private UIAtlas AtlSkinICON;
    public GameObject container;

    #region 领奖进度
    // 需要领取奖励的活动列表缓存
    List<JinxEventInfo> jinxEventInfoList = new List<JinxEventInfo>();
    /// <summary>
    /// Event whose steps are being checked; the upload callback restores it before the popup is
    /// built.
    /// </summary>
    JinxEventInfo ChecekjinxEventInfo = null;
    /// <summary>
    /// One-based number of the last step claimed, which is also the index where the next scan of
    /// the current event starts: claiming step index j sets this to j+1.
    /// </summary>
    private int TaskIndex = 0;
    /// <summary>
    /// Position in jinxEventInfoList of the event being checked.
    /// </summary>
    private int EventListIndex = 0;
    #endregion

    /// <summary>
    /// Both services are fetched from the shared factory on every access rather than being cached.
    /// </summary>
    private JinxEventService _jinxEventService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService(); } }
    private AudioService mAudioService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); } }
    
    /// <summary>
    /// If the last show collected any rewards, the callback goes along with them to the chest UI
    /// instead of being called here, and the field is nulled. Otherwise the callback runs directly.
    /// In both cases the pooled models are returned and the container is hidden.
    /// </summary>
    private void CloseEventRewardPage()
    {
        if (duplicateResultRewardList.Count > 0 || chestString.Count > 0)
        {
            chestPlayingUIManager.chestPlayingUIManagerInstance.OpenRewardPageChest(chestString, duplicateResultRewardList, rewardPopCallBack);
            rewardPopCallBack = null;
            CleanObj();
            container.gameObject.SetActive(false);
        }
        else
        {
            if (rewardPopCallBack != null)
            {
                rewardPopCallBack();
                rewardPopCallBack = null;
            }
            CleanObj();
            container.gameObject.SetActive(false);
        }
    }

    #region 单个进度
    /// <summary>
    /// 类型1
    /// 展示活动中分页的奖励，类型1
    /// </summary>
    private void ShowProcessTaskReward(Reward reward, int index, string desc, RewardPopDelegate callBack)
    {
        // Prepares one slot first; only after the slot exists does the callback fill the tips,
        // record the reward and draw it, always at the large size. index is the one-based step
        // number shown in the label.
        IniteRewardItem(1, () =>
        {
            // Fresh lists for each popup, so rewards from an earlier show are not passed on again
            // when this one closes.
            chestString = new List<string>();
            duplicateResultRewardList = new List<JinxReward>();

            rewardPopCallBack = callBack;
            // Child 0 of the tips holds the single-step layout and child 1 the rank layout; only
            // one is visible at a time.
            trafRewardTips.GetChild(0).gameObject.SetActive(true);
            trafRewardTips.GetChild(1).gameObject.SetActive(false);
            trafRewardTips.GetChild(0).GetChild(0).GetComponent<UILabel>().text = desc.ToUpper();
            trafRewardTips.GetChild(0).GetChild(1).GetChild(0).GetChild(0).GetComponent<UILabel>().text = index.ToString();

            // Chest rewards are kept only as their type string; every other reward is converted
            // through the reward service so it can be passed on at close.
            if (reward.rewardType.StartsWith("b"))
            {
                chestString.Add(reward.rewardType);
            }
            else
            {
                duplicateResultRewardList.Add(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetRealRewardFromReward(reward));
            }

            RefreshReward(trafRewardList.GetChild(0).gameObject, reward.rewardType, reward.rewardCount, true);

            container.SetActive(true);

            mAudioService.PlaytAudio("SFX_Buy_Succeed");
            mAudioService.PlaytAudio("SFX_ICON_Unlock");
            // Lifts the global button freeze that is set while the step progress uploads.
            MyButton.isFreeze = false;
        });
    }
    #endregion

    /// <summary>
    /// Returns the first model under each item's icon slot (child 1) to the pool, for hidden slots
    /// as well as visible ones.
    /// </summary>
    private void CleanObj()
    {
        for (int i = 0; i < trafRewardList.childCount; i++)
        {
            if (trafRewardList.GetChild(i).GetChild(1).childCount > 0)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(trafRewardList.GetChild(i).GetChild(1).GetChild(0).gameObject);
            }
        }
    }

    /// <summary>
    /// Asks AddChildEx for the missing item children, then shows only the first RewardCount
    /// children before the grid is repositioned and onComplete runs. The amount asked for is the
    /// shortfall: 3 wanted with 1 existing asks for 2, and once enough children exist the
    /// difference is zero or negative.
    /// </summary>
    private void IniteRewardItem(int RewardCount, Action onComplete)
    {
        ViewBaseEx.AddChildEx(trafRewardList, "UI/Event/ComondRewardItem", RewardCount - trafRewardList.childCount, (_) =>
        {
            for (int i = 0; i < trafRewardList.childCount; i++)
            {
                // Children beyond RewardCount stay in the list for later shows but are hidden.
                trafRewardList.GetChild(i).gameObject.SetActive(i < RewardCount);
            }
            trafRewardList.GetComponent<UIGrid>().repositionNow = true;

            onComplete?.Invoke();
        });
    }

    /// <summary>
    /// 类型2
    /// 弹框展示活动中分页的奖励中每组奖励列表
    /// 展示活动的最后结果和排名的奖励，类型2
    /// </summary>
    /// <param name="eventRewardList">奖励列表</param>
    /// <param name="userRank">用户排名</param>
    /// <param name="eventDes">活动描述</param>
    public void ShowRankReward(List<JinxReward> eventRewardList, int userRank, string eventDes, RewardPopDelegate callBack)
    {
        // The tips labels are set at once, before the slots are ready, while the slots are filled
        // in the callback. The order of eventRewardList decides which reward is drawn large.
        rewardPopCallBack = callBack;
        trafRewardTips.GetChild(0).gameObject.SetActive(false);
        trafRewardTips.GetChild(1).gameObject.SetActive(true);
        trafRewardTips.GetChild(1).GetChild(0).GetComponent<UILabel>().text = eventDes.ToUpper();
        trafRewardTips.GetChild(1).GetChild(1).GetChild(0).GetComponent<UILabel>().text = userRank.ToString();

        IniteRewardItem(eventRewardList.Count, () =>
        {
            chestString = new List<string>();
            duplicateResultRewardList = new List<JinxReward>();

            for (int i = 0; i < eventRewardList.Count; i++)
            {
                trafRewardList.GetChild(i).gameObject.SetActive(true);
                // Same split as the single-step path, but through GetRealReward, since this list
                // already holds JinxReward values.
                if (eventRewardList[i].rewardType.StartsWith("b"))
                {
                    chestString.Add(eventRewardList[i].rewardType);
                }
                else
                {
                    duplicateResultRewardList.Add(JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetRealReward(eventRewardList[i]));
                }

                // Only the first reward gets the large size: with three rewards, slot 0 is large
                // and slots 1 and 2 are drawn smaller.
                bool isBig = (i == 0);
                RefreshReward(trafRewardList.GetChild(i).gameObject, eventRewardList[i].rewardType, eventRewardList[i].rewardCount, isBig);
            }

            container.gameObject.SetActive(true);

            mAudioService.PlaytAudio("SFX_Buy_Succeed");
            mAudioService.PlaytAudio("SFX_ICON_Unlock");
            MyButton.isFreeze = false;
        });
    }

    /// <summary>
    /// 根据奖励类型，刷新对应激励V
    /// </summary>
    /// <param name="rewardObj">0 数量  1icon  2 icon背景   3遮挡</param>
    /// <param name="rewardType"></param>
    /// <param name="rewardCount"></param>
    private void RefreshReward(GameObject rewardObj, string rewardType, int rewardCount, bool isBig = false)
    {
        // Dispatches on the first character of rewardType: weapons, equipment, accessories and
        // chests get pooled models, and every other type uses sprites. An empty rewardType throws
        // at the first Substring call. The large flag sets the mask (child 3) to 80 by 80.
        if (isBig)
        {
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().width = 80;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().height = 80;
        }

        // Earlier models under the icon slot go back to the pool first; the loop runs from the
        // last child down so indices stay valid if returning a child detaches it.
        if (rewardObj.transform.GetChild(1).childCount > 0)
            for (var i = rewardObj.transform.GetChild(1).childCount - 1; i >= 0; i--)
                ObjectPool.DefaultObjectPool.returnObjectToPool(rewardObj.transform.GetChild(1).GetChild(i).gameObject);

        // For a count of 5 the label reads "x5".
        rewardObj.transform.GetChild(0).GetComponent<UILabel>().text = "x" + rewardCount.ToString();
        // Only the listed letters match, so the case counts: "e" matches only lowercase, and a
        // type starting with "E" falls through to the final goods branch.
        if (rewardType.Substring(0, 1) == "w" || rewardType.Substring(0, 1) == "W")//武器
        {
            // The weapon ID is the rest of the string, so "w12" gives 12; int.Parse throws if that
            // part is not numeric.
            var weaponID = int.Parse(rewardType.Substring(1, rewardType.Length - 1));
            ZuoLuoData weapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(weaponID);

            // Model rewards hide both sprites and reset the icon slot's transform so that only the
            // pooled model shows.
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(1).localEulerAngles = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
            // The pool hands over the model through a callback, which may run after RefreshReward
            // has returned.
            ObjectPool.DefaultObjectPool.GetWeaponFromPool(weapon.PartPrefabPath, (weaponPart) =>
            {
                weaponPart.transform.parent = rewardObj.transform.GetChild(1);
                // The model stays inactive while it is reparented, moved to layer 8 and posed, and
                // is activated at the end.
                weaponPart.SetActive(false);
                weaponPart.SetLayerEx(8, true);
                if (weapon.Locate != null)
                {
                    // x and y come from the locate config, while z is fixed at -100.
                    weaponPart.transform.localPosition = new Vector3(weapon.Locate.IconPocation.x, weapon.Locate.IconPocation.y, -100);
                    weaponPart.transform.localEulerAngles = weapon.Locate.IconAngles;

                    if (isBig)
                    {
                        weaponPart.transform.localScale = weapon.Locate.IconScale;
                    }
                    else
                    {
                        // Small slots use 65 percent of the configured scale, so a scale of 2
                        // becomes 1.3.
                        weaponPart.transform.localScale = weapon.Locate.IconScale * 0.65f;
                    }
                }
                else
                {
                    Debug.LogError($"没有配置武器ID=={"{dbWeapon.locUniqueId}"}的WeaponLocate配置");
                }
                weaponPart.SetActive(true);
            });
        }
        else if (rewardType.Substring(0, 1) == "e")//装备
        {
            // Equipment looks up part data by the whole type string, not by a parsed ID.
            var equipIPartData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType);

            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(1).localEulerAngles = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
            ObjectPool.DefaultObjectPool.GetObjectFromPool(equipIPartData.PartPrefabPath, (equipPart) =>
            {
                equipPart.transform.parent = rewardObj.transform.GetChild(1);
                equipPart.SetActive(false);
                equipPart.SetLayerEx(8, true);
                if (equipIPartData.Locate != null)
                {
                    equipPart.transform.localPosition = equipIPartData.Locate.IconPocation;
                    equipPart.transform.localEulerAngles = equipIPartData.Locate.IconAngles;
                    if (isBig)
                    {
                        equipPart.transform.localScale = equipIPartData.Locate.IconScale;
                    }
                    else
                    {
                        equipPart.transform.localScale = equipIPartData.Locate.IconScale * 0.65f;
                    }
                }
                else
                {
                    // Without a locate config the model keeps its pooled pose and only gets a unit
                    // scale, or 0.65 when small.
                    if (isBig)
                    {
                        equipPart.transform.localScale = Vector3.one;
                    }
                    else
                    {
                        equipPart.transform.localScale = Vector3.one * 0.65f;
                    }
                }

                equipPart.SetActive(true);
            });
        }
        else if (rewardType.Substring(0, 1) == "h" || rewardType.Substring(0, 1) == "H")//配饰
        {
            //配饰
            var accessoryIPartData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType);

            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(1).localEulerAngles = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
            // Accessories get a fixed pose and a 2.5 scale regardless of isBig, and are activated
            // before the layer change.
            ObjectPool.DefaultObjectPool.GetObjectFromPool(accessoryIPartData.PartPrefabPath, (equipPart) =>
            {
                equipPart.transform.parent = rewardObj.transform.GetChild(1);
                equipPart.transform.localPosition = new Vector3(0, 0, -30);
                equipPart.transform.localEulerAngles = new Vector3(0, 30, 0);
                equipPart.transform.localScale = Vector3.one * 2.5f;
                equipPart.SetActive(true);
                equipPart.SetLayerEx(8, true);
            });
        }
        else if (rewardType.Substring(0, 1) == "b")//宝箱
        {
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = false;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().enabled = false;
            // The prefab name is "InGameChest_" followed by the type; the large size uses scale
            // 16.9 and the small size 11.
            ObjectPool.DefaultObjectPool.GetObjectFromPool("InGameChest_" + rewardType, (chest) =>
            {
                chest.transform.parent = rewardObj.transform.GetChild(1);
                // Here the icon slot transform is reset inside the callback, unlike in the other
                // model branches.
                rewardObj.transform.GetChild(1).localEulerAngles = new Vector3(0, 0, 0);
                rewardObj.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
                chest.SetActive(false);
                chest.transform.localPosition = Vector3.zero;
                chest.transform.localEulerAngles = new Vector3(-90, -180, 0);
                if (isBig)
                {
                    chest.transform.localScale = Vector3.one * 16.9f;
                }
                else
                {
                    chest.transform.localScale = Vector3.one * 11;
                }
                // Child 1 of the chest is hidden, and the animator on child 0 restarts the state
                // from normalized time 0 on every refresh.
                chest.transform.GetChild(1).gameObject.SetActive(false);
                chest.SetActive(true);
                chest.transform.GetChild(0).GetComponent<Animator>().Play("baoxiang_UI", 0, 0);
            });
        }
        else if (rewardType.Substring(0, 1) == "q" || rewardType.Substring(0, 1) == "t")//金币（q000） / 钻石（t000）
        {
            // Currency icons use the goods atlas, and the same sprite name is set on the
            // background sprite, whose atlas is left unchanged.
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = true;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().width = 80;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().height = 80;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().atlas = goodsAtlas;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType).spriteName;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType).spriteName;
        }
        else if (rewardType.Substring(0, 1) == "a")//头像框
        {
            // For frame rewards the type string itself is the sprite name in the UserheadICON
            // atlas.
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = true;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().width = 80;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().height = 80;
            rewardObj.transform.GetChild(1).localEulerAngles = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().atlas = UserheadICON;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().spriteName = rewardType;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().width = 80;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().height = 80;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().enabled = false;

        }
        else if (rewardType.Substring(0, 1) == "K" || rewardType.Substring(0, 1) == "k")//外观皮肤
        {
            // Skins take their sprite name from goods info but draw it from the skin atlas.
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().enabled = true;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().width = 80;
            rewardObj.transform.GetChild(3).GetComponent<UISprite>().height = 80;
            rewardObj.transform.GetChild(1).localEulerAngles = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).localPosition = new Vector3(0, 0, 0);
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().atlas = AtlSkinICON;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType).spriteName;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().width = 80;
            rewardObj.transform.GetChild(1).GetComponent<UISprite>().height = 80;
            rewardObj.transform.GetChild(2).GetComponent<UISprite>().enabled = false;

        }
        else
        {
            // Every other prefix takes both sprites from goods info through spriteName_UIAtlas.
            GoodsInfo goodsInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType);
            UISprite centerSprite = rewardObj.transform.GetChild(1).GetComponent<UISprite>();
            UISprite centerBgSprite = rewardObj.transform.GetChild(2).GetComponent<UISprite>();
            UISprite centerMengBan = rewardObj.transform.GetChild(3).GetComponent<UISprite>();
            centerSprite.enabled = true;
            centerMengBan.width = 80;
            centerMengBan.height = 80; centerSprite.spriteName_UIAtlas(goodsInfo);
            centerBgSprite.spriteName_UIAtlas(goodsInfo);
        }
    }
    #region 领取奖励进度表现

    /// <summary>
    /// Freezes buttons for 0.2 seconds, then unfreezes them and shows the given reward through the
    /// chest UI with no callback.
    /// </summary>
    System.Collections.IEnumerator Delayshow(JinxReward _TempReward)
    {
        MyButton.isFreeze = true;
        yield return new WaitForSeconds(0.2f);
        MyButton.isFreeze = false;
        chestPlayingUIManager.chestPlayingUIManagerInstance.ChestRwdShowNEW(_TempReward, null, GetRewardWay.Normal);
    }
    #endregion


    #region 进度相关

    /// <summary>
    /// Starts the claim chain: stores the list, which must not be null, and begins at its first
    /// event. Each event is finished before the next one is checked.
    /// </summary>
    public void CheckEventListProcessPrize(List<JinxEventInfo> _jinxEventInfoList)
    {
        jinxEventInfoList = _jinxEventInfoList;
        EventListIndex = 0;
        CheckjinxEventInfoList();
    }

    /// <summary>
    /// With events left, this resets the step scan to 0 and checks the current event. Past the end,
    /// it clears all chain state, including the list reference.
    /// </summary>
    void CheckjinxEventInfoList()
    {
        if (EventListIndex < jinxEventInfoList.Count)
        {
            TaskIndex = 0;
            ChecekjinxEventInfo = jinxEventInfoList[EventListIndex];
            CheckEventProcessPrize(jinxEventInfoList[EventListIndex]);
        }
        else
        {
            ChecekjinxEventInfo = null;
            jinxEventInfoList = null;
            EventListIndex = 0;
            TaskIndex = 0;
        }
    }


    private void CheckEventProcessPrize(JinxEventInfo _jinxEventInfo)
    {
        // An event with no rank info for the player has nothing to claim and is skipped.
        if (_jinxEventService.GetPlayerEventUserRankInfoById(_jinxEventInfo.id) != null)
        {
            EventResult _eventResult = _jinxEventService.GetPlayerEventUserRankInfoById(_jinxEventInfo.id);
            // Scans from TaskIndex so steps already handled in this chain are not revisited. For
            // example, with three steps where IsRwdedProgress(1) is true and the second step is
            // completed but not rewarded, j is 1, TaskIndex becomes 2 and the second step is
            // claimed.
            for (int j = TaskIndex; j < _jinxEventInfo.eventLandRankRewardList.Count; j++)
            {
                //这里表示获取了最新的可领取的排名奖励
                if (_eventResult.IsCompleted(_jinxEventInfo.eventLandRankRewardList[j].mark_count) && !_eventResult.IsRwdedProgress(j + 1))
                {
                    // Shows the loading indicator and freezes buttons until the upload answers.
                    JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
                    MyButton.isFreeze = true;

                    TaskIndex = j + 1;

                    // Keeps the old progress value so the local mark can be undone if the upload
                    // fails.
                    int rwded = _eventResult.progress_rwded;
                    // Marks the step as rewarded locally before uploading; the callback reverts
                    // this on failure.
                    _eventResult.SaveRwdedProgress(j + 1);
                    //保存领取奖励进度
                    ChecekjinxEventInfo = _jinxEventInfo;
                    // the answer is for this check's event and step, even if another check ran meanwhile
                    int taskIndex = TaskIndex, listIndex = EventListIndex;
                    List<JinxEventInfo> list = jinxEventInfoList;
                    _jinxEventService.UpLoadEventProcess(_eventResult, (ok) =>
                    {
                        if (!ok) _eventResult.progress_rwded = rwded;   // not saved: the step is still to reward
                        jinxEventInfoList = list; EventListIndex = listIndex; ChecekjinxEventInfo = _jinxEventInfo; TaskIndex = taskIndex;
                        SaveProcessCallBack(ok);
                    });
                    // Only one step is claimed per pass: the scan ends here and the chain resumes
                    // from the upload callback.
                    return;
                }
            }
        }
        // No claimable step is left, so the chain moves to the next event; the recursion ends when
        // the list runs out.
        EventListIndex++;
        CheckjinxEventInfoList();
    }
    /// <summary>
    /// On success the step's task is found through TaskIndex - 1, the zero-based step index, and
    /// its reward is shown with TaskIndex as the displayed number. On failure a network popup is
    /// shown and the chain stops, since nothing calls CheckEventProcessPrize again.
    /// </summary>
    private void SaveProcessCallBack(bool _issuccess)
    {
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        MyButton.isFreeze = false;
        if (_issuccess)
        {
            int tempEventTaskId = _jinxEventService.GetEventTaskIdByEventId(ChecekjinxEventInfo.id, TaskIndex - 1);

            JinxTask eventJinxTask = _jinxEventService.GetAssignEventTask(tempEventTaskId);

            RewardPopDelegate callBack = () =>
            {
                ProcessRewardCallBack(eventJinxTask);
            };

            // Only rewards[0] of the task is displayed, so the task needs at least one reward.
            ShowProcessTaskReward(eventJinxTask.rewards[0], TaskIndex, ChecekjinxEventInfo.land_rank_des, callBack);
        }
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }

    }
    /// <summary>
    /// Collects the task reward, then rescans the current event from TaskIndex, so the next
    /// unclaimed step pops up or the chain moves on.
    /// </summary>
    private void ProcessRewardCallBack(JinxTask eventJinxTask)
    {
        //领取任务奖励
        JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().CollectRewardByTask(eventJinxTask);

        CheckEventProcessPrize(ChecekjinxEventInfo);
    }
    #endregion
}
