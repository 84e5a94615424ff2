/*
 * Describes one holiday sale as loaded by Newtonsoft.Json: rewards, ids, durations, prefab and
 * audio names, and an optional active window. The two purchase ids are JsonIgnore properties over
 * private fields, so they are set in code. Each setter stores an MD5Ex hash of the value, and each
 * getter recomputes it and throws when the two differ.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using Newtonsoft.Json;

public class JinxMarketHolidaySaleData
{
    public List<JinxReward> NormalReward;

    private string _md5_purchaseID = "";

    [JsonIgnore]
    public string PurchaseID
    {
        get
        {
            if (!_md5_purchaseID.Equals(MD5Ex.encrypt(_purchaseID))) throw new Exception("== memory is changed,内存被修改了 ==");
            return _purchaseID;
        }
        set
        {
            _purchaseID = value;
            _md5_purchaseID = MD5Ex.encrypt(_purchaseID);
        }
    }

    private string _md5_YuanJiapurchaseID = "";

    [JsonIgnore]
    public string YuanJiaPurchaseID
    {
        get
        {
            if (!_md5_YuanJiapurchaseID.Equals(MD5Ex.encrypt(_YuanJiapurchaseID))) throw new Exception("== memory is changed,内存被修改了 ==");
            return _YuanJiapurchaseID;
        }
        set
        {
            _YuanJiapurchaseID = value;
            _md5_YuanJiapurchaseID = MD5Ex.encrypt(_YuanJiapurchaseID);
        }
    }

    public string SaleID;
    // 内购项的 StoreID
    private string _purchaseID;
    private string _YuanJiapurchaseID;
    public int YouHuiDays;
    public int SaleDays;
    // BGM类型
    public string AudioName;
    public string PerfeabName;
    public string HomePerfeabName;

    /// <summary>
    /// Null means no bound on that side, which is how AutoPopup in the home button treats it.
    /// </summary>
    public DateTime? StartActiveTime;
    public DateTime? EndActiveTime;
    public bool isPossibleExceedEndTime;
    public bool CanRefreshStartTime;
    public string Icon;
}
