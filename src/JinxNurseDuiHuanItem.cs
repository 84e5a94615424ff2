/*
 * Shows one reward row: whether it is locked, owned or open, the four item counts it needs with a
 * tint for each, and which of two get buttons is active. A caller hands over the row's
 * JinxNurseDuiHuanItemInfo and two callbacks through SetGetItCallBack, then sets the display
 * through SetItemZhuangtai, SetlockInfo and SetUnlockAndNotGetInfo. ClickGetIT passes the row to
 * the first callback along with GetItChangeBth, which switches the row to owned and fires the
 * reward callback once. JinxNurseDuiHuanItemInfo re-checks two of its properties against a stored
 * MD5Ex.encrypt string on every read, and NurseDuiHuanItemIndexComparer puts the highest
 * UnlockOrder first.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class JinxNurseDuiHuanItem : MonoBehaviour {
    [SerializeField] UILabel LabTiaoJianl;
    [SerializeField] UILabel LabTiaoJian2;
    [SerializeField] UILabel LabTiaoJian3;
    [SerializeField] UILabel LabTiaoJian4;
    [SerializeField] UISprite SpriTiaoJianlName;
    [SerializeField] UISprite SpriTiaoJian2Name;
    [SerializeField] UISprite SpriTiaoJian3Name;
    [SerializeField] UISprite SpriTiaoJian4Name;
    [SerializeField] UISprite SpriteItemTypeIcon;
    [SerializeField] UISprite SpriteItemTypeShardowIcon;

    [SerializeField] GameObject GobjLock;
    [SerializeField] GameObject GobjGot;
    [SerializeField] GameObject GobjUnlock;

    [SerializeField] GameObject GobjNewTips;

    [SerializeField] GameObject GobjUnlockTiaoJianList;
    [SerializeField] GameObject GobjLOCKICON;
    [SerializeField] GameObject CanGetButton;
    [SerializeField] GameObject UnGetButton;


    /// <summary>
    /// Horizontal step, in local units, that the lock icon moves left for each hidden condition
    /// child in SetlockInfo.
    /// </summary>
    float JiesuoTiaojianICONjianJu = 45;

    /// <summary>
    /// Receives the row info and a completion action (GetItChangeBth), and decides whether and when
    /// to run that action.
    /// </summary>
    Action<JinxNurseDuiHuanItemInfo, Action> ClickGetItCallBack;
    Action<JinxNurseDuiHuanItemInfo> GetRewardCallBack;


    JinxNurseDuiHuanItemInfo ItemDuiHuanInfo;

    /// <summary>
    /// Fetched from the factory again on each access rather than cached in a field.
    /// </summary>
    private NurseShopDataService nurseShopDataService => JinxServiceFactory.SharedJinxServiceFactory().GetNurseShopDataService();

    /// <summary>
    /// Until this is called, ClickGetIT does nothing, because both callbacks are null.
    /// </summary>
    public void SetGetItCallBack(JinxNurseDuiHuanItemInfo _Temp,Action<JinxNurseDuiHuanItemInfo, Action> _CallBack, Action<JinxNurseDuiHuanItemInfo> _GetRewardCallBack)
    {
        this.ClickGetItCallBack = _CallBack;
        this.GetRewardCallBack = _GetRewardCallBack;
        this.ItemDuiHuanInfo = _Temp;
    }


    /// <summary>
    /// The lock flag takes precedence: with lcok true only GobjLock shows, whatever RewardIsOwn is;
    /// otherwise GobjGot shows if owned, else GobjUnlock. Each null object is skipped.
    /// </summary>
    public void SetItemZhuangtai(bool lcok,bool RewardIsOwn)
    {
        if (GobjUnlock != null)
        {
            GobjUnlock.SetActive(!lcok && !RewardIsOwn);
        }

        if (GobjLock != null)
        {
            GobjLock.SetActive(lcok);
        }

        if (GobjGot != null)
        {
            GobjGot.SetActive(!lcok && RewardIsOwn);
        }
    }


    /// <summary>
    /// Each of the four requirements passes through FaLaoHuHang.JieFaLaoZheng, as does the player's
    /// current count, and the two results are compared with &gt;=, so an exactly equal count counts
    /// as enough. The label shows the required amount, and the sprite gets the enough or not-enough
    /// tint.
    /// </summary>
    public void SetUnlockAndNotGetInfo(JinxNurseDuiHuanItemInfo _Temp)
    {

        int NeedLanYao = FaLaoHuHang.JieFaLaoZheng(_Temp.NeedLanYao);
        bool lanyaoEnough = FaLaoHuHang.JieFaLaoZheng( nurseShopDataService.GetNurseLanYaoCount()) >= NeedLanYao;
        SetLanYaoLabel(NeedLanYao.ToString());
        SetLanYaoBG(lanyaoEnough);

        int NeedHongYao = FaLaoHuHang.JieFaLaoZheng(_Temp.NeedHongYao);
        bool hongyaoEnough = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseHongYaoCount()) >= NeedHongYao;
        SetHongYaoLabel(NeedHongYao.ToString());
        SetHongYaoBG(hongyaoEnough);

        int NeedLanHongYao = FaLaoHuHang.JieFaLaoZheng(_Temp.NeedLanHongYao);
        bool lanhongEnough = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseLanHongCount()) >= NeedLanHongYao;
        SetLanHongYaoLabel(NeedLanHongYao.ToString());
        SetLanHongYaoBG(lanhongEnough);


        int NeedJinYao = FaLaoHuHang.JieFaLaoZheng(_Temp.NeedJinYao);
        bool jinyaoEnough = FaLaoHuHang.JieFaLaoZheng(nurseShopDataService.GetNurseJinYaoCount()) >= NeedJinYao;
        SetJinYaoLabel(NeedJinYao.ToString());
        SetJinYaoBG(jinyaoEnough);



        // The active get button is chosen only when all four counts are enough; one short count
        // selects the other button.
        bool IsCanChange = jinyaoEnough && lanhongEnough && hongyaoEnough && lanyaoEnough;
        SetGetITBthColor(IsCanChange);
    }


    /// <summary>
    /// Children with index below JiesuoOrder are shown and the rest hidden. Example with 5 children
    /// and JiesuoOrder 3: children 0 to 2 show, 3 and 4 hide, and the lock icon x is 239 - (5 - 3)
    /// * 45 = 149.
    /// </summary>
    public void SetlockInfo(int JiesuoOrder)
    {
        Vector3 BthStartPos = new Vector3(239, 0, 0);
        for (int i = 0; i < GobjUnlockTiaoJianList.transform.childCount; i++)
        {

            if (i < JiesuoOrder)
            {
                GobjUnlockTiaoJianList.transform.GetChild(i).gameObject.SetActive(true);

                // For each shown child, its first sub-object shows when the reward whose
                // UnlockOrder equals i is owned, and its second sub-object shows otherwise.
                GobjUnlockTiaoJianList.transform.GetChild(i).GetChild(0).gameObject.SetActive(GetItemiSOwn(i));
                GobjUnlockTiaoJianList.transform.GetChild(i).GetChild(1).gameObject.SetActive(!GetItemiSOwn(i));
            }
            else
            {
                GobjUnlockTiaoJianList.transform.GetChild(i).gameObject.SetActive(false);
            }

        }


        GobjLOCKICON.transform.localPosition = new Vector3(BthStartPos.x - (GobjUnlockTiaoJianList.transform.childCount - JiesuoOrder) * JiesuoTiaojianICONjianJu, BthStartPos.y, BthStartPos.z);

        this.SetItemICON(JiesuoOrder);
    }


    public void SetNewTipsNeedShow(bool isCollected)
    {
        GobjNewTips.SetActive(isCollected);
    }


    /// <summary>
    /// Shows a popup whose text is looked up by key from the language data.
    /// </summary>
    void ClickUnlockItme()
    {
        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("NURSE_COLLECT_PART_TIPS"));
    }


    void ClickGetIT()
    {
        if (this.ClickGetItCallBack != null)
        {
            this.ClickGetItCallBack(this.ItemDuiHuanInfo, GetItChangeBth);
        }

    }


    /// <summary>
    /// The reward callback is cleared after it runs, so a second completion only refreshes the
    /// state; ClickGetItCallBack is kept, so later clicks are still forwarded.
    /// </summary>
    void GetItChangeBth()
    {
        this.SetItemZhuangtai(false, true);
        if (this.GetRewardCallBack != null)
        {
            this.GetRewardCallBack(this.ItemDuiHuanInfo);
            this.GetRewardCallBack = null;
        }
    }

    void SetLanYaoLabel(String LabelName)
    {
        this.SetUILabelText(LabTiaoJianl, LabelName);
    }


    void SetLanYaoBG(bool isEnough)
    {
        SetYaoWanBg(SpriTiaoJianlName, isEnough);
    }


    void SetHongYaoLabel(String LabelName)
    {
        SetUILabelText(LabTiaoJian2, LabelName);
    }


    void SetHongYaoBG(bool isEnough)
    {
        SetYaoWanBg(SpriTiaoJian2Name, isEnough);
    }


    void SetLanHongYaoLabel(String LabelName)
    {
        SetUILabelText(LabTiaoJian3, LabelName);
        
    }


    void SetLanHongYaoBG(bool isEnough)
    {
        SetYaoWanBg(SpriTiaoJian3Name, isEnough);
    }

    void SetJinYaoLabel(String LabelName)
    {
        SetUILabelText(LabTiaoJian4, LabelName);
    }

    void SetJinYaoBG(bool isEnough)
    {
        SetYaoWanBg(SpriTiaoJian4Name, isEnough);
    }

    void SetUILabelText(UILabel _NeedSetLabel, String LabelName)
    {
        if (_NeedSetLabel != null)
        {
            _NeedSetLabel.text = LabelName;
        }
    }

    /// <summary>
    /// Enough gives an opaque tint; not enough gives a different tint at alpha 128 of 255, about
    /// half transparent.
    /// </summary>
    void SetYaoWanBg(UISprite _NeedSetSpr, bool isEnough)
    {
        Color NoenoughColor = new Color32(98, 144, 255, 128);
        Color EnoughColor = new Color32(255, 108, 169, 255);

        Color UseColor = NoenoughColor;
        if (isEnough)
        {
            UseColor = EnoughColor;
        }

        this.SetUISpringColor(_NeedSetSpr, UseColor);
    }


    void SetUISpringSprName(UISprite _NeedSetSpr, String SprName)
    {
        if (_NeedSetSpr != null)
        {
            _NeedSetSpr.spriteName = SprName;
        }
    }


    void SetUISpringColor(UISprite _NeedSetSpr, Color SprColor)
    {
        if (_NeedSetSpr != null)
        {
            _NeedSetSpr.color = SprColor;
        }
    }

    /// <summary>
    /// Orders 0 to 5 each set the same sprite name on the icon and its shadow; any other value
    /// leaves both sprites unchanged.
    /// </summary>
    private void SetItemICON(int Order)
    {
        switch (Order)
        {
            case 5:
                SpriteItemTypeIcon.spriteName= "a1-wuqi";
                SpriteItemTypeShardowIcon.spriteName = "a1-wuqi";
                break;

            case 4:
                SpriteItemTypeIcon.spriteName = "a1-maozi";
                SpriteItemTypeShardowIcon.spriteName = "a1-maozi";
                break;

            case 3:
                SpriteItemTypeIcon.spriteName = "a1-yifu";
                SpriteItemTypeShardowIcon.spriteName = "a1-yifu";
                break;

            case 2:
                SpriteItemTypeIcon.spriteName = "a1-kuzi";
                SpriteItemTypeShardowIcon.spriteName = "a1-kuzi";
                break;

            case 1:
                SpriteItemTypeIcon.spriteName = "a1-shou";
                SpriteItemTypeShardowIcon.spriteName = "a1-shou";
                break;

            case 0:
                SpriteItemTypeIcon.spriteName = "a1-xiezi";
                SpriteItemTypeShardowIcon.spriteName = "a1-xiezi";
                break;

           
        }
    }


    /// <summary>
    /// Does a linear search of the configured list and uses the first entry with a matching
    /// UnlockOrder. If no entry matches, it returns false, which the lock view shows as not owned.
    /// </summary>
    bool GetItemiSOwn(int order)
    {
        var temp = SingleTon<JinxNurseConfigService>.ShareSingleTon.GetNurseDuiHuanList();
        for (int i = 0; i < temp.Count; i++)
        {
            if (temp[i].UnlockOrder == order)
            {

                return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetRewardIsOwn(temp[i].ID);
            }
        }


        return false;

    }

    /// <summary>
    /// Exactly one of the two buttons is active afterwards.
    /// </summary>
    void SetGetITBthColor(bool isCanChange)
    {

        if (!isCanChange)
        {
            CanGetButton.SetActive(false);
            UnGetButton.SetActive(true);
        }
        else
        {
            CanGetButton.SetActive(true);
            UnGetButton.SetActive(false);

        }
    }


}

/// <summary>
/// Plain data for one row. ID and UnlockOrder keep a companion string that is set together with the
/// value.
/// </summary>
public class JinxNurseDuiHuanItemInfo
{
    private String _ID;
    public String ID
    {
        get
        {
            // Recomputes the string from the stored value and throws if it no longer matches the
            // one saved by the setter, so any read after the backing field changes outside the
            // setter fails.
            if (!this._md5_ID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(this._ID)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return this._ID;
        }
        set
        {
            this._ID = value;
            this._md5_ID = Core.Kernel.Cipher.MD5Ex.encrypt(this._ID);
        }
    }
    private String _md5_ID = "";





    public JinxReward NurseDuiHuanReward;

    public String NeedLanYao;
    public String NeedHongYao;
    public String NeedJinYao;
    public String NeedLanHongYao;
    private int _UnlockOrder;
    public int UnlockOrder
    {
        get
        {
            // Same check as ID, applied to the int value.
            if (!this._md5_UnlockOrder.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(this._UnlockOrder)))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            return this._UnlockOrder;
        }
        set
        {
            this._UnlockOrder = value;
            this._md5_UnlockOrder = Core.Kernel.Cipher.MD5Ex.encrypt(this._UnlockOrder);
        }
    }
    private String _md5_UnlockOrder = "";
    public Vector3 RewardLocalPos;
    public Vector3 RewardLocalRot;
    public Vector3 RewardLocalScale;

    public String UnlockDescribe;
}


public class NurseDuiHuanItemIndexComparer : IComparer<JinxNurseDuiHuanItemInfo>
{
    /// <summary>
    /// Arguments are swapped to sort in descending order: for x = 5 and y = 2, 2.CompareTo(5) is
    /// negative, so the row with order 5 comes first.
    /// </summary>
    public int Compare(JinxNurseDuiHuanItemInfo x, JinxNurseDuiHuanItemInfo y)
    {
        return y.UnlockOrder.CompareTo(x.UnlockOrder);
    }
}
