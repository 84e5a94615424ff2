/*
 * Runs the electric knife power-up on the player. OnElectricKnife starts or extends it, hides the
 * normal weapon, moves the knife model into its place and shows a buff icon whose expiry calls
 * KillElectricKnief. That call clears the shared ToolManager flag and restores the weapon through
 * the DelayDisable coroutine. While the flag is set, CreateLigthing marks struck monsters to die
 * by lightning.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using JinxServiceImpl;

public class JinxElectricKnife : MonoBehaviour
{
	private float useTime;
	private float totalTime;
	private bool isDaoJishiStart = false;
	public static float secondPostionRate = 0.2f;
	public static float thirdPostionRate = 0.6f;
	public static float electricNormalLength = 5f;
	public static float electricNormalX = 3f;
	public static float electricNormalY = 1f;
	
	public Monster originMontser = null ;
	
	List<Monster> attackedMonster = null ;
	
	private AudioService mAudioService {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
		}
	}
	
	private RenWuJianTingManager mRenWuJianTingManager {
		get {
			return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager();
		}
	}
	
	GameObject weaponGo;
	GameObject dianDaoGo;

    public void OnElectricKnife(float time = 0 , bool isNeedShowZCicon = true)
    {
		// Models swap only on the first activation, while no time is pending; a later pickup just
		// adds time. Stopping DelayDisable by name, the same way it was started, keeps a restore
		// queued by an earlier end from re-showing the weapon.
		if(totalTime <= 0)
        {
            StopCoroutine("DelayDisable");
			if(weaponGo == null)
			{
				weaponGo = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetChild(6).GetChild(0).GetChild(0).gameObject;
			}
			
			if(dianDaoGo == null){
				dianDaoGo = Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetChild(6).GetChild(2).GetChild(0).gameObject ;
			}
			SetWeaponToKnief();
		}
		TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_FLASH_TOOL,1) ;
		TaskService.SharedTaskService.OnKPIChanged(TaskService.TARGET_TYPE_PICK_TOOL_ANY, 1);
		if (!Player.sharedPlayer().isGuide) {
			mRenWuJianTingManager.AddGetBattleTool(FaLaoHuHang.JiaFaLao(1));
		}
		
	    float toolDuration = JinxServiceFactory.SharedJinxServiceFactory()
	        .GetToolService().GetInGameToolDuration(JINX_TOOL_TYPE.ELECTRIC_KNIFE) + JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().AddElectricKniefTimes;
	    // A nonzero time replaces the whole duration, bonus included. With base 10 and bonus 2,
	    // time 0 gives 12 and time 5 gives 5.
	    if (time != 0)
	    {
	        toolDuration = time;
	    }

	    // Pickups stack: a second 12-second pickup while active makes totalTime 24, but the icon
	    // is told only 12.
	    totalTime += toolDuration;
	    
	    if(isNeedShowZCicon)
	    	GameBattleManager.instance.AddBattleGetBuffICON(BuffType.KNIEF, toolDuration, KillElectricKnief);

        useTime = 0;
        ToolManager.sharedToolManager.inElectricKnief = true;
        isDaoJishiStart = true;
		if(attackedMonster == null){
			attackedMonster = new List<Monster>() ;
		}else {
			attackedMonster.Clear() ;
		}
    }

    // Use this for initialization
    void Start()
    {
        totalTime = 0;
        isDaoJishiStart = false;
        useTime = 0;
    }

    // Update is called once per frame
    void Update()
    {

    }

    void KillElectric()
    {
        useTime = 0;
        totalTime = 0;
        isDaoJishiStart = false;
		ToolManager.sharedToolManager.inElectricKnief = false;
		GameBattleManager.instance.RemoveBattleGetBuffICON(BuffType.KNIEF);
        //武器恢复显示，dianDao的父节点设置回原来
        SetWeaponToNormal();
    }
	
	public void SetWeaponToNormal(){
		StartCoroutine("DelayDisable");
	}
	
	IEnumerator DelayDisable(){		
		dianDaoGo.GetComponent<Animation>().Play("DianDaoShow");
        yield return new WaitForSeconds(0.06f);
		weaponGo.SetActive(true);
		// Puts the knife back where it was found. weaponGo's parent is child 0 of child 6, so
		// parent.parent is child 6, and its child at index 2 is the knife's original holder.
		dianDaoGo.transform.parent = weaponGo.transform.parent.parent.GetChild(2) ;
	}
	
	public void SetWeaponToKnief(){
		if(weaponGo == null)
		{
			return;
		}
		weaponGo.SetActive(false);
		// Child 1, beside the weapon, holds the knife; zeroed local position and rotation snap it
		// there.
		dianDaoGo.transform.parent = weaponGo.transform.parent.GetChild(1);
		dianDaoGo.transform.localPosition = Vector3.zero;
		dianDaoGo.transform.localRotation = Quaternion.identity;
	}

    public void KillElectricKnief()
    {
        if (isDaoJishiStart)
        {
            useTime = totalTime + 1f;
            KillElectric();
        }

    }
	
	public void CreateLigthing(Monster monster){
		
		// Does nothing unless the ToolManager knife flag, which KillElectric clears, is set.
		if (useTime < 0 || !ToolManager.sharedToolManager.inElectricKnief)
			return;
		
		originMontser = monster ;
		mAudioService.StopAudio ("SFX_ElectircSword_Attack");
		mAudioService.PlaytAudio ("SFX_ElectircSword_Attack", 1, false);
		originMontser.GetComponent<Monster>().onKillMonsterKPIChange(6) ;
		monster.SetDieExplosionPriority (DieExplosionPriority.SLAY_BY_LIGHTING);
	}

    public void OnDestroy()
    {
        isDaoJishiStart = false;
    }
	
	public void AddAttackedMontser(Monster monsterInRange)
	{
		if(!attackedMonster.Contains (monsterInRange)){
			attackedMonster.Add (monsterInRange) ;

        }

        // Sorts ascending by world z, so monsters at z 5, 2 and 9 end up as 2, 5, 9. The list is
        // re-sorted on every call, even for a monster already present.
        attackedMonster.Sort((left, right) =>
        {
            if (left.gameObject.transform.position.z > right.gameObject.transform.position.z)
            {
                return 1;
            }
            else if (left.gameObject.transform.position.z == right.gameObject.transform.position.z)
            {
                return 0;
            }
            else
            {
                return -1;
            }
        });
	}

    public bool GetisStartDaoJiShi()
    {
        return isDaoJishiStart;
    }

}
