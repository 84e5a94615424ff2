/*
 * Keeps several boss models as children of one parent, shows one at a time by index, and forwards
 * state changes to the state machine of the shown model. ShowBossModel must run before the Swich
 * methods, because they use the machine it caches. The auto-refresh flag and the die callback are
 * set on every child at once.
 */
using UnityEngine;
using BrireRel;

public class JXDGMonsterModelView : ViewBase
{

    [SerializeField]
    private Transform traMonsterModelParent;


    private JXDGBossStateMachine curBossStateMachine;

    private System.Action _bossShowStateCB;

    /// <summary>
    /// 显示Boss模型
    /// </summary>
    /// <param name="Index"></param>
	public void ShowBossModel(int Index,bool isNeedRefresh)
    {
        for(int i = 0; i < traMonsterModelParent.childCount; i++)
        {
            if(i == Index)
            {
                traMonsterModelParent.GetChild(i).gameObject.SetActive(true);
                // Cached so later state switches reach this model; an index outside the children
                // hides all of them and keeps the previous cache.
                curBossStateMachine = traMonsterModelParent.GetChild(i).GetComponent<JXDGBossStateMachine>();
                if (isNeedRefresh)
                {
					// The show-state callback runs before the machine enters its show state.
					_bossShowStateCB?.Invoke();
					curBossStateMachine.SwichBossShowState();//更新下boss血量槽
				}
            }
            else
            {
                traMonsterModelParent.GetChild(i).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 获得Monster模型的数量
    /// </summary>
    /// <returns></returns>
    public int GetTransCount()
    {
        return traMonsterModelParent.childCount;
    }

    public void SwichBossHurtState()
    {
        // Uses the cached machine, so it acts on the model last shown by ShowBossModel.
        curBossStateMachine.SwichBossHurtState();
    }

    public void SwichBossDieState()
    {
        curBossStateMachine.SwichBossDieState();
    }

    public void SwichBossShowState()
    {
        curBossStateMachine.SwichBossShowState();
    }

    public void SwichBossIdelState()
    {
        curBossStateMachine.SwichBossIdelState();
    }

    public void IniteJXDGMonsterModelView(System.Action BossShowStateCB)
    {
        _bossShowStateCB = BossShowStateCB;
    }

    /// <summary>
    /// 是否是自动换怪
    /// </summary>
    /// <param name="isAuto"></param>
    public void SetJXDGMonsterStateMachineAutoRefreshMonster(bool isAuto)
    {
        for (int i = 0; i < traMonsterModelParent.childCount; i++)
        {
            // Applies to every child, active or not, so the setting holds for whichever model is
            // shown later; each child must carry a JXDGBossStateMachine.
            traMonsterModelParent.GetChild(i).GetComponent<JXDGBossStateMachine>().SetisAutoRefreshNext(isAuto);
        }
    }

    public void SetBossDieCallBack(System.Action dieCallBack)
    {
        for(int i = 0; i < traMonsterModelParent.childCount; i++)
        {
            // Every model gets the same die callback, so it fires for whichever boss is current.
            traMonsterModelParent.GetChild(i).GetComponent<JXDGBossStateMachine>().SetBossDieCallBack(dieCallBack);
        }
    }
}
