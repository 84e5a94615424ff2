/*
 * Adds colour and a clock animation to the base countdown view. After the base display update, the
 * label turns red at 5 seconds or less and white otherwise. Pausing disables the clock animation.
 */
using BrireRel;
using UnityEngine;

public class GameDaoJiShiView : DaoJiShiBaseView
{
    [SerializeField]
    private Animation ClockAnimation;


    /// <summary>
    /// Starts as default (0,0,0,0), which is neither red nor white, so the first update always sets
    /// a colour.
    /// </summary>
    private Color CurDaoJiShiBG;




    /// <summary>
    /// 设置倒计时剩余时间
    /// </summary>
    /// <param name="LeftHaoMiao"></param>
    public override void SetDaoJishiInfo(long LeftHaoMiao)
    {
        base.SetDaoJishiInfo(LeftHaoMiao);
        // Uses the inherited leftSecond after the base call has updated it.
        SetDaoJiShiLabelColor(leftSecond);
    }



    private void SetDaoJiShiLabelColor(int LeftSecond)
    {
        if (LeftSecond <= 5)
        {
            // Checking the cached colour means SetColorEx only runs when the colour actually
            // changes.
            if (CurDaoJiShiBG != Color.red)
            {

                DaoJishiLabel.SetColorEx(Color.red, false);
                CurDaoJiShiBG = Color.red;
            }
        }
        else
        {
            if (CurDaoJiShiBG != Color.white)
            {
                DaoJishiLabel.SetColorEx(Color.white, false);
                CurDaoJiShiBG = Color.white;
            }
        }
    }

    /// <summary>
    /// 设置倒计时暂停
    /// </summary>
    /// <param name="isPause"></param>
    public void SetDaoJiShiClockAnimationState(bool isPause)
    {
        if (isPause)
        {
            ClockAnimation.enabled = false;
        }
        else
        {
            ClockAnimation.enabled = true;
        }
    }

}
