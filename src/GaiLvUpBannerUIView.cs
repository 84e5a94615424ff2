/*
 * Presents the GaiLvUp panel: a countdown, a three-way state tag, an up-times indicator, optional
 * guide, KV and change buttons, and a list of banner controllers. ShowBanner picks one active
 * controller and keeps it in curBanner. SwitchBanner and PlayBannerAnima forward to curBanner, so
 * before any ShowBanner call those two do nothing. A special tag prefab is loaded under its
 * parent, and each load replaces the previous tag.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class GaiLvUpBannerUIView : ViewBase
{
    [SerializeField] DaoJishiTool daoJiShiTool;
    [SerializeField] GameObject gobjGaiLvUpTag;
    [SerializeField] GameObject gobjGaiLvNotUpTag;
    [SerializeField] GameObject gobjGaiLvDoneTag;
    [SerializeField] GameObject gobjGaiLvNotDone;
    [SerializeField] GameObject gobjGuide;
    [SerializeField] List<GaiLvUpBannerController> gobjBannerList;
    [SerializeField] Transform trsfSpecialTagParent;
    [SerializeField] GameObject gobjKvBtn;
    [SerializeField] GameObject gobjUpTimes1;
    [SerializeField] GameObject gobjUpTimes2;
    [SerializeField] GameObject gobjChangeBtn;

    GameObject mSpecialTag;
    GaiLvUpBannerController curBanner;

    public void SetDaoJiShi(System.DateTime _endtime, System.Action _TimeUpDoCallBack = null)
    {
        // Nothing happens when no DaoJishiTool is assigned. Otherwise the tool is enabled, started
        // with the end time and callback, and then shown.
        if (daoJiShiTool)
        {
            daoJiShiTool.enabled = true;
            daoJiShiTool.StartRefreshDaoJiShi(_endtime, _TimeUpDoCallBack);
            daoJiShiTool.gameObject.SetActive(true);
        }
    }

    public void SetGaiLvUpTagState(HeiDongGaiLvUpState state)
    {
        gobjGaiLvUpTag.SetActive(state == HeiDongGaiLvUpState.Open);
        gobjGaiLvNotUpTag.SetActive(state == HeiDongGaiLvUpState.Close);
        gobjGaiLvDoneTag.SetActive(state == HeiDongGaiLvUpState.Done);
        // The not-done object is shown for every state except Done, so both Open and Close show
        // it.
        gobjGaiLvNotDone.SetActive(!(state == HeiDongGaiLvUpState.Done));
    }

    public void ShowGobjGuide(bool show)
    {
        gobjGuide.SetActive(show);
    }

    public void ShowBanner(int index, int curIndex)
    {
        for (int i = 0; i < gobjBannerList.Count; i++)
        {
            // An index outside the list hides every controller and leaves curBanner pointing at
            // the previous one.
            if (index == i)
            {
                curBanner = gobjBannerList[i];
                gobjBannerList[i].ShowGaiLvUpBanner(curIndex);
            }
            else
            {
                gobjBannerList[i].HideGaiLvUpBanner();
            }
        }
    }

    public void SwitchBanner(int index, bool needPlayAnima)
    {
        curBanner?.SwitchBanner(index, needPlayAnima);
    }

    public void PlayBannerAnima()
    {
        curBanner?.PlayBannerAnima();
    }

    public void LoadSpecialTag(string prefabPath)
    {
        // The previous tag is destroyed before a new one is loaded. An empty path or "0" only
        // clears the old tag.
        if (mSpecialTag != null)
        {
            Destroy(mSpecialTag);
            mSpecialTag = null;
        }
        if (!string.IsNullOrEmpty(prefabPath) && prefabPath != "0")
            trsfSpecialTagParent.AddChildEx(prefabPath, (obj) =>
            {
                mSpecialTag = obj;
            });
    }

    public void ShowGobjKvBtn(bool show)
    {
        gobjKvBtn.SetActive(show);
    }

    public void SetUpTimes(int times)
    {
        // A value of 0 hides both markers, 1 shows the first, and 2 or more shows both.
        gobjUpTimes1.SetActive(times >= 1);
        gobjUpTimes2.SetActive(times >= 2);
    }


    public void ShowChangeUpBtn(bool show)
    {
        gobjChangeBtn.SetActive(show);
    }
}
