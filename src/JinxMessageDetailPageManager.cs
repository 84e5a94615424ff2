/*
 * Shows one message's title, time, text and rewards, with either a read or a claim button. It
 * keeps the message and the two callbacks given to ShowDetailPanel; GetAllMessageReward and
 * ComfirmReadMessage only forward to them, so they act only after ShowDetailPanel has run. Reward
 * items are reused children of obj_rewardList, added as needed and hidden when unused.
 */
using System;
using System.Collections.Generic;
using ArabicSupport;
using Newtonsoft.Json;
using BrireRel;
using UnityEngine;

public class JinxMessageDetailPageManager : MonoBehaviour
{
    public UILabel lab_title;
    public UILabel lab_timeinfo;
    public UILabel lab_detailContentText;
    public GameObject obj_rewardContent;

    public GameObject obj_MessageDetial;
    public GameObject obj_rewardList;
    public GameObject obj_GetAll;

    public GameObject ReadButton;
    public GameObject GetButton;

    public UIScrollView DetailPanle;

    /// <summary>
    /// Copied from the message when it is shown; decides whether reward items display as taken.
    /// </summary>
    bool isGot = false;

    MsgInfo msgInfo;

    Action<MsgInfo> onClickGetAllReward;
    Action comfirmReadMessage;

    private void Start()
    {
        obj_MessageDetial.SetActive(true);
        obj_GetAll.SetActive(true);
    }

    public void ShowDetailPanel(MsgInfo _msg, Action<MsgInfo> _onClickGetAllReward, Action _comfirmReadMessage)
    {
        isGot = _msg._IsGotReward;
        msgInfo = _msg;
        onClickGetAllReward = _onClickGetAllReward;
        comfirmReadMessage = _comfirmReadMessage;
        HyperlinkCollider.enabled = _msg.haveHyperlink;
        ShowMessageDetial(_msg);
        SetGetAllButton(_msg);
        // A prompt_type of 0 clears the service's post-prompt flag.
        if (_msg.prompt_type == 0)
            JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService()
                .SetJinxMessageIsPostPrompt(false);
        DetailPanle.ResetPosition();
    }

    private void ShowMessageDetial(MsgInfo _msg)
    {
        String Title = _msg.title;
        // Every '*' in the text becomes an apostrophe; for Arabic, title and text are then
        // reshaped for display.
        String Info = _msg.msg_text.Replace('*', '\'');
        if (GameLanguageIP.isAR)
        {
            Title = ArabicFixer.Fix(Title);
            Info = ArabicFixer.Fix(Info);
        }

        lab_title.text = Title;
        lab_title.gameObject.name = _msg.id.ToString();
        // Parsing uses the server time service's culture, so a show_time it cannot read makes
        // DateTime.Parse throw here.
        lab_timeinfo.text = DateTime.Parse(_msg.show_time, JinxServerTimeServiceImpl.cultureInfo)
            .ToString("yyyy/MM/dd HH:mm", JinxServerTimeServiceImpl.cultureInfo);
        lab_detailContentText.text = Info;
        showReward(JinxServiceFactory.SharedJinxServiceFactory().GetJinxMessageService()
            .GetRealRewardList(_msg.listRwds));
    }


    public void showReward(List<JinxReward> _msgRewardList)
    {
        if (_msgRewardList != null && _msgRewardList.Count > 0)
        {
            if (obj_rewardList.transform.childCount > 0)
            {
                // Clones the first child until there are as many children as rewards; with 2
                // children and 5 rewards it clones 3. Extra children are kept and hidden later.
                for (int i = obj_rewardList.transform.childCount; i < _msgRewardList.Count; i++)
                {
                    GameObject.Instantiate(obj_rewardList.transform.GetChild(0), obj_rewardList.transform);
                }

                obj_rewardList.GetComponent<UIGrid>().enabled = true;

                RfreshRewardList(_msgRewardList, isGot);
            }
            else
            {
                // With no template child yet, the reward prefab is loaded once per reward and
                // filled after creation.
                obj_rewardList.transform.AddChildEx("UI/MessageReward", _msgRewardList.Count, (_) =>
                {
                    obj_rewardList.GetComponent<UIGrid>().enabled = true;
                    RfreshRewardList(_msgRewardList, isGot);
                });
            }
        }

        // The reward area is hidden for a null or empty list.
        obj_rewardContent.SetActive(_msgRewardList != null && _msgRewardList.Count > 0);
    }

    private void RfreshRewardList(List<JinxReward> _msgRewardList, bool _isgot)
    {
        // Hides every child first, so leftovers from a longer earlier list stay hidden.
        for (int i = 0; i < obj_rewardList.transform.childCount; i++)
        {
            obj_rewardList.transform.GetChild(i).gameObject.SetActive(false);
        }

        for (int i = 0; i < _msgRewardList.Count; i++)
        {
            JinxMessageRewardItem jinxMessageRewardItem = obj_rewardList.transform.GetChild(i)
                .GetComponent<JinxMessageRewardItem>();
            jinxMessageRewardItem.SetRewardCountLab(_msgRewardList[i].rewardCount.ToString());
            jinxMessageRewardItem.SetRewardItem(_msgRewardList[i]);
            jinxMessageRewardItem.SetGotZhuangtai(_isgot);
            obj_rewardList.transform.GetChild(i).gameObject.SetActive(true);
        }
    }

    private void SetGetAllButton(MsgInfo _msg)
    {
        // The claim button shows only when rewards exist and are not yet taken; otherwise the read
        // button shows.
        bool isHaveReward = _msg.listRwds != null && _msg.listRwds.Count > 0 && !_msg._IsGotReward;
        ReadButton.gameObject.SetActive(!isHaveReward);
        GetButton.gameObject.SetActive(isHaveReward);
    }


    /// <summary>
    /// Does nothing until a message has been shown.
    /// </summary>
    private void GetAllMessageReward()
    {
        if (msgInfo != null)
        {
            onClickGetAllReward?.Invoke(msgInfo);
        }
    }

    private void ComfirmReadMessage()
    {
        comfirmReadMessage?.Invoke();
    }
    
    
    [SerializeField] private BoxCollider HyperlinkCollider;
}
