/*
 * Animates the loading cover. After InitLoadingCover, each fixed step advances a counter, grows a
 * trailing run of up to three dots on the localized message and moves the slider, until
 * LoadCompelte freezes it and fills the bar. A separate coroutine started by ShowTips swaps in a
 * random loading tip every eight seconds. InitLoadingCover has to run first, since it sets the
 * message and the flag that lets FixedUpdate advance.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class LoadingCover : MonoBehaviour
{
    #region 拆分界面

    [SerializeField] private UILabel LoadingTips; //提示信息

    [SerializeField] GameObject gobjBanHao;
    [SerializeField] GameObject gobjFangChenMi;

    [SerializeField] private UISlider loadingSlider; //滚动条
    [SerializeField] private UILabel loadingJinDuText;
    /// <summary>
    /// Fixed steps over which the slider gains a full 1.0 above GameInitialize.MaxSlider; ShowJinDu
    /// clamps the sum at 1.
    /// </summary>
    private int MaxJind = 600;

    private const int AddDianNeedFramCount = 10;
    private int CurAddDianPassFram;
    private string CurMsgStr;

    #endregion

    private void FixedUpdate()
    {
        // Once complete, nothing advances any more.
        if (isComplete)
        {
            return;
        }

        if (isStartInite)
        {
            CurAddDianPassFram++;
            curPassAllZhen++;
            AddDian();
        }

        AddTipsJinDu();
    }

    private int curDianCount;
    public const int maxPointCount = 3;

    //添加点动画
    void AddDian()
    {
        // A dot is added every 10 steps until three are shown. On the next step the message resets
        // to the bare localized text, so the cycle runs text, text., text.., text... and repeats.
        if (curDianCount < maxPointCount)
        {
            if (CurAddDianPassFram >= AddDianNeedFramCount)
            {
                CurMsgStr += ".";
                curDianCount++;
                CurAddDianPassFram = 0;
            }
        }
        else
        {
            CurMsgStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("XCXJZ004");
            curDianCount = 0;
        }

        // Progress is steps / 600 + MaxSlider. For example, with MaxSlider 0.2, 300 steps give 0.7
        // and 480 steps reach the clamp of 1.
        ShowJinDu((curPassAllZhen * 1f / MaxJind) + GameInitialize.MaxSlider);
    }

    //更新进度
    private void ShowJinDu(float BaiFenBi)
    {
        // Only the upper bound is clamped.
        if (BaiFenBi > 1)
            BaiFenBi = 1;

        string msg = CurMsgStr;
        loadingJinDuText.text = msg;
        loadingSlider.value = BaiFenBi;
    }

    private bool isStartInite;
    private bool isComplete;

    public void LoadCompelte()
    {
        // Setting isComplete and clearing isStartInite stop FixedUpdate from advancing the dots or
        // slider again.
        isComplete = true;
        isStartInite = false;
        loadingJinDuText.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("XCXJZ005");
        ShowJinDu(1);
    }


    #region 添加提示信息

    private int msgListIndex;
    private const int MaxYuGuIndex = 7;
    private const int AddDianJianGeZhen = 30;
    private int curPassAllZhen = 0;

    private void AddTipsJinDu()
    {
        // index counts up and wraps to 0 whenever it reaches 25.
        index++;
        if (index % 25 == 0)
        {
            index = 0;
        }
    }

    private List<string> tips;
    private int index;

    public void InitLoadingCover()
    {
        BrireRel.UIViewEx.SetActiveEx(gobjBanHao, false);
        BrireRel.UIViewEx.SetActiveEx(gobjFangChenMi, false);
        isStartInite = true;
        CurMsgStr = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("XCXJZ004");
        //滚动条进度到初始
        ShowJinDu(GameInitialize.MaxSlider);
    }

    public void ShowTips()
    {
        QuaviRiaDataServiceImpl.SharedGameDataService
            .RealInitDownLoadingTipsData();

        tips =
            QuaviRiaDataServiceImpl.SharedGameDataService
                .GetDownLoadTipsData();
        if (tips.Count > 0)
        {
            string methodName = "ShowTipsCircle";
            // Stopping by name first means a repeated ShowTips restarts the rotation instead of
            // running two at once. With no tips the coroutine is never started, so ChangeTips
            // never indexes an empty list.
            StopCoroutine(methodName);
            StartCoroutine(methodName);
        }
    }

    IEnumerator ShowTipsCircle()
    {
        while (true)
        {
            ChangeTips();
            yield return new WaitForSeconds(8);
        }
    }

    void ChangeTips()
    {
        int randomNum = UnityEngine.Random.Range(0, tips.Count);
        string curContentStr = LoadingTips.GetComponent<UILabel>().text;
        // Rerolls up to 100 times to avoid repeating the tip already shown. With a single tip,
        // that same tip stays.
        for (int i = 0; i < 100; i++)
        {
            if (curContentStr == tips[randomNum])
            {
                randomNum = UnityEngine.Random.Range(0, tips.Count);
            }
            else
            {
                break;
            }
        }

        LoadingTips.text = tips[randomNum];
    }

    #endregion
}
