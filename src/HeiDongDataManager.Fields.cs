public partial class HeiDongDataManager
{
    /// <summary>
    /// Starts false, as bool fields do, until some code sets it.
    /// </summary>
    private bool mNeedShowRuKouRedPoint;
    /// <summary>
    /// Starts null until assigned, so check it before use.
    /// </summary>
    private JinxBlaBlaBla.ModelInfo blablablaModelInfo;
}
