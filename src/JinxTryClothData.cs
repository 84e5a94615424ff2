using Core.Data;
using Core.Kernel.Cipher;
using System;
using System.Collections.Generic;
using UnityEngine;
/// <summary>
/// 时装试装
/// </summary>
public class JinxTryClothData: TableData
{
    private string _TryEQUIPID;
    /// <summary>
    /// 时装ID
    /// </summary>
    public string TryEQUIPID
    {
        get
        {
            if (!_md5_TryEQUIPID.Equals(MD5Ex.encrypt(_TryEQUIPID)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _TryEQUIPID;
        }
        set
        {
            _TryEQUIPID = value;
            _md5_TryEQUIPID = MD5Ex.encrypt(_TryEQUIPID);
        }
    }
    /// <summary>
    /// HomeICON
    /// </summary>
    public string HomeICONName;
    /// <summary>
    /// BannerName
    /// </summary>
    public string BannerName;
    /// <summary>
    /// 奖励列表
    /// </summary>
    public List<JinxReward> SaleRewardlist;
    /// <summary>
    /// 商品1
    /// </summary>
    public JinxReward Goods1;
    /// <summary>
    /// 商品2
    /// </summary>
    public JinxReward Goods2;
    /// <summary>
    /// 按钮颜色
    /// </summary>
    public Color BuyButtonColor;
    /// <summary>
    /// 特效名
    /// </summary>
    public string ParticalName;
    
    private string _md5_TryEQUIPID = "";

} // end class JinxTryClothData
