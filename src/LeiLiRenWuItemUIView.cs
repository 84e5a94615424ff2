/*
 * Writes one row's text and progress into its NGUI labels, slider and finish marker.
 */
using UnityEngine;
using BrireRel;

public class LeiLiRenWuItemUIView : ViewBase
{
    [SerializeField]
    private UILabel labRenWuNeiRong;
    [SerializeField]
    private UILabel labRenWuJinDu;
    [SerializeField]
    private UISlider sliRenWuJinDu;
    [SerializeField]
    private GameObject gobjFinish;
    public void SetLabRenWuNeiRong(string renWuNeiRong, string renWuTarget)
    {
        labRenWuNeiRong.SetTextEx(renWuNeiRong, renWuTarget);
    }

    public void SetlabRenWuJinDu(int renWuJinDu, int renWuMuBiao)
    {
        labRenWuJinDu.SetTextEx(string.Format("{0} / {1}",renWuJinDu,renWuMuBiao));
        // Float division gives the fraction of the target reached. For example, 3 and 5 show "3 /
        // 5", set the slider to 0.6 and keep the finish marker hidden; a progress of 5 or more
        // shows the marker.
        sliRenWuJinDu.SetValueEx(((float)renWuJinDu / (float)renWuMuBiao));
        gobjFinish.SetActiveEx(renWuJinDu >= renWuMuBiao);
    }
}
