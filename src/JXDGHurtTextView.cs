/*
 * Damage popup. It activates the miss, lucky-hit or normal-hit object according to the attack
 * type, and writes the damage as -n into the lucky label or into the left or right normal label.
 */
using BrireRel;
using UnityEngine;

public class JXDGHurtTextView : ViewBase
{
    [SerializeField] private GameObject _gobjMiss;
    [SerializeField] private GameObject _gobjNorMalKouXue;
    [SerializeField] private GameObject _gobjLuckyAttack;
    [SerializeField] private UILabel _labLuckyAttackValue;
    [SerializeField] private UILabel _labNormalLeftAttackValue;
    [SerializeField] private UILabel _labNormalRightValue;

    #region 外部调用


    /// <summary>
    /// 显示伤害
    /// </summary>
    public void ShowHurtText(JXDGAttackType CurAttackType, int HurtCount, bool isLeft)
    {
        // An attack type other than these three leaves all three objects hidden.
        _gobjMiss.SetActive(CurAttackType == JXDGAttackType.WeiMingZhong);
        _gobjLuckyAttack.SetActive(CurAttackType == JXDGAttackType.LuckyAttack);
        _gobjNorMalKouXue.SetActive(CurAttackType == JXDGAttackType.Normal);
        // The side labels follow isLeft for every attack type, but text is written into them only
        // for Normal.
        _labNormalLeftAttackValue.gameObject.SetActive(isLeft);
        _labNormalRightValue.gameObject.SetActive(!isLeft);
        if (CurAttackType == JXDGAttackType.LuckyAttack)
        {
            // A HurtCount of 250 is shown as -250.
            _labLuckyAttackValue.SetTextEx(string.Format("-{0}", HurtCount));
        }
        if (CurAttackType == JXDGAttackType.Normal)
        {
            if (isLeft)
            {
                _labNormalLeftAttackValue.SetTextEx(string.Format("-{0}", HurtCount));
            }
            else
            {
                _labNormalRightValue.SetTextEx(string.Format("-{0}", HurtCount));
            }
        }
    }
    #endregion
}
