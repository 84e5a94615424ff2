/*
 * Shows progress toward the next equipment unlock for one unlock type on the home screen.
 * RefreshUnlockItem reads the player's current value for m_NewUnlockway and the next and previous
 * thresholds from the data service, then writes the gap label and the slider. For character level,
 * both the label and the slider use the default character's experience toward its next level
 * instead of the thresholds. Normal travel shows the best travel count and leaves the slider
 * unchanged.
 */
using UnityEngine;

public class JinxHomeUnlockItem : MonoBehaviour
{
	[SerializeField]
	protected UISlider UnlockItemSlider;
	[SerializeField]
	protected UILabel GapNextUnlockVaule;
	[SerializeField]
	protected UISprite LockIcon;
    [SerializeField]
    protected UISprite sprBg;

	[SerializeField]
	protected ItemUnlockType m_NewUnlockway;
  
	protected int Playercurrectvalue;
	protected int TempNextLevelValue;
    protected int TempLastLevelValue;

    /// <summary>
    /// Returns the larger of the best normal-travel and hell-travel counts.
    /// </summary>
    protected int MaxTraval
    {
        get
        {
            int tempEtravel = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL");
            int tempHtravel = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("HELLTTRAVEL");
            if (tempEtravel < tempHtravel)
            {
                return tempHtravel;
            }
            return tempEtravel;
        }
    }

	public virtual void RefreshUnlockItem()
	{
		Playercurrectvalue = GetCurrectValue (m_NewUnlockway);
		int tempNextLevelValue = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetSpecailGetwayNextLevelUnclockEquipmentpart(0, m_NewUnlockway);
		int templastLevelValue= JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetSpecailGetwayLastUnclockEquipmentpart(0, m_NewUnlockway);
		SethomeNextUnlockVaule (Playercurrectvalue, tempNextLevelValue);
		SethomeUiSliderVaule(Playercurrectvalue, tempNextLevelValue, templastLevelValue);
	}

	private void  SethomeNextUnlockVaule (int M_currectvalue, int M_NextLevelValue)
	{

		// The gap is next minus current; for example, next 500 and current 320 give 180.
		int tempchavalue = System.Convert.ToInt32 (M_NextLevelValue - M_currectvalue);
		if (m_NewUnlockway == ItemUnlockType.NorMalTraveled) 
		{
			// For normal travel the gap is replaced by MaxTraval, so the all-unlocked check below
			// uses that count.
			tempchavalue = MaxTraval;
            GapNextUnlockVaule.text = SetTravelstr (tempchavalue);
		} 
		else if (m_NewUnlockway == ItemUnlockType.JueSeLevel) 
		{
			if (tempchavalue == 0) 
			{
                GapNextUnlockVaule.text = "0";
			} 
			else 
			{
				string tempdefaultid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
				RoleDetailData tempDdate = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacter(tempdefaultid);
				int tempCurexp = tempDdate.exp;
				M_NextLevelValue = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCharacterLevelUpData(tempDdate.level+1).upGradeExp;
				M_currectvalue = tempCurexp;
                // The percentage is experience divided by the experience needed for the next
                // level; for example, 45 / 150 shows "30%".
                GapNextUnlockVaule.text = System.Convert.ToInt32 ((float)M_currectvalue / (float)M_NextLevelValue * 100f).ToString () + "%";
			}
		} 
		else 
		{
			if (tempchavalue == 0) 
			{
                GapNextUnlockVaule.text = "0";
			} 
			else 
			{
                // For example, current 320 and next 500 show "64%".
                GapNextUnlockVaule.text = System.Convert.ToInt32 ((float)M_currectvalue / (float)M_NextLevelValue * 100f).ToString () + "%";
			}
		}

		// A negative gap, or a zero gap with equal stored thresholds, switches the label to the
		// all-unlocked text on a grey background; English text also shrinks to size 20.
		if (tempchavalue < 0 || (tempchavalue == 0 && TempNextLevelValue == TempLastLevelValue)) 
		{
			if (GameLanguageIP.sysLanguage == "English") 
			{
				GapNextUnlockVaule.fontSize = 20;
			}
            GapNextUnlockVaule.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage ("UnlockEquipeMax"); //"装备已全部解锁";
            GapNextUnlockVaule.color = new Color(169/255f,1,1,1);
            sprBg.color = new Color(60/255f,60/255f,60/255f);
            sprBg.spriteName = "Player_white_point";
		}
	}

	private void  SethomeUiSliderVaule (int M_currectvalue, int M_NextLevelValue, int M_lastLevelValue)
	{
		if (m_NewUnlockway != ItemUnlockType.NorMalTraveled) 
		{
			float tempSliderValue;
			// An empty or inverted range fills the slider. Otherwise the fill is current / next,
			// not measured from the previous threshold, so 320 / 500 gives 0.64.
			if (M_NextLevelValue - M_lastLevelValue > 0) 
			{
				if (m_NewUnlockway == ItemUnlockType.JueSeLevel) 
				{
					string tempdefaultid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
					RoleDetailData tempDdate = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacter(tempdefaultid);
					int tempCurexp = tempDdate.exp;
					int upGradeExp = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetCharacterLevelUpData(tempDdate.level+1).upGradeExp;
					M_currectvalue = tempCurexp;  
					M_NextLevelValue = upGradeExp ;
				}
				tempSliderValue = (float)M_currectvalue / (float)M_NextLevelValue;
			} 
			else
			{
				tempSliderValue = 1.0f;
			}
			this.UnlockItemSlider.value = tempSliderValue;
		}
	}

	protected int GetCurrectValue(ItemUnlockType Unlockway)
	{
		int tempc = 0;
		switch (Unlockway)
		{
		case ItemUnlockType.Score:
            tempc=JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTotalScore();
			break;
		case ItemUnlockType.JueSeLevel:
			tempc = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
			break;
		case ItemUnlockType.EasyTraveled:
			tempc = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("EASYTTRAVEL");
			break;
		case ItemUnlockType.NorMalTraveled:
			tempc = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("NORMALTRAVEL");
			break;
		case ItemUnlockType.HellTraveled:
			tempc = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMaxTravel("HELLTTRAVEL");
			break;
		case ItemUnlockType.Multiple:
			// The multiplier is scaled to a whole number; for example, 1.25 becomes 125.
			tempc = System.Convert.ToInt32 (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetScoreMultiplierWithGameStart() * 100f);
			break;
		case ItemUnlockType.Combo:
            tempc = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalComboCount();
			break;
		case ItemUnlockType.Perfect:
            tempc = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().ReturnTotalPerfectCount();
			break;
		// Event, and any type not listed here, counts as 0.
		case ItemUnlockType.Event:
			tempc = 0;
			break;
		}

		return tempc;
	}

	protected string SetTravelstr(int _travel)		//设置显示的步数
	{
		string travelstr=null;
		// A value of 0 shows as "1/12", values 1 to 12 as "n/12", and anything else as the plain
		// number; for example, 5 gives "5/12" and 15 gives "15".
		if (_travel == 0)
			travelstr = "1/12";
		else if(_travel<=12 && _travel>0)
			travelstr = _travel.ToString () + "/12";
		else
			travelstr = _travel.ToString ();
		return travelstr;
	}
}
