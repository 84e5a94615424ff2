// 多语言文本的键
public static class LanguageConstant
{
    /// <summary>
    /// As a const, the key string is inlined into every caller at compile time.
    /// </summary>
    public const string JINXCOMMONPOPUP_EVENTTICKS_FINISHWATCH = "JinxCommonPopup_EventTicks_FinishWatch";
}
