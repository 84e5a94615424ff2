/*
 * Holds one parsed recharge tier. Level and totalAmount keep an MD5Ex.encrypt digest next to their
 * value: each setter stores both, and each getter recomputes the digest and throws if it no longer
 * matches. The other fields are plain public fields with no check.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;

public class RechargeData
{
    private int _level;
    private string _totalAmount;

    private string _md5_level = "";
    private string _md5_totalAmount = "";

    public string dataBiaoShi;

    public string suitName;
    public ShowModelType ModelType;
    public string ShowHairName;
    public string ShowEquip0Name;
    public string ShowEquip1Name;
    public string ShowEquip2Name;
    public string ShowEquip3Name;
    public string ShowWeaponName;
    public string ShowAudioName;

    public Dictionary<string, int> SaleIDs;

    public List<RechargeRewardData> rechargeRewards;

    public int level
    {
        get
        {
            // This check runs on every read, so a value changed directly in memory makes the
            // getter throw instead of returning it.
            if (!_md5_level.Equals(MD5Ex.encrypt(_level)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _level;
        }
        set { _level = value; _md5_level = MD5Ex.encrypt(_level); }
    }

    public string totalAmount
    {
        get
        {
            if (!_md5_totalAmount.Equals(MD5Ex.encrypt(_totalAmount)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _totalAmount;
        }
        set { _totalAmount = value; _md5_totalAmount = MD5Ex.encrypt(_totalAmount); }
    }
}
