/*
 * One exchange row. SetItem binds a HuoWenDuiHuanConfig, resets the chosen times to 1, shows how
 * many exchanges are left and sets the reward icon. The chosen times live in WillDuiHuanTimes,
 * whose setter also rewrites the times, cost and reward labels. The stored value is XORed with a
 * random key and checked against an MD5 on every read. Confirm and increase clicks go to callbacks
 * from the owning page, while decrease is handled here.
 */
using System;
using Core.Kernel.Cipher;
using BrireRel;
using UnityEngine;

public class HuoWen_DuiHuanItem : MonoBehaviour
{
    [SerializeField] UISprite RewardType;
    [SerializeField] UILabel RewardCount;
    [SerializeField] UILabel DuiHuanCost;
    [SerializeField] GameObject DuiHuanBtn;
    [SerializeField] GameObject Done;


    [HideInInspector] public HuoWenDuiHuanConfig mConfig;

    /// <summary>
    /// 跳过数据修改
    /// </summary>
    private string _md5_WillDuiHuanTimes = "";

    #region -- 最大可兑换次数 --
    [SerializeField] private GameObject gobjUnlimited;
    [SerializeField] private UILabel labLimited;
    #endregion

    #region -- 只兑换次数 --
    /// <summary>
    /// 跳过数据修改计算
    /// </summary>
    private int mWillDuiHuanTimes;
    private int mWillDuiHuanTimesKey;
    /// <summary>
    /// Cost of the chosen times, e.g. DuiHuanCost 20 with 3 times gives 60; it goes through the
    /// checked getter.
    /// </summary>
    public int mCurDuiHuanCost => mConfig.DuiHuanCost * WillDuiHuanTimes;
    public int WillDuiHuanTimes
    {
        get
        {
            // Throws if the stored field no longer matches the hash taken when it was last set.
            if (!_md5_WillDuiHuanTimes.Equals(MD5Ex.encrypt(mWillDuiHuanTimes)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return mWillDuiHuanTimes ^ mWillDuiHuanTimesKey;
        }
        set
        {
            // Values below 1 become 1, so decreasing from 1 stays at 1.
            if (value < 1) { value = 1; }
            if (mWillDuiHuanTimes != value)
            {
                SetWillDuiHuanTimes(value);
                // Labels use the plain value, e.g. 3 times with cost 20 and a reward count of 5
                // shows 60 and 15.
                SetDuiHuanCost(mConfig.DuiHuanCost * value);
                SetItemCount(mConfig.DuiHuanReward.rewardCount * value);

                // A new key from 0 to 65534 is drawn on each change (the int Range excludes its
                // max); e.g. value 3 with key 5 stores 6, and reading gives 6 ^ 5 = 3.
                mWillDuiHuanTimesKey = UnityEngine.Random.Range(0, 65535);
                mWillDuiHuanTimes = value ^ mWillDuiHuanTimesKey;
                _md5_WillDuiHuanTimes = MD5Ex.encrypt(mWillDuiHuanTimes);
            }
        }
    }
    [SerializeField] private UILabel labWillDuiHuanTimes;
    #endregion

    private Action<HuoWen_DuiHuanItem> mOnClickCallBack;
    private Action<HuoWen_DuiHuanItem> OnClickAddDuiHuanTimes;

    public void SetItem(HuoWenDuiHuanConfig Config, int yiDuiHuan, Action<HuoWen_DuiHuanItem> OnClickCallBack,
        Action<HuoWen_DuiHuanItem> OnClickAddDuiHuanTimes)
    {
        mConfig = Config;
        mOnClickCallBack = OnClickCallBack;
        this.OnClickAddDuiHuanTimes = OnClickAddDuiHuanTimes;
        WillDuiHuanTimes = 1;
        RefreshDuiHuanTimes(yiDuiHuan);

        SetItmeSprite(Config.DuiHuanReward.rewardType);
    }

    private void SetItmeSprite(string goodsName)
    {
        RewardType.spriteName_UIAtlas(goodsName);
    }

    private void SetItemCount(int count)
    {
        RewardCount.SetTextEx(count);
    }

    private void SetDuiHuanCost(int cost)
    {
        DuiHuanCost.SetTextEx(cost);
    }

    private void SetWillDuiHuanTimes(int times)
    {
        labWillDuiHuanTimes.SetTextEx(times);
    }

    private void ClickDuiHuan()
    {
        //检查兑换需求
        mOnClickCallBack?.Invoke(this);
    }

    /// <summary>
    /// 刷新兑换次数的显示
    /// </summary>
    public void RefreshDuiHuanTimes(int yiDuiHuan)
    {
        // A negative MaxDuiHuanTimes means no limit: the unlimited marker and the button stay on.
        if (mConfig.MaxDuiHuanTimes < 0)
        {
            gobjUnlimited.SetActiveEx(true);
            DuiHuanBtn.SetActiveEx(true);
            Done.SetActiveEx(false);
            labLimited.SetActiveEx(false);
        }
        else
        {
            // E.g. a max of 5 with 3 done leaves 2, shown as "2/5"; at 0 or below the button hides
            // and Done shows.
            int duihuanLeft = mConfig.MaxDuiHuanTimes - yiDuiHuan;
            gobjUnlimited.SetActiveEx(false);
            DuiHuanBtn.SetActiveEx(duihuanLeft > 0);
            Done.SetActiveEx(duihuanLeft <= 0);
            labLimited.SetTextEx(duihuanLeft.ToString() + "/" + mConfig.MaxDuiHuanTimes.ToString(), duihuanLeft > 0);
            // The chosen times is lowered to what is left, e.g. 4 chosen with 2 left becomes 2;
            // when nothing is left it stays as it is.
            if (duihuanLeft > 0 && WillDuiHuanTimes > duihuanLeft)
            {
                WillDuiHuanTimes = duihuanLeft;
            }
        }
    }

    private void AddDuiHuanTimes()
    {
        OnClickAddDuiHuanTimes?.Invoke(this);
    }

    private void CuteDuiHuanTimes()
    {
        // Goes through the setter, so the labels update and the value never drops below 1.
        WillDuiHuanTimes--;
    }
}
