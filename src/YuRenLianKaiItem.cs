/*
 * Shows one reward entry. The view toggles the background color, the special effect, the new tag
 * and PaPa. The view model maps a YuRenQuickItemData onto those toggles, then awaits loading of
 * the reward info.
 */
using System.Threading.Tasks;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class YuRenLianKaiItemUIView : ViewBase {
  // 资源展示
  [SerializeField]
  private GoodsInfoHveCountItemManager rewardInfo;
  [SerializeField]
  private UISprite BigBg;

  [SerializeField]
  private GameObject NewTag;
  [SerializeField]
  private GameObject OpenTeXiao;

  [SerializeField]
  private GameObject SuperTexiao;

  [SerializeField]
  private GameObject PaPa;

  /// <summary>
  /// These are RGBA values; the two colors differ only in red, 153 for normal rewards and 219 for
  /// big ones.
  /// </summary>
  private Color32 NormalColor = new Color32(153, 114, 255, 186);
  private Color32 BigColor = new Color32(219, 114, 255, 186);

  public async Task SetRewardInfo(JinxReward reward) {
    await rewardInfo.SetRewardInfo(reward);
  }

  public void SetBgColor(bool isBig) {
    BigBg.SetColorEx(isBig ? BigColor : NormalColor);
    SuperTexiao.SetActiveEx(isBig);
    
  }
  
  public void ShowOpenTeXiao(bool show) {
    OpenTeXiao.SetActiveEx(show);
  }
  
  public void ShowNewTag(bool show) {
    NewTag.SetActiveEx(show);
  }
  
  public void ShowPaPa(bool show) {
    PaPa.SetActiveEx(show);
  }
}
[RequireComponent(typeof(YuRenLianKaiItemUIView))]
public class YuRenLianKaiItemUIViewModel : ViewModeBase<YuRenLianKaiItemUIView> {
  /// <summary>
  /// Because this is async void, the caller cannot await the reward load, and an exception thrown
  /// after the await is not returned to it.
  /// </summary>
  public async void SetItem(YuRenQuickItemData rewardData) {
    mUIView.ShowNewTag(rewardData.NeedShowNew);
    mUIView.SetBgColor(rewardData.IsBigReward);
    await mUIView.SetRewardInfo(rewardData.reward);
  }

  public void ZhanShi() {
    mUIView.ShowPaPa(true);
  }
}
