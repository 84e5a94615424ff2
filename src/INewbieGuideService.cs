/*
 * Declares the guide contract: initialize with one list of step data per guide plus ignored input
 * names, then track occurrence by guide index, a recycle list, the current index, step and
 * conversation index, and pass input events to InputEvent, which returns a bool. Occurrence
 * setters take a flush flag that defaults to true. Further members hold named guide flags and the
 * indicator object's visibility.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;


public interface INewbieGuideService
{


    void InitializeGuide(IList<IList<NewbieGuideStepData>> _guideDatas, IList<string> _ignoredInputList);

    //某个引导是否已发生
    bool IsGuideOccured(int idx);

    //设置某个引导将不会发生
    void BanGuideOccurrence(int idx, bool flush = true);

    //设置某个引导将会发生
    void activateGuideOccurrence(int guideIndex, bool flush = true);

    //获取需要回收的列表
    List<string> GetRecycleList();

    void AddAsRecycleCandidate(int idx);

    /// <summary>
    /// Takes an int index, while GetRecycleList returns strings.
    /// </summary>
    void RemoveRecycleList(int index);

    /// <summary>
    /// Takes guide indices as strings, unlike the int indices used elsewhere.
    /// </summary>
    void ActivateGuide(string[] idx);

    //获取操作阶段的持续数量
    int GetStepCountOfGuideIndex(int idx);

    void SetGuideIndex(int idx);

    int GetGuideIndex();

    int GetGuideStep();

    void SetGuideStep(int idx);

    int GetConversationIndex();


    NewbieGuideStepData GetGuideStepData();

    //输入后会取到可以的引导步骤
    bool InputEvent(string _inputName, InputType _inputType);

    bool GetIsFormGuide();

    void SetFreeCoinGuidePlayTime();

    //删除某个引导步骤
    void DeletGuidePrefsKey(int guideIndex);

    bool GetNoQiangzhiHugeGuide();

    void SetNoQiangzhiHugeGuide(bool NeedGuide);

    bool GetNoQiangzhiFMFYZBGuide();

    void SetNoQiangzhiFMFYZBGuide(bool NeedGuide);

    bool GetNoQiangzhiAoeGuide();

    void SetNoQiangzhiAoeGuide(bool NeedGuide);

    void SetZhishiGojState(bool isShow, bool isNeedDarkColor = false);

    bool GobjZhiYinIsShowing();

    void ShowGobjZhiYin(bool isShow);
}
