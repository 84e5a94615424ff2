/*
 * Keeps a static reference to this component and opens sign-in windows as children of its
 * transform. ShowNewQianDao always loads its window. ShowEquipQianDao first asks the equip sign
 * manager whether signing is available, and shows a tip instead when it is not. After a window
 * loads, the show callback runs, the close and CG callbacks are passed on, and the window is
 * shown.
 */
using BrireRel;
using UnityEngine;

public class ShouYeTanChuang : MonoBehaviour
{
    private static ShouYeTanChuang instance;

    public static ShouYeTanChuang GetInstance()
    {
        return instance;
    }

    private void Awake()
    {
        // GetInstance returns null until some Awake has run, and the most recent Awake replaces
        // the reference.
        instance = this.gameObject.GetComponent<ShouYeTanChuang>();
    }

    public void ShowNewQianDao(System.Action onShowWindow ,  System.Action onCloseWindow,System.Action qianDaoCG = null)
    {
        ViewBaseEx.AddChildEx<SSQDWindowUIViewMode>(transform, "UI/EN_CN/EN/##FengMoQianDao",
        (window) =>
        {
            onShowWindow?.Invoke();
            window.SetCloseWindowCallBack(onCloseWindow);
            window.SetQianDaoCGCallBack(qianDaoCG);
            window.ShowView(true);
        }, false);
    }
    
    public void ShowEquipQianDao(System.Action onShowWindow ,  System.Action onCloseWindow,System.Action qianDaoCG = null)
    {
        var manager = JinxServiceFactory.SharedJinxServiceFactory().GetEquipSignManager();
        // When signing is unavailable, only a tip appears and no window loads.
        if(!manager.IsEquipSignAvailable())
        {
            ShowEquipSignUnavailableTip(manager);
            return;
        }

        ViewBaseEx.AddChildEx<EquipQDWindowUIViewMode>(transform, "UI/EN_CN/EN/EquipQianDao",
            (window) =>
            {
                // Activation is tried after the window loads and before the show callback.
                manager.TryActivateOnFirstOpen();

                onShowWindow?.Invoke();
                window.SetCloseWindowCallBack(onCloseWindow);
                window.SetQianDaoCGCallBack(qianDaoCG);
                window.ShowView(true);
            }, false);
    }

    private static void ShowEquipSignUnavailableTip(EquipQDManager manager)
    {
        // Before the event starts, the tip is the localized opening-time text followed by the
        // start time; otherwise it is a fixed closed message.
        if (manager.IsNotStartActiveEvent())
        {
            var tips = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("HolidayEventOpenTime");
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(tips + manager.StartActiveTime());
        } 
        else
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("HolidaySignCloseTips_Christmas");
        }
    }
}
