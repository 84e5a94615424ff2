/*
 * Loads the ShiChuan table once from the download server into a dictionary keyed by ShiChuanID and
 * a list in file order, and serves lookups and wrap-around next and previous navigation over that
 * list. Each ShiChuanData setter stores the value with its MD5Ex.encrypt result, and the getter
 * re-checks it and throws on a mismatch; CanTryMaxTimes is also kept XOR-masked.
 */
using System.Collections.Generic;
using Core.Kernel.Cipher;
using BrireRel;
using UnityEngine;

public class ShiChuanData
{
    public int ShiChuanID;
    private int _TryClothID = 0;
    public int TryClothID
    {
        get
        {
            // The getter recomputes the stored field's MD5Ex.encrypt result, so a field changed
            // without going through the setter throws on the next read.
            if (_md5_TryClothID != MD5Ex.encrypt(_TryClothID))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            };
            return _TryClothID;
        }
        set
        {
            _TryClothID = value;
            _md5_TryClothID = MD5Ex.encrypt(_TryClothID);
        }
    }
    private string _md5_TryClothID = "";
    private string _TryHairID;
    public string TryHairID
    {
        get
        {
            if (_md5_TryHairID != MD5Ex.encrypt(_TryHairID))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            };
            return _TryHairID;
        }
        set
        {
            _TryHairID = value;
            _md5_TryHairID = MD5Ex.encrypt(_TryHairID);
        }
    }
    private string _md5_TryHairID = "";
    private string _TryWeaponID;
    public string TryWeaponID
    {
        get
        {
            if (_md5_TryWeaponID != MD5Ex.encrypt(_TryWeaponID))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            };
            return _TryWeaponID;
        }
        set
        {
            _TryWeaponID = value;
            _md5_TryWeaponID = MD5Ex.encrypt(_TryWeaponID);
        }
    }
    private string _md5_TryWeaponID = "";
    private int _CanTryMaxTimesKey;
    private int _CanTryMaxTimes;
    public int CanTryMaxTimes
    {
        get
        {
            if (_md5_CanTryMaxTimes != MD5Ex.encrypt(_CanTryMaxTimes))
            {
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            }
            // Unmasking XORs with the same key again; e.g. value 3 with key 5 is stored as 6, and
            // 6 ^ 5 gives back 3.
            return _CanTryMaxTimes ^ _CanTryMaxTimesKey;
        }
        set
        {
            // A new key from 0 to 65534 is drawn on every set, because Range's int upper bound is
            // exclusive. The check value covers the masked number.
            _CanTryMaxTimesKey = UnityEngine.Random.Range(0, 65535);
            _CanTryMaxTimes = value ^ _CanTryMaxTimesKey;
            _md5_CanTryMaxTimes = MD5Ex.encrypt(_CanTryMaxTimes);
        }
    }
    private string _md5_CanTryMaxTimes = "";
}
public class ShiChuanConfigService : SingleTon<ShiChuanConfigService>
{
    private List<ShiChuanData> ListShiChuanDatas;
    private Dictionary<int, ShiChuanData> DicShiChuan;
    public override void OnInitService()
    {
        IniteShiChuanConfig();
    }
    private void IniteShiChuanConfig()
    {
        // Parsing only runs while the dictionary is missing, so calling this again keeps the first
        // load.
        if (DicShiChuan == null)
        {
            DicShiChuan = new Dictionary<int, ShiChuanData>();
            ListShiChuanDatas = new List<ShiChuanData>();
            ShiChuanData mShiChuanData;
            string content = (JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("ShiChuanData", true));
            string[] lines = content.Split('\n');
            // Starting at 1 skips the header row. The first blank row ends parsing, so any rows
            // after it are ignored.
            for (int i = 1; i < lines.Length; i++)
            {
                if (lines[i].Trim().Length == 0)
                {
                    break;
                }
                mShiChuanData = new ShiChuanData();
                string[] strs = lines[i].Split(new char[]
                {
                    '\t',
                    ' '
                });
                strs = (DeleteStringBlank.DeleteBlank(strs));
                int num = 0;
                // Fields are read by position: ID, cloth ID, hair ID, weapon ID and max tries. A
                // row with fewer fields throws IndexOutOfRangeException.
                mShiChuanData.ShiChuanID = (IntTool.Parse(strs[num++]));
                mShiChuanData.TryClothID = (IntTool.Parse(strs[num++]));
                mShiChuanData.TryHairID = (strs[num++]);
                mShiChuanData.TryWeaponID = (strs[num++]);
                mShiChuanData.CanTryMaxTimes = (IntTool.Parse(strs[num++]));

                // Dictionary.Add throws on a repeated ShiChuanID, so IDs in the table must be
                // unique.
                DicShiChuan.Add(mShiChuanData.ShiChuanID, mShiChuanData);
                ListShiChuanDatas.Add(mShiChuanData);
            }
        }
    }
    public ShiChuanData GetNeedShiChuanDataByID(int ID)
    {
        if (DicShiChuan == null)
            Debug.LogError("没有配置表");
        ShiChuanData content;
        // An unknown ID logs an error and returns null instead of throwing.
        if (DicShiChuan.TryGetValue(ID, out content))
        {
            return content;
        }
        else
        {
            Debug.LogError("没有找到该试穿ID");
            return null;
        }
    }
    public ShiChuanData GetNextShiChuan(int ID)
    {
        // Scans in file order and wraps past the end; with IDs [1, 2, 3], the next of 3 is 1, and
        // an ID that is not in the list gives null.
        for (int i = 0; i < ListShiChuanDatas.Count; i++)
        {
            if (ListShiChuanDatas[i].ShiChuanID == ID)
            {
                if (i == ListShiChuanDatas.Count - 1)
                {
                    return ListShiChuanDatas[0];
                }
                else
                {
                    return ListShiChuanDatas[i + 1];
                }
            }
        }
        return null;
    }
    public ShiChuanData GetLastShiChuan(int ID)
    {
        // Scans backwards and wraps past the start; with IDs [1, 2, 3], the previous of 1 is 3.
        for (int i = ListShiChuanDatas.Count - 1; i >= 0; i--)
        {
            if (ListShiChuanDatas[i].ShiChuanID == ID)
            {
                if (i == 0)
                {
                    return ListShiChuanDatas[ListShiChuanDatas.Count - 1];
                }
                else
                {
                    return ListShiChuanDatas[i - 1];
                }
            }
        }
        return null;
    }
    public List<ShiChuanData> GetAllShiChuanDatas()
    {
        if (ListShiChuanDatas == null)
        {
            Debug.LogError("没有配置表");
            return null;
        }
        // Returns the service's own list, so a caller's changes affect later navigation.
        return ListShiChuanDatas;
    }
}
