/*
 * Keeps a local list of purchase records keyed by item id, stored as one JSON array under a single
 * PlayerPrefs key. BuyRecordsOpt is a lazily created singleton whose dictionary is the working
 * copy. init fills it from storage. NewRecord and RemoveBy change it and, by default, call Save,
 * which rewrites the whole array from the dictionary's values. GetBy and CheckBuyItem only read
 * the dictionary, so lookups see stored data only after init has run. DoClear empties the
 * dictionary and drops the instance, so the next access builds an empty one that needs init again.
 */
using LitJson;
using System;
using System.Collections.Generic;
using UnityEngine;

#region model
public class BuyRecords
{
    public string item_id = "";
    public string user_id = "";
    public string transaction_id = "";
    public string receipt = "";
    public string pay_time = "";
    public int status = 0;//0 发货中 ； 1 发货完毕 ； 2客户端本地数据存储错误

    /// <summary>
    /// Reads every field by key from a LitJson object; status is read as a JSON integer.
    /// </summary>
    public static BuyRecords parseTo(JsonData jdata)
    {
        BuyRecords record = null;
        try
        {
            record = new BuyRecords();
            record.item_id = jdata["item_id"].ToString();
            record.user_id = jdata["user_id"].ToString();
            record.transaction_id = jdata["transaction_id"].ToString();
            record.receipt = jdata["receipt"].ToString();
            record.pay_time = jdata["pay_time"].ToString();
            record.status = (int)jdata["status"];
        }
        catch (Exception ex)
        {
            Debug.Log("ex==="+ ex);
        }
        return record;
    }
}
#endregion

#region opt
public class BuyRecordsOpt
{
    private static BuyRecordsOpt _instance;
    public static BuyRecordsOpt instance
    {
        get {
            if (_instance == null) {
                _instance = new BuyRecordsOpt();
            }
            return _instance;
        }
    }
    public static void DoClear()
    {
        if (instance != null)
        {
            instance.clearData();
            _instance = null;
        }
    }

    private JinxServiceFactory _mFac {
        get {
            return JinxServiceFactory.SharedJinxServiceFactory();
        }
    }
    /// <summary>
    /// PlayerPrefs key that Save writes and init reads.
    /// </summary>
    string m_key = "BuyRecords";

    /// <summary>
    /// Scratch list that Save refills each time, so the dictionary values are written as a JSON
    /// array.
    /// </summary>
    List<BuyRecords> _list = new List<BuyRecords>();
    /// <summary>
    /// Records indexed by item_id, holding at most one record per item.
    /// </summary>
    Dictionary<string, BuyRecords> dicAllVals = new Dictionary<string, BuyRecords>();

    private BuyRecordsOpt()
    {
    }

    public void clearData()
    {
        dicAllVals.Clear();
    }

    public void init()
    {
        string str = "";
        if (PlayerPrefs.HasKey(m_key))
        {
            str = PlayerPrefs.GetString(m_key);
        }
        JsonData arrayData = null;
        try
        {
            if (!string.IsNullOrEmpty(str))
            {
                // An empty or missing stored string leaves arrayData null, and init returns with
                // the dictionary unchanged.
                arrayData = JsonMapper.ToObject(str);
            }
            if (arrayData == null)
            {
                return;
            }
            int nNum = arrayData.Count;
            BuyRecords br = null;
            for (int i = 0; i < nNum; ++i)
            {
                br = BuyRecords.parseTo(arrayData[i]);
                if (br != null)
                {
                    dicAllVals.Add(br.item_id, br);
                }
            }
        }
        catch (Exception ex)
        {
            Debug.Log("ex==="+ ex);
        }
    }
    public BuyRecords GetBy(string item_id)
    {
        if (!dicAllVals.ContainsKey(item_id))
        {
            return null;
        }
        return dicAllVals[item_id];
    }

    /// <summary>
    /// Returns the removed record, or null if there was none. When isSave is false, the removal
    /// stays in memory until a later Save.
    /// </summary>
    public BuyRecords RemoveBy(string item_id, bool isSave = true)
    {
        BuyRecords br = GetBy(item_id);
        dicAllVals.Remove(item_id);
        if (isSave)
        {
            Save();
        }
        return br;
    }

    public void Save()
    {
        _list.Clear();
        foreach (var br in dicAllVals.Values)
        {
            _list.Add(br);
        }
        PlayerPrefs.SetString(m_key, JsonMapper.ToJson(_list));
    }

    public void NewRecord(string item_id, string transaction_id, string receipt, bool isSave = true)
    {
        // A record that already exists for the item is left as it is, so a second call cannot
        // replace its transaction or receipt.
        if (dicAllVals.ContainsKey(item_id))
        {
            return;
        }
        // Pay time comes from the server time service and is formatted with that service's
        // culture, not the device clock.
        string str = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()
            .ToString(JinxServerTimeServiceImpl.cultureInfo);
        BuyRecords br = new BuyRecords();
        br.item_id = item_id;
        br.pay_time = str;
        br.receipt = receipt;
        br.status = 0;
        br.transaction_id = transaction_id;
        // The user id is taken from the user info service at the moment the record is created.
        br.user_id = _mFac.GetJinxUserInfoService().GetJinxUserId();
        dicAllVals.Add(item_id, br);
        if (isSave)
        {
            Save();
        }
    }

    public bool CheckBuyItem(string item_id, MonoBehaviour mono)
    {
        return (GetBy(item_id) != null);
    }
}
#endregion
