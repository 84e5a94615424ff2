/*
 * Activates at most one of three objects: the one whose JianZhuPinJie value matches the value
 * passed in.
 */
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class GongChangGuanZiLevelUpView : ViewBase
{

   [SerializeField]  private GameObject GuanZiShengJiLv;
   [SerializeField]  private GameObject GuanZiShengJiZi;
   [SerializeField]  private GameObject GuanZiShengJiCheng;

    public void SetGuanZiShengJiState(JianZhuPinJie CurPinJie)
    {
        GuanZiShengJiLv.SetActive(false);
        GuanZiShengJiZi.SetActive(false);
        GuanZiShengJiCheng.SetActive(false);
        
        // Any value other than LV, Zi or Cheng fails all three tests, which leaves every object
        // hidden.
        GuanZiShengJiLv.SetActive(CurPinJie == JianZhuPinJie.LV);
        GuanZiShengJiZi.SetActive(CurPinJie == JianZhuPinJie.Zi);
        GuanZiShengJiCheng.SetActive(CurPinJie == JianZhuPinJie.Cheng);
    }

}
