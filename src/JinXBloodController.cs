/*
 * Shows the player's health and shield as UI sliders, plus a low-health overlay with a looping
 * heartbeat. Health uses one of seven prebuilt sliders, picked by the maximum value. Each refresh
 * blinks the slider's alpha and then tweens its fill to current over maximum, reading both values
 * from Player.sharedPlayer().ingamedatamanager at that moment.
 */
using UnityEngine;
using DG.Tweening;

public class JinXBloodController : MonoBehaviour
{
    [SerializeField]
    private Transform trsfRoot;
    [SerializeField]
    private UISlider one, two, three, four, five, six, seven;
    [SerializeField]
    private UISlider SliSheild;
    private UISlider curSlider;
    [SerializeField]
    private GameObject GobjHudun;
    [SerializeField]
    private UITexture BloodTexture;


    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    // Use this for initialization
    void Start()
    {
        GobjHudun.SetActive(false);
    }

    void ShowBlood()
    {
        // Showing is refused while UI hiding is on, but hiding always goes through.
        if (JinxHideUI.ISHideUi)
            return;

        trsfRoot.gameObject.SetActive(true);
    }

    void HideBlood()
    {

        trsfRoot.gameObject.SetActive(false);
    }


    void ShowHudun()
    {
        GobjHudun.gameObject.SetActive(true);
    }

    void HideHudun()
    {
        GobjHudun.gameObject.SetActive(false);
    }

    public void showlastblood_PT()
    {
        // The overlay is tinted Color32(173, 75, 255) when GameGate.LockByPower is set and red
        // otherwise.
        if (GameGate.LockByPower)
        {
            BloodTexture.SetColorNoAlpha(new Color32(173, 75, 255, 255));
        }
        else
        {
            BloodTexture.SetColorNoAlpha(Color.red);
        }

        BloodTexture.gameObject.SetActive(true);

        // The heartbeat loops at half volume, and BGM_Jinx is also set to half volume.
        mAudioService.PlayLoopAudio("SFX_Heartbeat", 0.5f);
        mAudioService.SetVolumeByName("BGM_Jinx", 0.5f);
    }

    public void hidelastblood_PT()
    {
        BloodTexture.gameObject.SetActive(false);
        mAudioService.StopAudio("SFX_Heartbeat");
    }

    public void hidelastbloodfever_PT()
    {
        BloodTexture.gameObject.SetActive(false);
        mAudioService.StopAudio("SFX_Heartbeat");
    }

    void RefreshNewSheild()
    {
        int max = Player.sharedPlayer().ingamedatamanager.GetMaxShield();
        int cur = Player.sharedPlayer().ingamedatamanager.GetDarkShield();
        ShowCurSlideAnimation(SliSheild, max, cur);
    }

    void ShowCurSlideAnimation(UISlider tempslider, int _max, int _cur)
    {
        // Blinks alpha to 0.2 over 0.2 s and back to 1 over 0.15 s, then starts a separate 0.3 s
        // tween of value to cur / max, so cur 2 and max 5 fill to 0.4. The fill tween is not part
        // of the sequence and runs on after the sequence ends.
        var mySequence = DOTween.Sequence();
        mySequence.SetLoops(1);
        mySequence.Append(DOTween.To(() => { return tempslider.alpha; }, x => tempslider.alpha = x, 0.2f, 0.2f));
        mySequence.Append(DOTween.To(() => { return tempslider.alpha; }, x => tempslider.alpha = x, 1f, 0.15f));
        mySequence.AppendCallback(() =>
        {
            DOTween.To(() => { return tempslider.value; }, x => tempslider.value = x, _cur * 1.0f / _max, 0.3f);
        });
        mySequence.Play();
    }
    /// <summary>
    /// Starts at -1, so the first RefreshBlood always picks a slider.
    /// </summary>
    int lastMax = -1;
    void RefreshBlood()
    {
        int max = Player.sharedPlayer().ingamedatamanager.GetMaxBlood();
        int cur = Player.sharedPlayer().ingamedatamanager.getBlood();

        //重置血条的数量
        if (lastMax != max)
        {
            // Sliders are swapped only when the maximum changes: the one matching max is shown and
            // the rest are hidden. A max outside 1 to 7 hides all seven but still keeps three as
            // the slider to animate.
            lastMax = max;
            one.gameObject.SetActive(max == 1);
            two.gameObject.SetActive(max == 2);
            three.gameObject.SetActive(max == 3);
            four.gameObject.SetActive(max == 4);
            five.gameObject.SetActive(max == 5);
            six.gameObject.SetActive(max == 6);
            seven.gameObject.SetActive(max == 7);

            switch (max)
            {
                case 1:
                    curSlider = one;
                    break;
                case 2:
                    curSlider = two;
                    break;
                case 3:
                    curSlider = three;
                    break;
                case 4:
                    curSlider = four;
                    break;
                case 5:
                    curSlider = five;
                    break;
                case 6:
                    curSlider = six;
                    break;
                case 7:
                    curSlider = seven;
                    break;
                default:
                    curSlider = three;
                    break;
            }

        }

        ShowCurSlideAnimation(curSlider, max, cur);
    }

    void SetGuideBloodPos()
    {
        // Moves only z, to -2200, keeping x and y; RestBloodPos sets z back to 0.
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, -2200);
    }

    void RestBloodPos()
    {
        transform.localPosition = new Vector3(transform.localPosition.x, transform.localPosition.y, 0);
    }
}
