/*
 * Styles a task tab. The background is pink while the reward is claimable and grey otherwise. A
 * looping animation runs only for claimable tabs, and a check mark appears once the reward is
 * claimed. The order number is shown as white text, and a sprite is toggled to mark selection.
 */
using BrireRel;
using UnityEngine;

public class JinxFreecoinTaskTab : ItemBar
{
  [SerializeField] private UISprite SprSelect;
  [SerializeField] private Animation Donghua;
  [SerializeField] private GameObject DaGou;
  public void SetTaskTabBG(bool _isComPlete, bool _isGetReward)
  {
    Color color;
    if (_isComPlete)
    {
      color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
      if (!_isGetReward)
      {
        color = new Color(1f, 0.007843138f, 0.39607844f, 1);
      }
    }
    else
    {
      color = new Color(0.5019608f, 0.5019608f, 0.5019608f, 1f);
    }
    // The tab's rotation and scale are reset first, so switching the animation off leaves the tab
    // at its rest pose.
    Donghua.transform.localEulerAngles = Vector3.zero;
    Donghua.transform.localScale = Vector3.one;
    Donghua.enabled = !_isGetReward & _isComPlete;
    DaGou.SetActive(_isGetReward);
    BrireRel.UIViewEx.SetColorEx(ItemBG, color);
  }

  public void SetTaskTabOrder(int _order, bool _isSelect)
  {
    SetMainIntro(_order.ToString(), _isSelect ? Color.white : Color.white);
  }

  public void SetTaskTabSelect(bool _isSelect)
  {
    SprSelect.SetActiveEx(_isSelect);
  }

}
