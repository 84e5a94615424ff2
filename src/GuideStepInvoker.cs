/*
 * Starts guide steps for a module. Each public entry resolves a step, by number or by name through
 * ElmeTiaNeiHan, and hands off to Inner_StartGuide. That method checks the global isOpenNewXiaoBai
 * switch, skips steps already marked done, records the step as current, and then either shows a
 * localized dialog through the static JinxBlaBlaBla members or finishes at once. Completion
 * callbacks reach the dialog through static fields, so only the most recently started dialog
 * step's callbacks are held. The last three methods query or change a module's overall completion;
 * only the two setters are gated by isOpenNewXiaoBai.
 */
using UnityEngine;

public static class GuideStepInvoker
{
    public static void StartGuide(ElmeTiaXiaoBaiModule GuideModule, int step, System.Action<int> finishPage = null, System.Action onFinish = null, System.Action<int> onClick = null, bool isNeedXiong = false)
    {
        Inner_StartGuide(GuideModule, step, isNeedXiong, null, null, finishPage, onFinish, onClick);
    }
    public static void StartGuide(ElmeTiaXiaoBaiModule GuideModule, string stepname, System.Action<int> finishPage = null, System.Action onFinish = null, System.Action<int> onClick = null, bool isNeedXiong = false)
    {
        // Resolves the name to its step number first, then follows the same path as the int
        // overload.
        Inner_StartGuide(GuideModule, ElmeTiaNeiHan.GetXiaoBaiNeiHanInfoByStep(GuideModule, stepname).step, isNeedXiong, null, null,finishPage, onFinish, onClick);
    }
    public static void StartGuideByChangeEquip(ElmeTiaXiaoBaiModule GuideModule, int step, JinxBlaBlaBla .ModelInfo modelInfo, string DuiHuaName,System.Action<int> finishPage = null, System.Action onFinish = null, System.Action<int> onClick = null)
    {
        // Passes isNeedXiong as false, so the dialog always takes the ChangeEquipment path with
        // the given modelInfo and DuiHuaName.
        Inner_StartGuide(GuideModule, step, false, modelInfo, DuiHuaName,finishPage, onFinish, onClick);
    }
    public static void StartGuideByChangeEquip(ElmeTiaXiaoBaiModule GuideModule, string stepname, JinxBlaBlaBla .ModelInfo modelInfo, string DuiHuaName, System.Action<int> finishPage = null, System.Action onFinish = null, System.Action<int> onClick = null)
    {
        Inner_StartGuide(GuideModule, ElmeTiaNeiHan.GetXiaoBaiNeiHanInfoByStep(GuideModule, stepname).step, false, modelInfo, DuiHuaName,finishPage, onFinish, onClick);
    }
    /// <summary>
    /// Being async void, callers regain control at the first await and cannot await completion;
    /// results reach them only through the callbacks.
    /// </summary>
    static async void Inner_StartGuide(ElmeTiaXiaoBaiModule GuideModule, int step, bool isNeedXiong, JinxBlaBlaBla .ModelInfo modelInfo,string DuiHuaName, System.Action<int> finishPage, System.Action onFinish, System.Action<int> onClick)
    {
        if (!ElmeTiaNeiHan.isOpenNewXiaoBai)
        {
            return ;
        }

        XiaoBaiNeiHanInfo temXiaoBaiInfo = ElmeTiaNeiHan.GetXiaoBaiNeiHanInfoByStep(GuideModule, step);

        if (temXiaoBaiInfo == null)
        {
            Debug.LogError("请检查引导步骤设置，" + GuideModule.ToString() + step + "==null");
            return;
        }
        //如果步骤已经完成那就直接调用完成
        if(ElmeTiaNeiHan.GetXiaoBaiStepWan(GuideModule, step))
        {
            onFinish?.Invoke();
            return;
        }

        if (temXiaoBaiInfo.Statistics)
        {
            FlurryStatisticsGame.Guide_BlaBlaBla(temXiaoBaiInfo.Module.ToString()+"_"+ temXiaoBaiInfo.stepName);
        }

        // Recorded before the step type is checked, so an action step is marked current too even
        // though it finishes immediately.
        ElmeTiaNeiHan.SetXiaoBaiSte(GuideModule, step);

        if (temXiaoBaiInfo.StepType== XiaoBaiStepType.balabal)
        {
            // These are static fields, so starting another dialog step before this one ends
            // replaces these callbacks.
            JinxBlaBlaBla.finishPage = finishPage;
            JinxBlaBlaBla.onFinish = onFinish;
            JinxBlaBlaBla.onClick = onClick;

            // Shown before the awaited prefab and equipment loads and hidden after them, so it
            // spans both.
            JinxCommonPopup.JuhuaShow();
            await JinxBlaBlaBla.InitLoadPrefab();
            // With isNeedXiong the fixed name "BeerName" is used, and modelInfo and DuiHuaName are
            // ignored.
            if (isNeedXiong)
            {
                JinxBlaBlaBla.ChangeDuiHuanName("BeerName");
            }
            else
            {
                await JinxBlaBlaBla.ChangeEquipment(modelInfo);
                JinxBlaBlaBla.ChangeDuiHuanName(DuiHuaName);
            }            
            JinxCommonPopup.JuhuaHide();
            JinxBlaBlaBla.ShowBlaBlaBla_LocalizedKey(temXiaoBaiInfo.LocKey, temXiaoBaiInfo.printTime, isNeedXiong);
        }
        else if(temXiaoBaiInfo.StepType== XiaoBaiStepType.action)
        {
            // Action steps show nothing: only onFinish runs, and finishPage and onClick go unused.
            // Any other StepType does nothing once the step is recorded.
            onFinish?.Invoke();
        }
    }

    public static bool ElmeTiaisWan(ElmeTiaXiaoBaiModule GuideModule)
    {
        // Not gated by isOpenNewXiaoBai, unlike the two setters below.
        return ElmeTiaNeiHan.GetXiaoBaiAllWan(GuideModule);
    }
    public static void SetElmeTiaOver(ElmeTiaXiaoBaiModule GuideModule)
    {
        if (!ElmeTiaNeiHan.isOpenNewXiaoBai)
        {
            return;
        }
        ElmeTiaNeiHan.SetXiaoBaiAllWan(GuideModule);
    }
    public static void SetElmeTiaRestart(ElmeTiaXiaoBaiModule GuideModule)
    {
        if (!ElmeTiaNeiHan.isOpenNewXiaoBai)
        {
            return;
        }
        ElmeTiaNeiHan.SetXiaoBaiRestart(GuideModule);
    }
}
