/*
 * Displays a player's detail card: multiplier, travel, attack, high score, level, gender icon and
 * a weapon anchor. Each setter formats its input and writes one widget. The view model fills the
 * card and uses GetWeaponModelParent to attach a 3D weapon model.
 */
using BrireRel;
using UnityEngine;

public class PlayerInfoDetailUIView : ViewBase
{
    [SerializeField]
    UILabel labMultiplier;
    [SerializeField]
    UILabel labTravel;
    [SerializeField]
    UILabel labAttack;
    [SerializeField]
    UILabel labHighScore;
    [SerializeField]
    UILabel labplayerlevel;
    [SerializeField]
    UISprite sprPlayerGender;
    [SerializeField]
    GameObject weaponPoint;
    [SerializeField]
    Transform weaponModelPoint;
    public void SetLabMultiplier(string multiplier)
    {
        labMultiplier.SetTextEx(multiplier);
    }

    public void SetLabTravel(int traval)
    {
        labTravel.SetTextEx(traval);
    }

    public void SetLabAttack(int atk)
    {
        labAttack.SetTextEx(atk);
    }

    /// <summary>
    /// The score is formatted with "N0" in the shared culture, so 1234567 becomes "1,234,567" where
    /// that culture groups digits with commas; active is passed to SetTextEx along with the text.
    /// </summary>
    public void SetLabHighScore(int highScore, bool active)
    {
        labHighScore.SetTextEx(highScore.ToString("N0", JinxServerTimeServiceImpl.cultureInfo), active);
    }

    public void SetLabPlayerLevel(int level)
    {
        // Example: level 12 shows as "Lv.12".
        labplayerlevel.SetTextEx(string.Format("Lv.{0}", level));
    }

    /// <summary>
    /// The sprite name and the color both come from the game statistics service for the same
    /// gender, so the icon and its tint match.
    /// </summary>
    public void SetSprPlayerGender(JinxGender gender)
    {
        sprPlayerGender.SetSpriteNameEx(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconName(gender));
        sprPlayerGender.SetColorEx(JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetGenderIconColor(gender));
    }
    public void ShowWeaponPoint(bool show)
    {
        weaponPoint.SetActiveEx(show);
    }
    /// <summary>
    /// The view model parents weapon models under this transform.
    /// </summary>
    public Transform GetWeaponModelParent()
    {
        return weaponModelPoint;
    }
}
