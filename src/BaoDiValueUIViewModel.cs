/*
 * Generic base for the value view models: it fixes the slider maximum at 50 and gives subclasses
 * the HeiDongDataManager, fetched from the shared factory on every access.
 */
using UnityEngine;
using BrireRel;

public class BaoDiValueUIViewModel<T> : ViewModeBase<T> where T : BaoDiValueUIView
{
    protected const int mMax = 50;

    protected HeiDongDataManager dataManager
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetHeiDongDataManager();
        }
    }
}
