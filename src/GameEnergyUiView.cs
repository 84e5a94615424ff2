/*
 * Energy bar slider that dims its background briefly on every value change and switches the
 * background colour between single and double energy. Once the value reaches 1, it shows a
 * max-energy effect after a short delay. The coroutines are started by name and are stopped when
 * the view is hidden or the object is destroyed.
 */
using BrireRel;

using System.Collections;

using UnityEngine;
/// <summary>
/// 实质是 sliderView
/// 会改变元能量背景色，是否填满30%，有无特效
/// </summary>
public class GameEnergyUiView : UISliderView
{
    [SerializeField]
    private GameObject GobjEnergyMaxTeXiao;//能量满后特效
    [SerializeField]
    private UISprite SprEnergySliderBG;
    //单元能量值
    Color32 SigEnergyBGColor = new(203, 255, 0, 255);
    //双倍
    Color32 DoubleEnergyBGColor = new(255, 81, 151, 255);
    public void SetEnergySlider(float Value)
    {
        SetSliderValueByTween(Value);
    }
    /// <summary>
    /// Every tweened update dims the background for 0.1 s. A value of 1 or more schedules the
    /// full-energy effect, and any lower value hides it at once.
    /// </summary>
    public override void SetSliderValueByTween(float Value, float time = 0.3f)
    {
        ShowGetNengLiangTeXiao();
        base.SetSliderValueByTween(Value);

        if (Value >= 1)
        {
            ShowFullEnergyTeXiao();
        }
        else
        {
            HideFullEnergyTeXiao();
        }
    }
    public void SetEnergyBG(bool isDoubel)
    {
        if (isDoubel)
        {
            SprEnergySliderBG.color = DoubleEnergyBGColor;
        }
        else
        {
            SprEnergySliderBG.color = SigEnergyBGColor;
        }
    }
    public void ShowFullEnergyTeXiao()
    {
        // Stopping first restarts the 0.2 s delay, so rapid updates at full energy leave only one
        // pending activation.
        StopCoroutine("DelayShowEnergyShine");
        StartCoroutine("DelayShowEnergyShine");
    }
    IEnumerator DelayShowEnergyShine()
    {
        yield return new WaitForSeconds(0.2f);
        GobjEnergyMaxTeXiao.gameObject.SetActive(true);
    }
    void ShowGetNengLiangTeXiao()
    {
        StartCoroutine("DelayRestNengLiangAlpha");
    }
    IEnumerator DelayRestNengLiangAlpha()
    {
        SprEnergySliderBG.alpha = 0.5f;
        yield return new WaitForSeconds(0.1f);
        SprEnergySliderBG.alpha = 1;
    }
    public void HideFullEnergyTeXiao()
    {
        if (GobjEnergyMaxTeXiao.activeSelf)
        {
            GobjEnergyMaxTeXiao.gameObject.SetActive(false);
        }
    }
    public override void DoHide()
    {
        base.DoHide();
        StopAllCoroutines();
    }
    private void OnDestroy()
    {
        StopAllCoroutines();
    }
}
