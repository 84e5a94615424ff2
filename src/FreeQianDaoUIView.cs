/*
 * Holds serialized references for the sign-in panel and exposes small setters and animation
 * triggers for them. These cover the item list parent, the diamond popup parent, the close button,
 * the ad window, the click counter, the light objects and the PiPi objects. PiPi1 to PiPi7 are
 * mutually exclusive through ShowPiPi, while PiPi8 and PiPi9 are switched independently by their
 * own boolean setters.
 */
using BrireRel;
using UnityEngine;

public class FreeQianDaoUIView : ViewBase
{
    [SerializeField]
    private Animation DanMuButtonAnimation;

    [SerializeField]
    private Transform ItemListParent;
    
    [SerializeField]
    private GameObject GobjDanMu;
    
    [SerializeField]
    private GameObject PiPi1;
    
    [SerializeField]
    private GameObject PiPi2;
    
    [SerializeField]
    private GameObject PiPi3;
    
    [SerializeField]
    private GameObject PiPi4;
    
    [SerializeField]
    private GameObject PiPi5;
    
    [SerializeField]
    private GameObject PiPi6;
    
    [SerializeField]
    private GameObject PiPi7;
    
    [SerializeField]
    private GameObject PiPi8;
    
    [SerializeField]
    private GameObject PiPi9;
    
    [SerializeField]
    private GameObject CloseButton;
    
    [SerializeField]
    private GameObject AdWindow;

    [SerializeField]
    private Transform DiamondPopupParent;
    
    [SerializeField]
    private GameObject GobjClickCount;
    
    [SerializeField]
    private UILabel LabClickCount;

    [SerializeField]
    private GameObject Zhuiguang01;
    [SerializeField]
    private GameObject Zhuiguang02;

    [SerializeField]
    private Animation YingLiuAnima;
    
    /// <summary>
    /// Plays the named clip on the DanMu button's Animation component.
    /// </summary>
    public void PlayDanMuButtonAnimation(string clipName)
    {
        DanMuButtonAnimation.Play(clipName);
    }

    public void ShowGobjDanMu(bool show)
    {
        GobjDanMu.SetActiveEx(show);
    }

    public Transform GetItemListParent()
    {
        return ItemListParent;
    }

    public void ShowPiPi1()
    {
        ShowPiPi(PiPi1);
    }

    public void ShowPiPi2()
    {
        ShowPiPi(PiPi2);
    }

    public void ShowPiPi3()
    {
        ShowPiPi(PiPi3);
    }

    public void ShowPiPi4()
    {
        ShowPiPi(PiPi4);
    }

    public void ShowPiPi5()
    {
        ShowPiPi(PiPi5);
    }
    
    public void ShowPiPi6()
    {
        ShowPiPi(PiPi6);
    }
    
    public void ShowPiPi7()
    {
        ShowPiPi(PiPi7);
    }
    
    /// <summary>
    /// Passing null turns every one of PiPi1 to PiPi7 off.
    /// </summary>
    public void HideAllPiPi()
    {
        ShowPiPi(null);
    }

    /// <summary>
    /// Activates only the target among PiPi1 to PiPi7 and turns the rest off; for example,
    /// ShowPiPi(PiPi3) leaves only PiPi3 on. PiPi8 and PiPi9 are left as they are.
    /// </summary>
    private void ShowPiPi(GameObject target)
    {
        // The null check short-circuits each line below, so Equals is never called on a null
        // target.
        bool isAllOff = target == null;
        PiPi1.SetActiveEx(!isAllOff && target.Equals(PiPi1));
        PiPi2.SetActiveEx(!isAllOff && target.Equals(PiPi2));
        PiPi3.SetActiveEx(!isAllOff && target.Equals(PiPi3));
        PiPi4.SetActiveEx(!isAllOff && target.Equals(PiPi4));
        PiPi5.SetActiveEx(!isAllOff && target.Equals(PiPi5));
        PiPi6.SetActiveEx(!isAllOff && target.Equals(PiPi6));
        PiPi7.SetActiveEx(!isAllOff && target.Equals(PiPi7));
    }

    public void ShowCloseButton(bool show)
    {
        CloseButton.SetActiveEx(show);
    }

    /// <summary>
    /// Both light objects always switch together.
    /// </summary>
    public void YingLiuShow(bool show)
    {
        Zhuiguang01.SetActive(show);
        Zhuiguang02.SetActive(show);
    }

    public void ShowAdWindow(bool show)
    {
        AdWindow.SetActiveEx(show);
    }

    public Transform GetDiamondPopupParent()
    {
        return DiamondPopupParent;
    }

    public void ShowGobjClickCount(bool show)
    {
        GobjClickCount.SetActiveEx(show);
    }

    /// <summary>
    /// Only sets the text; whether the counter shows is controlled separately through
    /// ShowGobjClickCount.
    /// </summary>
    public void SetLabClickCount(string text)
    {
        LabClickCount.SetTextEx(text);
    }

    /// <summary>
    /// Plays the given clip on YingLiuAnima; the caller decides whether that clip means in or out.
    /// </summary>
    public void PlayYingLiuInOrOut(string clipName)
    {
        YingLiuAnima.Play(clipName);
    }

    /// <summary>
    /// Works apart from ShowPiPi, so it neither hides nor is hidden by PiPi1 to PiPi7.
    /// </summary>
    public void ShowPiPi8(bool show)
    {
        PiPi8.SetActiveEx(show);
    }
    
    public void ShowPiPi9(bool show)
    {
        PiPi9.SetActiveEx(show);
    }
}
