/*
 * Switches the share button's sprite tint between normal and fever mode, and turns the button's
 * object on or off.
 */
using UnityEngine;

public class GameBattleShaerBtnControl : MonoBehaviour
{
    [SerializeField]
    private UISprite sprShareBtn;
    [SerializeField]
    private GameObject gobjShareBtn;

    private Color curNomalSpr = new Color();

    private Color32 InfeverColor = new Color32(0, 0, 0, 128);

    #region Unity lifecycle functions

    public void Awake()
    {
        // Records the color set on the sprite, so that leaving fever mode restores it rather than
        // a fixed value.
        curNomalSpr = sprShareBtn.color;
    }
    #endregion

    /// <summary>
    /// 在fever模式下该变sprShareBtn
    /// </summary>
    public void SetSprShareBtnModel(bool isInfever)
    {
        if (isInfever)
        {
            // The fever tint is black at alpha 128 out of 255.
            sprShareBtn.color = InfeverColor;
        }
        else
        {
            sprShareBtn.color = curNomalSpr;
        }
    }

    public void ShowShareBtn(bool isShow)
    {
        gobjShareBtn.SetActive(isShow);
    }
    
}
