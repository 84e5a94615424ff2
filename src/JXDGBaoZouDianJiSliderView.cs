/*
 * Tap-rate slider view that shows the tap count for each interval in a label and exposes the
 * inherited slider's value.
 */
using BrireRel;
using UnityEngine;

public class JXDGBaoZouDianJiSliderView : UISliderView
{ 
    [SerializeField] private UILabel _labDianJiAPM;

    #region 外部调用

    public void SetAPM(int APHS)
    {
        UIViewEx.SetTextEx(_labDianJiAPM,APHS);
    }

    public float GetSliderValue()
    {

        return  Slider.value;
    }
    #endregion
}
