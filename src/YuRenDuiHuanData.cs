/*
 * Holds one exchange entry: its id, price string and reward. DuiHuanID stores an MD5Ex hash beside
 * the raw id, and the getter recomputes it and throws on mismatch.
 */
using System;
using Core.Kernel.Cipher;
using BrireRel;

public class YuRenDuiHuanData
{
    private string _md5_DuiHuanID = "";
    private string _DuiHuanID;

    public string DuiHuanID
    {
        get
        {
            if (!_md5_DuiHuanID.Equals(MD5Ex.encrypt(_DuiHuanID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }

            return _DuiHuanID;
        }
        set
        {
            _DuiHuanID = value;
            _md5_DuiHuanID = MD5Ex.encrypt(_DuiHuanID);
        }
    }

    /// <summary>
    /// The price stays encoded and is decoded by the button for display and arithmetic.
    /// </summary>
    public string price;
    public JinxReward Reward;
}
