/*
 * Progress view with an extra object toggled to mark a new record.
 */
using UnityEngine;

public class RebirthPauseLevelJinDuBestTipsView : RebirthPauseLevelJinDuBaseView
{
    [SerializeField]
    private GameObject _gobjBestTips;

    public void SetisBestTips(bool isBest)
    {
        _gobjBestTips.SetActive(isBest);
    }
}
