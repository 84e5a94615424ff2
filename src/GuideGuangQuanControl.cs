/*
 * Puts the UI into a guide freeze in which only the listed buttons respond. Enabling the component
 * sets the static freeze flags on MyButton, UIButtonOffset, UIButtonScale and ScreenshotTool. It
 * also exempts each listed button and its offset and scale components, and disabling it clears all
 * of these again. The enabled state drives everything: OnEnable calls TurnOn and OnDisable calls
 * TurnOff, so Refresh_ButtonList and UnFreeze work by toggling enabled or by calling those two
 * directly.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using UnityEngine;


public class GuideGuangQuanControl:MonoBehaviour
{
    /// <summary>
    /// 可以点击的按钮
    /// </summary>
    [Header("按钮列表，设置可以点击的按钮，为空则冻结功能失效")]
    public List<MyButton> CanUseMyButton;

    /// <summary>
    /// 创建 光圈全控实例
    /// </summary>
    /// <returns></returns>
    public static Task<GuideGuangQuanControl> Create(Transform parent)
    {

        // Loads the UI/GuideQuanQuan resource as a child of parent; the returned task completes
        // with the added component.
        return ViewBaseEx.AddChildEx<GuideGuangQuanControl>(parent, "UI/GuideQuanQuan");
    }

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    /// <summary>
    /// Swaps the exempt list. While enabled, TurnOff first runs with the old list, so its buttons
    /// lose their exemption and the global flags drop before the new list applies. TurnOn then
    /// runs, either through OnEnable or directly.
    /// </summary>
    public void Refresh_ButtonList(List<MyButton> newlist)
    {


        //如果传入列表，则变更使用列表
        if (enabled) TurnOff();
        CanUseMyButton = newlist;

        if (!enabled)
        {
            //如果脚本没有激活，则激活脚本，因为激活将调用冻结处理函数
            enabled = true;
        }
        else
        {
            //如果脚本已经激活，则直接进入激活处理函数
            TurnOn();
        }
    }

    public void Refresh_ButtonList(params MyButton[] newlist)
    {
        List<MyButton> buttonList = newlist.ToList();
        Refresh_ButtonList(buttonList);
    }

    /// <summary>
    /// 解冻函数，外部调用
    /// </summary>
    public void UnFreeze()
    {
        //如果enabled失活，就会触发TunOff内容
        enabled = false;
    }

    private void OnEnable()
    {

        //激活冻结状态
        TurnOn();
    }

    private void OnDisable()
    {
        //失活冻结状态
        TurnOff();
    }
    //启动冻结状态
    private void TurnOn()
    {
        // A null list leaves every flag untouched and skips the audio stop; an empty list sets no
        // freeze but still stops the sound below.
        if (CanUseMyButton == null)
        {
            return;
        }
        if (CanUseMyButton.Count > 0)
        {
            MyButton.isGuideFreeze = true;            
            UIButtonOffset.isFreeze = true;
            UIButtonScale.isFreeze = true;
            ScreenshotTool.SetIsInGuideFreeze(true);
            for (int i = 0; i < CanUseMyButton.Count; i++)
            {
                CanUseMyButton[i].SetOutisFreezyControl(true);
                if (CanUseMyButton[i].transform.GetComponent<UIButtonOffset>() != null)
                {
                    CanUseMyButton[i].transform.GetComponent<UIButtonOffset>().SetOutisFreeze(true);
                }
                if (CanUseMyButton[i].transform.GetComponent<UIButtonScale>() != null)
                {
                    CanUseMyButton[i].transform.GetComponent<UIButtonScale>().SetOutisFreeze(true);
                }
            }
        }
        mAudioService?.StopAudio("SFX_Ding2");
    }

    //用户引导结束解冻状态
    private void TurnOff()
    {
        if (CanUseMyButton == null)
        {
            return;
        }
        // Mirrors TurnOn with false, so it only clears exemptions on the current list; the global
        // flags are static and shared by every instance.
        if (CanUseMyButton.Count > 0)
        {

            MyButton.isGuideFreeze = false;
            UIButtonOffset.isFreeze = false;
            UIButtonScale.isFreeze = false;
            ScreenshotTool.SetIsInGuideFreeze(false);
            for (int i = 0; i < CanUseMyButton.Count; i++)
            {
                CanUseMyButton[i].SetOutisFreezyControl(false);
                if (CanUseMyButton[i].transform.GetComponent<UIButtonOffset>() != null)
                {
                    CanUseMyButton[i].transform.GetComponent<UIButtonOffset>().SetOutisFreeze(false);
                }
                if (CanUseMyButton[i].transform.GetComponent<UIButtonScale>() != null)
                {
                    CanUseMyButton[i].transform.GetComponent<UIButtonScale>().SetOutisFreeze(false);
                }
            }
        }
        
    }
}
