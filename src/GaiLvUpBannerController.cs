/*
 * Toggles between two banner objects, index 0 and index 1, inside one container and restarts a
 * "ChangeUp" animation on demand. tempIndex remembers the banner that is shown so SwitchBanner can
 * skip a repeat.
 */
using UnityEngine;

public class GaiLvUpBannerController : MonoBehaviour
{
    [SerializeField] GameObject banner0;
    [SerializeField] GameObject banner1;
    [SerializeField] Animation anima;

    int tempIndex = 0;

    public void ShowGaiLvUpBanner(int index)
    {
        ShowBanner(index);
        gameObject.SetActive(true);
    }

    public void HideGaiLvUpBanner()
    {
        gameObject.SetActive(false);
    }

    public void SwitchBanner(int index, bool needPlayAnima)
    {
        // Switching to the banner already shown does nothing, and the animation does not play
        // either.
        if (tempIndex == index)
            return;
        ShowBanner(index);
        if (needPlayAnima)
            PlayBannerAnima();
    }

    public void PlayBannerAnima()
    {
        // Stopping and rewinding first makes a call during playback restart the animation from the
        // beginning.
        if (anima.IsPlaying("ChangeUp"))
        {
            anima.Stop("ChangeUp");
            anima["ChangeUp"].time = 0;
        }
        anima.Play("ChangeUp");
    }

    void ShowBanner(int index)
    {
        tempIndex = index;
        // Any index other than 0 or 1 hides both banners.
        banner0.SetActive(index == 0);
        banner1.SetActive(index == 1);
    }
}
