using Core.Data;
using System;
using UnityEngine;

/// <summary>
/// 工具按钮配置
/// </summary>
[Serializable]
public class ToolBtnItem
{
    /// <summary>
    /// 含有Button脚本的GameObject名字
    /// </summary>
    public string GameObjName;
    /// <summary>
    /// Button下的文字名字
    /// </summary>
    public string ButtonName;
    /// <summary>
    /// 要修改的方法名字
    /// </summary>
    public string OnClickName;
    /// <summary>
    /// 按钮背景颜色
    /// </summary>
    public Color32 ButtonBgColor;
    /// <summary>
    /// 英文实际FontSize
    /// </summary>
    public int FontSize_En;
    /// <summary>
    /// 简体实际FontSize
    /// </summary>
    public int FontSize_Cn;
    /// <summary>
    /// 繁体实际FontSize
    /// </summary>
    public int FontSize_CnT;
    /// <summary>
    /// 韩语实际FontSize
    /// </summary>
    public int FontSize_KO;
    /// <summary>
    /// 日语实际FontSize
    /// </summary>
    public int FontSize_JP;
    /// <summary>
    /// 德语实际FontSize
    /// </summary>
    public int FontSize_GE;
    /// <summary>
    /// 法语实际FontSize
    /// </summary>
    public int FontSize_FR;
    /// <summary>
    /// 葡萄牙语实际FontSize
    /// </summary>
    public int FontSize_PO;
    /// <summary>
    /// 西语实际FontSize
    /// </summary>
    public int FontSize_SP;
    /// <summary>
    /// 阿语实际FontSize
    /// </summary>
    public int FontSize_AR;
    /// <summary>
    /// 俄语实际FontSize
    /// </summary>
    public int FontSize_RU;
}
