// 打开月卡窗口时传入的来源（JinxCommonPopup.ShowYueKaWindow 的 yueKaId；其它地方传 ""）
public static class StaticDataConstant
{
    /// <summary>
    /// Because this is a const, its text is copied into each place that uses it at compile time.
    /// </summary>
    public const string Sdk_purchase_scene_LeiLi = "LeiLi";
}
