
/*
 * Progress slider with a percentage label. In fever the bar and label take the fever colour, the
 * background turns black and the view hides. Outside fever the colours captured by IniteColor are
 * restored and the view shows. SetSlider updates both the base slider and the label.
 * CheckAudioAndPlay plays a voice line once per entry into the 0.45–0.55 band, and only while
 * blood is above zero.
 */
using BrireRel;

using UnityEngine;
/// <summary>
/// 关卡进度条
/// </summary>
public class GameLevelJinDuSliderView : UISliderView
{
    [SerializeField]
    private UILabel _labJinDuBaiFenBi;

    [SerializeField]
    private GameObject _gobjJinDuTiaoZhiZheng;

    [SerializeField]
    private UISprite _sprSliderValue;
    [SerializeField]
    private UISprite _sprSliderBg;

    private Color _colorSliderSprOrig;//sliderValue精灵原始色
    private Color _colorSliderBgOrig;
    private Color _colorLabJinDuBaiFenBiOrig;
    /// <summary>
    /// This latch blocks repeat plays while progress stays inside the middle band.
    /// </summary>
    private bool CanPlayHualaoAudio = true;
    private InGameDataManager ingamedatamanager => Player.sharedPlayer().ingamedatamanager;
    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
    public void IniteColor()
    {
        _colorSliderSprOrig = _sprSliderValue.color;
        _colorSliderBgOrig = _sprSliderBg.color;
        _colorLabJinDuBaiFenBiOrig = _labJinDuBaiFenBi.color;
    }
    public void SetLevelJinDuState(bool isInFever)
    {
        void Orgin()
        {
            _sprSliderValue.color = _colorSliderSprOrig;
            _sprSliderBg.color = _colorSliderBgOrig;
            _labJinDuBaiFenBi.color = _colorLabJinDuBaiFenBiOrig;
            DoShow();
        }
        void Fever()
        {
            _sprSliderValue.color = PostEffectFever.FeverColor;
            _sprSliderBg.color = new Color(0, 0, 0);
            _labJinDuBaiFenBi.color = PostEffectFever.FeverColor;
            // Fever colours are set before hiding, so the hidden view already carries them.
            DoHide();
        }
        if (isInFever) Fever(); else Orgin();
    }
    public override void SetSlider(float JinDu)
    {
        void SetJinDuBaiFenBi()
        {
            // The cast truncates rather than rounds: 0.456 shows "45%", 0.999 shows "99%", and
            // only 1.0 shows "100%".
            _labJinDuBaiFenBi.SetTextEx(string.Format("{0}%", (int)(JinDu * 100)));
        }
        base.SetSlider(JinDu);
        SetJinDuBaiFenBi();
    }
    private void CheckAudioAndPlay(float Jindu)
    {
        // Both bounds are exclusive, so 0.45 and 0.55 count as outside and reset the latch.
        // Example: 0.40 then 0.50 plays once, 0.52 stays silent, 0.60 resets, and 0.50 plays
        // again.
        if (Jindu < 0.55 && Jindu > 0.45)
        {
            if (CanPlayHualaoAudio)
            {
                CanPlayHualaoAudio = false;
                PlayGuanQiaJinDuAudio();

            }
        }
        else
        {
            CanPlayHualaoAudio = true;
        }
    }
    /// <summary>
    /// 播放关卡进度接近一半音频
    /// </summary>
    public void PlayGuanQiaJinDuAudio()
    {
        // Nothing plays when blood is zero or below, but the caller has still cleared the latch.
        if (ingamedatamanager.getBlood() > 0)
        {
            // The number comes from MathTool, given the list of numbers recorded by earlier calls
            // and 20 and 1, and it is appended to the clip name; it is then added to that list.
            int rando = MathTool.GetBuChongFuNumber(ingamedatamanager.GetListYiJinRandoNumber(), 20, 1);
            mAudioService.PlayYuYin("c000_VO_Checkpoint" + rando, 1f);
            ingamedatamanager.AddListYiJinRandoNumber(rando);
        }
    }
}
