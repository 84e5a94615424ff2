/*
 * Keeps each pause-menu setting's on and off indicator objects in step with a bool from the
 * caller. Each setter passes the flag to one object's SetActiveEx and its negation to the other's,
 * so a pair always shows opposite states. The setters share no state and can be called in any
 * order.
 */
using UnityEngine;
using BrireRel;



public class RebirthPauseSettingView : ViewBase
{
    /// <summary>
    /// Each Open/Close field pair belongs to one setting. The setters below drive both objects of a
    /// pair together, so a pair never gets out of step.
    /// </summary>
    [SerializeField] private GameObject _gobjYinYueOpen;
    [SerializeField] private GameObject _gobjYinYueClose;

    [SerializeField] private GameObject _gobjPeiYinOpen;
    [SerializeField] private GameObject _gobjPeiYinClose;

    [SerializeField] private GameObject _gobjYinXiaoOpen;
    [SerializeField] private GameObject _gobjYinXiaoClose;

    [SerializeField] private GameObject _gobjZuoShouXiGuan;
    [SerializeField] private GameObject _gobjYouShouXiGuan;
	
	[SerializeField] private GameObject _gobjJoystickOpen;//摇杆操作设置，开
	[SerializeField] private GameObject _gobjJoystickClose;//摇杆操作设置，关

	public void SetYinXiaoState(bool isOpen)
    {
        _gobjYinXiaoOpen.SetActiveEx(isOpen);
        _gobjYinXiaoClose.SetActiveEx(!isOpen);
    }

    public void SetPeiYinState(bool isOpen)
    {
        _gobjPeiYinOpen.SetActiveEx(isOpen);
        _gobjPeiYinClose.SetActiveEx(!isOpen);
    }

    public void SetYinYueState(bool isOpen)
    {
        _gobjYinYueOpen.SetActiveEx(isOpen);
        _gobjYinYueClose.SetActiveEx(!isOpen);
    }

    /// <summary>
    /// isLeft true activates _gobjZuoShouXiGuan and hides _gobjYouShouXiGuan, and false does the
    /// reverse, following the same one-flag pattern as the other setters.
    /// </summary>
    public void SetZuoYouShouState(bool isLeft)
    {
        _gobjZuoShouXiGuan.SetActiveEx(isLeft);
        _gobjYouShouXiGuan.SetActiveEx(!isLeft);
    }
	
	
	/// <summary>
	/// 设置摇杆操作开关
	/// </summary>
	/// <param name="isOpen"></param>
	public void SetJoystickOpenState(bool isOpen)
	{
		_gobjJoystickOpen.SetActiveEx(isOpen);
		_gobjJoystickClose.SetActiveEx(!isOpen);
	}
}
