/*
 * Holds in-game tool state for a battle: public flags marking which tools are active, plus four
 * tool components added to its own GameObject in Start. Each Kill method clears a flag and turns
 * off the matching battle buff, score multiple or particle. KillAllTool runs all of them and also
 * ends the four component tools. The pause and restart methods clear and restore the flags of
 * running tools while pausing or resuming the buff manager.
 */
using BrireRel;
using UnityEngine;

public class ToolManager : MonoBehaviour
{
	private static ToolManager toolManager = null;

	public GuidedMissileManager guidedMissileManager;

	public JinxShield jinxShield;

	public JinxElectricKnife jinxElectricKnief;

	public JinxDoubleEnergy jinxDoubleEnergy;

	public bool inShield;

	public bool inDoubleEnergy;

	public bool inElectricKnief;

	public bool inGuidedMissile;

	public bool inDoubleCoin;

	public bool scoremuliter;

	public bool inLifeAdd;

	public bool inAttackAccure;

	public bool inATKUP;

	public bool inPreShield;

	/// <summary>
	/// Created on first access as a new GameObject named "toolManager"; the four component fields
	/// are assigned in its Start, so calls that use them should come after that runs.
	/// </summary>
	public static ToolManager sharedToolManager
	{
		get
		{
			if (toolManager == null)
			{
				toolManager = new GameObject("toolManager").AddComponent<ToolManager>();
			}
			return toolManager;
		}
	}

	private void Start()
	{
		guidedMissileManager = base.gameObject.AddComponent<GuidedMissileManager>();
		jinxShield = base.gameObject.AddComponent<JinxShield>();
		jinxElectricKnief = base.gameObject.AddComponent<JinxElectricKnife>();
		jinxDoubleEnergy = base.gameObject.AddComponent<JinxDoubleEnergy>();
	}

	public void KillDoubleCoin()
	{
		inDoubleCoin = false;
		GameBattleManager.instance.SetSaiQianBuff(JINX_TOOL_TYPE.COIN_MULTIPLIER, isActive: false);
	}

	public void KillPreShield()
	{
		inPreShield = false;
		Player.sharedPlayer().particleActiveManager.ReCyclePreGameToolShieldBeHurtParticle();
		Player.sharedPlayer().particleActiveManager.ReCyclePreGameToolShieldParticle();
	}

	public void KillScoreMulter()
	{
		scoremuliter = false;
		// Takes one off the player's basic score multiple.
		Player.sharedPlayer().ingamedatamanager.AddBasicScoreMultiple(-1f);
		GameBattleManager.instance.SetSaiQianBuff(JINX_TOOL_TYPE.SCORE_MULTIPLIER_UP, isActive: false);
	}

	public void KillLifeAdd()
	{
		inLifeAdd = false;
		GameBattleManager.instance.SetSaiQianBuff(JINX_TOOL_TYPE.LIFE_ADDITION, isActive: false);
	}

	public void KillAttackAccure()
	{
		inAttackAccure = false;
		GameBattleManager.instance.SetSaiQianBuff(JINX_TOOL_TYPE.ATTACK_ACCURATE, isActive: false);
	}

	public void KillATKUP()
	{
		inATKUP = false;
		GameBattleManager.instance.SetSaiQianBuff(JINX_TOOL_TYPE.ATK_UP, isActive: false);
	}

	public void KillAllTool()
	{
		KillDoubleCoin();
		KillAttackAccure();
		KillATKUP();
		KillLifeAdd();
		KillScoreMulter();
		KillPreShield();
		guidedMissileManager.KillGuidedMissile();
		jinxShield.KillShield();
		jinxElectricKnief.KillElectricKnief();
		jinxDoubleEnergy.KillDoubleEnergy();
	}

	/// <summary>
	/// A tool loses its flag only when its component reports an active countdown or a non-negative
	/// duration, so the restart method below restores that same set; the shield particle is
	/// recycled here and replayed on restart.
	/// </summary>
	public void PuaseAllInGameTool()
	{
		if (guidedMissileManager.GetDuration() >= 0f)
		{
			inGuidedMissile = false;
		}
		if (jinxShield.GetisStarDaoJiShi())
		{
			inShield = false;
			Player.sharedPlayer().particleActiveManager.ReCycleShieldParticle();
		}
		if (jinxElectricKnief.GetisStartDaoJiShi())
		{
			inElectricKnief = false;
		}
		if (jinxDoubleEnergy.GetisDaoJishi())
		{
			inDoubleEnergy = false;
		}
		SingleTon<BuffManager>.ShareSingleTon.SetBuffisPause(isPause: true);
	}

	public void ResartAllPreGameTool()
	{
		if (guidedMissileManager.GetDuration() >= 0f)
		{
			inGuidedMissile = true;
		}
		if (jinxShield.GetisStarDaoJiShi())
		{
			inShield = true;
			// The shield particle is attached to the player's child transform at index 4.
			Player.sharedPlayer().particleActiveManager.PlayShieldParticle(Player.sharedPlayer().transform.GetChild(4));
		}
		if (jinxElectricKnief.GetisStartDaoJiShi())
		{
			inElectricKnief = true;
		}
		if (jinxDoubleEnergy.GetisDaoJishi())
		{
			inDoubleEnergy = true;
		}
		SingleTon<BuffManager>.ShareSingleTon.SetBuffisPause(isPause: false);
	}

	public void AddCJBattleT(int second, bool isNeedPause = false)
	{
		// Values of 999 or more are treated as zero; the rest become milliseconds, so 30 gives
		// 30000.
		if (second >= 999)
		{
			second = 0;
		}
		long timeMiao = second * 1000;
		GameBattleManager.instance.AddGameBattleDaoJiShiTimes(timeMiao, isNeedPause);
	}
}
