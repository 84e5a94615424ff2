using System;
/// <summary>
/// 语言数据
/// </summary>
[Serializable]
public class LanguageData
{
    /// <summary>
    /// 语言名字
    /// </summary>
    public string LanguageName;
    /// <summary>
    /// 显示名字
    /// </summary>
    public string ShowName;
}
