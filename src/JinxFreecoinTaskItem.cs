/*
 * Drives one task row in a list: it shows the task text, a progress bar and order number, and
 * styles a reward button from three inputs: whether the task is complete, whether its reward is
 * claimed, and the default character's IsINNoADsInFreecoin flag. Callers set the display through
 * the public setters. SetClickFun stores a task id and a callback, and OnClick passes that id
 * back. Until SetClickFun runs, a click only does the base ItemBar handling.
 */
using System;
using UnityEngine;

public class JinxFreecoinTaskItem : ItemBar
{
  [SerializeField] private UILabel LabTaskProgress;
  [SerializeField] private UILabel LabTaskOrder;
  [SerializeField] private UILabel LabRewardButtonText;
  [SerializeField] private UISlider SliderTaskProgress;
  [SerializeField] private UISprite SprTaskProgress;
  [SerializeField] private UISprite SprRewardButtonICON;
  [SerializeField] private UISprite SprRewardButtonBG;
  [SerializeField] private GameObject DaGou;
  [SerializeField] private GameObject Button_Tiji;
  [SerializeField] private BoxCollider BoxCRewardButton;
  [SerializeField] private TweenScale ButtonAni;
  /// <summary>
  /// This is read fresh from the role service on every access, so each SetGetRewardButtonBG call
  /// uses the character's current flag.
  /// </summary>
  private bool IsNoADs => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().IsINNoADsInFreecoin;
  /// <summary>
  /// Set by SetClickFun and invoked by OnClick; null means clicks do nothing beyond the base
  /// handling.
  /// </summary>
  private Action<int> _ClickButtonFun;
  private int TaskID;
  public void SetTaskItemBG(bool _iscomplete)
  {
    Color color;
    if (_iscomplete)
    {
      color = new Color(0.20784314f, 0.20784314f, 0.20784314f, 1);
    }
    else
    {
      color = new Color(0.20784314f, 0.20784314f, 0.20784314f, 1);
    }
    SetItemBg("Player_white_point", color);
  }

  public void SetTaskinfo(string _taskinfo)
  {
    SetMainIntro(_taskinfo, Color.white);
  }

  public void SetTaskProgress(int _count, int _targetcount)
  {
    string text;
    Color color;
    string spritename;
    float valuenumber;
    // A count at or above the target counts as complete, so 5 of 3 shows the COMPLETE text and a
    // full bar instead of a ratio above 1. A target of 0 with a non-negative count also lands
    // here, so the division below is not reached.
    if (_count >= _targetcount)
    {
      text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("COMPLETE");
      color = new Color(1f, 0.007843138f, 0.39607844f, 1);
      spritename = "ingame_baise_tongyong";
      valuenumber = 1;
    }
    else
    {
      text = _count + " / " + _targetcount;
      color = Color.white;
      spritename = "Player_Juese_jindu";
      // The count is cast before dividing so that, for example, 2 / 5 gives 0.4 rather than
      // integer 0.
      valuenumber = (float)_count / _targetcount;
    }

    BrireRel.UIViewEx.SetTextEx(LabTaskProgress, text);
    BrireRel.UIViewEx.SetValueEx(SliderTaskProgress, valuenumber);
    BrireRel.UIViewEx.SetSpriteNameEx(SprTaskProgress, spritename);
    BrireRel.UIViewEx.SetColorEx(SprTaskProgress, color);
  }

  public void SetOrder(int _order, bool _iscomplete)
  {
    BrireRel.UIViewEx.SetTextEx(LabTaskOrder, _order);
  }

  public void SetGetRewardButtonBG(bool _iscomplete, bool _isGetReward)
  {
    // The ad icon is shown only when the no-ads flag is off and the task is complete but
    // unclaimed. In every other case the icon is hidden and the label is recentred.
    if (IsNoADs || !_iscomplete || _isGetReward)
    {
      SetRewardButtontNoADS();
    }
    else
    {
      SetRewardButtonICON(_iscomplete);
    }
    Color color;
    // Only a claimable reward gets the yellow tint and the scale tween; complete and claimed, or
    // incomplete, both give grey.
    if (_iscomplete && !_isGetReward)
    {
      color = new Color(1f, 0.8901961f, 0f, 1);
      ButtonAni.enabled = true;
    }
    else
    {
      ButtonAni.enabled = false;
      color = new Color(0.69803923f, 0.69803923f, 0.69803923f, 1);
    }

    // After claiming, the localization component's key and the label text are both switched to the
    // finished string, and English uses font size 30.
    if (_isGetReward)
    {
      var _languageshow = LabRewardButtonText.transform.GetComponent<JinxLocalizationUIShow>();
      _languageshow.KEY = "JinxCommonPopup_EVENTTICKS_FINISHWATCH";
      BrireRel.UIViewEx.SetTextEx(LabRewardButtonText, JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("JinxCommonPopup_EVENTTICKS_FINISHWATCH"));
      BrireRel.UIViewEx.SetLocalPosition<UILabel>(LabRewardButtonText, new Vector3(12f, -17f, 0f));
      if (GameLanguageIP.isEN)
      {
        _languageshow.EnglishFrontSize = 30;
        BrireRel.UIViewEx.SetFontSize(LabRewardButtonText, 30);
      }
    }
    // A claimed row shows the check mark and hides the button parts, and it disables the collider
    // so the button can no longer be pressed.
    DaGou.SetActive(_isGetReward);
    Button_Tiji.SetActive(!_isGetReward);
    SprRewardButtonBG.gameObject.SetActive(!_isGetReward);
    BoxCRewardButton.enabled = !_isGetReward;
    SetButtonBG("Player_Anniu_bai", color);
  }

  void SetButtonBG(string _SprName, Color _BGColor)
  {
    BrireRel.UIViewEx.SetSpriteNameEx(SprRewardButtonBG, _SprName);
    BrireRel.UIViewEx.SetColorEx(SprRewardButtonBG, _BGColor);
  }

  void SetRewardButtonICON(bool _iscomplete)
  {
    Color color;
    if (_iscomplete)
    {
      color = Color.white;
    }
    else
    {
      color = new Color(0.47843137f, 0.47058824f, 0.47058824f, 1f);
    }

    BrireRel.UIViewEx.SetSpriteNameEx(SprRewardButtonICON, "Kanguanggao");
    BrireRel.UIViewEx.SetColorEx(SprRewardButtonICON, color);
    // Shifts the label right to make room for the icon; SetRewardButtontNoADS moves it back when
    // the icon is hidden.
    BrireRel.UIViewEx.SetLocalPosition<UILabel>(LabRewardButtonText, new Vector3(18f, -3f, 0f));
    SprRewardButtonICON.gameObject.SetActive(true);
  }

  void SetRewardButtontNoADS()
  {
    SprRewardButtonICON.gameObject.SetActive(false);
    var _languageshow = LabRewardButtonText.transform.GetComponent<JinxLocalizationUIShow>();
    BrireRel.UIViewEx.SetLocalPosition<UILabel>(LabRewardButtonText, new Vector3(1f, -1f, 0f));
  }

  public void SetClickFun(int _taskid, Action<int> _fun)
  {
    TaskID = _taskid;
    _ClickButtonFun = _fun;
  }

  public override void OnClick()
  {
    // Base handling runs first, then the stored callback receives TaskID.
    base.OnClick();
    _ClickButtonFun?.Invoke(TaskID);
  }
}
