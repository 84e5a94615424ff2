/// <summary>
/// Shows whichever of Cn and En is non-null; when both exist, NeedShowCn picks which one is shown
/// and the other is hidden, and the shown one is stored in mCur.
/// </summary>
public sealed class HolidayBossYeQianLocalizationUIChanger : JinxLocalizationUIChangerGenerics<HolidayBossYeQianUIView>
{
    /// <summary>
    /// If Cn and En are both null, no branch runs, so nothing is shown and mCur keeps its earlier
    /// value.
    /// </summary>
    protected sealed override void Init()
    {
        if (Cn == null && En != null)
        {
            En.DoShow();
            mCur = En;
        }
        else if (Cn != null && En == null)
        {
            Cn.DoShow();
            mCur = Cn;
        }
        else if (Cn != null && En != null)
        {
            if (NeedShowCn)
            {
                Cn.DoShow();
                En.DoHide();
                mCur = Cn;
            }
            else
            {
                Cn.DoHide();
                En.DoShow();
                mCur = En;
            }
        }
    }
}
