/*
 * Shows a single timed buff with its icon, localized name, two progress sliders and a countdown
 * label. SetBuffData fills these in and starts the timer. Update lowers the remaining time each
 * frame, redraws both sliders and the label, and calls EndBuff in the frame the time reaches zero.
 */
using System;
using BrireRel;
using UnityEngine;

public class GameBuffModeBuffUIManager : MonoBehaviour
{
    [SerializeField]
    private UISprite SpritBuffIcon;
    [SerializeField]
    private UILabel LabBuffName;
    [SerializeField]
    private UILabel labDaoJiShi;
    [SerializeField]
    private UISlider SliderJinDu1;
    [SerializeField]
    private UISlider SliderJinDu2;
    
    private float MaxDaoJiShiTimes = 0;
    private float curLeftTime = 0;
    private bool isStartDaoJiShi = false;
    private Action ActionCallBack;

    public void SetBuffData(BuffType buffType, float PTotleTime, Action callBack)
    {
        GoodsInfo buffInfo = SingleTon<BuffDataService>.ShareSingleTon.GetBuffGoodInfo(buffType);
        SpritBuffIcon.spriteName = buffInfo.spriteName;
        LabBuffName.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(buffInfo.localizedName); 

        labDaoJiShi.SetTextEx(PTotleTime);
        MaxDaoJiShiTimes = PTotleTime;
        curLeftTime = PTotleTime;

        SliderJinDu1.value = 1;
        SliderJinDu2.value = 1;
        isStartDaoJiShi = true;
        ActionCallBack = callBack;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStartDaoJiShi)
        {
            curLeftTime -= Time.deltaTime;
            // Time is clamped at 0 and the timer stopped, so the final frame draws empty sliders
            // and "0.00" before EndBuff runs.
            if (curLeftTime <= 0)
            {
                curLeftTime = 0;
                isStartDaoJiShi = false;
            }

            RefreshSlider();
            RefreshLabelText();

            if (!isStartDaoJiShi)
            {
                EndBuff();
            }
        }
    }

    /// <summary>
    /// 刷新进度条
    /// </summary>
    private void RefreshSlider()
    {
        // Both sliders show remaining time over starting time: 2.5 s left of 10 s gives 0.25.
        var CurValue = curLeftTime * 1f / MaxDaoJiShiTimes;
        SliderJinDu1.value = CurValue;
        SliderJinDu2.value = CurValue;
    }

    /// <summary>
    /// 刷新倒计时文字
    /// </summary>
    private void RefreshLabelText()
    {
        labDaoJiShi.text = curLeftTime.ToString("f2");
    }

    /// <summary>
    /// 结束buff
    /// </summary>
    public void EndBuff()
    {
        ActionCallBack?.Invoke();
        // Clearing the callback means it fires at most once per SetBuffData, even if EndBuff is
        // also called from outside.
        ActionCallBack = null;
    }

    /// <summary>
    /// 显示buff界面
    /// </summary>
    public void ShowBuffUI()
    {
        // Only reactivates the object while time remains; this method never deactivates it.
        if (curLeftTime > 0)
        {
            gameObject.SetActive(true);
        }
    }
}
