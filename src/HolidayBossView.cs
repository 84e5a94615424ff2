/*
 * A Unity view for the boss battle screen that turns data handed in by a caller into widget
 * states: health bar and text, element icon, boss count, level, name, reward items and assorted
 * toggles. Each public method writes only its own serialized widgets, so callers may use them in
 * any order. The boss count is split into two digits, each shown as a character from a fixed
 * numeral string. SetRewardUI and ShowGobjSuperGift share one gift icon: the first toggles its
 * parent, the second its child.
 */
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

public class HolidayBossView : ViewBase {

    [SerializeField] private UISlider sliHp;
    [SerializeField] private UILabel labHp;
    [SerializeField] private UILabel labNum;
    [SerializeField] private UILabel labBgNum_Tens;
    [SerializeField] private UILabel labBgNum_Digits;
    [SerializeField] private UnityEngine.GameObject gobjWind;
    [SerializeField] private UnityEngine.GameObject gobjFire;
    [SerializeField] private UnityEngine.GameObject gobjWater;
    [SerializeField] private UnityEngine.GameObject gobjNone;
    [SerializeField] private UILabel labBossName;
    [SerializeField] private JinxRewardUIBase RewardUI;
    [SerializeField] private GameObject XunHuanUI;
    [SerializeField] private GameObject GobjBigRewardBG;
    [SerializeField] private GameObject GobjSmallRewardBG;

    [SerializeField] private JinxRewardUIBase BigRewardUI;//右侧大奖品 特定关卡出现
    [SerializeField] private GameObject GobjBigRewardParent;
    [SerializeField] private GameObject GobjBigRewardGou;//已领取
    [SerializeField] private UILabel LabBigRewardLevel;
    [SerializeField] private GameObject RewardUIGuang;
    [SerializeField] private List<UIWidget> bossBgYunList;
    [SerializeField] private UITexture ChangJingDown;

    [SerializeField] private GameObject gobjGift;//红包关键字
    [SerializeField] private GameObject gobjSuperGift;
    [SerializeField] private GameObject gobjSuperGiftChild;
    [SerializeField] private GameObject gobjGetAll;
    
    [SerializeField] private UISprite sprSliderForeground;//血量背景条黄色部分
    [SerializeField] private UISprite sprSliderForegroundBg;//血量背景条
    [SerializeField] private TweenColor BooldSliderForegroundTweenColor;
    
    [SerializeField] private GameObject QuickAttackToggle;
    [SerializeField] private GameObject QuickAttackToggleButton;
    [SerializeField] private GameObject QuickAttackToggleRedPoint;
    
    
    [SerializeField] private UnityEngine.Transform toolListParent;

    [SerializeField] private GameObject ChangeButton;

    public Transform NianShouPaPa;
    public Transform AttackPrePaPa;
    /// <summary>
    /// Indexed by digit value, so the character at index n is the numeral shown for n (0 to 9).
    /// </summary>
    private const string chineseNum = "零壹贰叁肆伍陆柒捌玖";
    /// <summary>
    /// Each icon is shown only when the property matches it. A value matching none of the four
    /// hides all of them.
    /// </summary>
    public void SetBossPropertyUIView(BossProperty property)
    {
        gobjWind.SetActiveEx(property == BossProperty.Wood);
        gobjFire.SetActiveEx(property == BossProperty.Fire);
        gobjWater.SetActiveEx(property == BossProperty.Water);
        gobjNone.SetActiveEx(property == BossProperty.Xuan);
    }

    public void SetLabBossHp(string value)
    {
        labHp.SetTextEx(value);
    }

    public void SetSliBossHp(float value)
    {
        sliHp.SetValueEx(value);
    }

    /// <summary>
    /// Counts up to 99 are split into tens and units, e.g. 47 gives 4 and 7, and 5 gives 0 and 5.
    /// Anything above 99 replaces both digits with two fixed characters.
    /// </summary>
    public void SetBossNum(int num)
    {       
        if (num > 99)
        {
            labBgNum_Tens.SetTextEx("无");
            labBgNum_Digits.SetTextEx("限");
        }
        else
        {
            labBgNum_Tens.SetTextEx(GetNumString((num / 10)));
            labBgNum_Digits.SetTextEx(GetNumString((num % 10)));
        }
    }

    public void SetKillLevel(int level)
    {
        labNum.SetTextEx(string.Format("Lv.{0}", level));
    }
    
    /// <summary>
    /// Expects a single digit. Values above 9 are logged and drawn as 0. With isChinese false the
    /// number is returned through ToStringEX instead of the numeral string.
    /// </summary>
    private string GetNumString(int num, bool isChinese = true)
    {
        if (num > 9)
        {
            Debug.LogError("怎么传入的值大于9了==="+num);
            num = 0;
        }

        if (!isChinese)
        {
            return num.ToStringEX();
        }
        
        return chineseNum[num].ToString();
    }


    public void SetBossName(string text)
    {
        labBossName.SetTextEx(text);
    }

    /// <summary>
    /// A null reward hides only the item widget; the background and gift toggles below still follow
    /// iSBig. The big background and the small background with its gift parent are always in
    /// opposite states.
    /// </summary>
    public void SetRewardUI(JinxReward reward,bool iSBig)
    {
        if (reward == null)
        {
            RewardUI.SetActiveEx(false);
        }
        else
        {
            RewardUI.SetRewardItem(reward,false,false);
            RewardUI.SetActiveEx(true);
        }
        gobjSuperGift.SetActiveEx(!iSBig);//左下角红包按钮
        GobjBigRewardBG.SetActiveEx(iSBig);//怪物旁边的红包按钮
        GobjSmallRewardBG.SetActiveEx(!iSBig);
    }

    /// <summary>
    /// A null reward hides the right-side item, and otherwise it is filled before being shown, like
    /// the smaller reward.
    /// </summary>
    public void SetBigRewardUI(JinxReward reward)
    {
        if (reward == null)
        {
            BigRewardUI.SetActiveEx(false);
        }
        else
        {
            BigRewardUI.SetRewardItem(reward,false,false);
            BigRewardUI.SetActiveEx(true);
        }
    }

    public void SetBigRewardIsGot(bool isGot)
    {
        GobjBigRewardGou.SetActiveEx(isGot);
    }
      
    
    public void SetBigRewardLevel(int Level)
    {
        LabBigRewardLevel.SetTextEx($"LV.{Level}");
    }
    public void ShowRewardGuang(bool show)
    {
        RewardUIGuang.SetActiveEx(show);
    }


    /// <summary>
    /// Skipped when no texture is assigned. NGUI's alpha setter writes the colour's alpha channel,
    /// so setting alpha after color makes the alpha argument replace the alpha in color.
    /// </summary>
    public void SetChangJingDownAlpha(Color32 color, float alpha)
    {
        if (ChangJingDown != null)
        {
            ChangJingDown.color = color;
            ChangJingDown.alpha = alpha;
        }
    }
    
    public void ShowGobjGift(bool show)
    {
        gobjGift.SetActiveEx(show);
    }

    public void ShowXunHuanUI(bool show)
    {
        XunHuanUI.SetActiveEx(show);
    }

    /// <summary>
    /// Toggles only the child. The parent is controlled by SetRewardUI, so the icon appears only
    /// when both are active.
    /// </summary>
    public void ShowGobjSuperGift(bool show)
    {
        gobjSuperGiftChild.SetActiveEx(show);
    }
    
    public void ShowGobjGetAll(bool show)
    {
        gobjGetAll.SetActiveEx(show);
    }
    
    /// <summary>
    /// The second argument of SetColorEx is passed as false.
    /// </summary>
    public void SetSliderForegroundColor(Color color)
    {
        sprSliderForeground.SetColorEx(color, false);
    }

    public void EnableBooldSliderForegroundTweenColor(bool enable)
    {
        BooldSliderForegroundTweenColor.SetEnabledEx(enable);
    }
    
    /// <summary>
    /// Both the yellow fill and its background bar get the same width so they stay the same length.
    /// </summary>
    public void SetSliderForegroundWidth(int width)
    {
        sprSliderForeground.width = width;
        sprSliderForegroundBg.width = width;
    }
    
    public void ShowQuickAttackToggle(bool show)
    {
        QuickAttackToggle.SetActiveEx(show);
    }
    public void ShowQuickAttackToggleButton(bool show)
    {
        QuickAttackToggleButton.SetActiveEx(show);
    }
    public void ShowQuickAttackToggleRedPoint(bool show)
    {
        QuickAttackToggleRedPoint.SetActiveEx(show);
    }
    
    /// <summary>
    /// Exposed so callers can parent tool entries under this transform.
    /// </summary>
    public Transform ListParent => toolListParent;

    public void ShowChangeButton(bool show)
    {
        ChangeButton.SetActiveEx(show);
    }
}
