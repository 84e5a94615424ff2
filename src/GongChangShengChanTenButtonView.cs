/*
 * A slider view whose SetTenState flag activates either gobjCanStart or gobjOnDaoJiShi, never
 * both.
 */
using DG.Tweening;
using UnityEngine;

public class GongChangShengChanTenButtonView : GongChangJiShiSliderView
{
    [SerializeField] 
    private GameObject gobjCanStart;

    [SerializeField] 
    private GameObject gobjOnDaoJiShi;

    public void SetTenState(bool isJiaSu)
    {
        gobjCanStart.SetActive(!isJiaSu);
        gobjOnDaoJiShi.SetActive(isJiaSu);
    }
}
