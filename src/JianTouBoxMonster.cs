/*
 * A breakable box monster showing one arrow, chosen on every reset from Left, Right or Up. A side
 * changes to Up when a 20-unit raycast on layer 25 from the spawn point hits something in that
 * direction. Any hit through MonsterBackMove destroys the box. If the player's attack direction
 * matches the arrow, the hit also plays a voice clip and calls GetHuodongBi2(5). Death swaps the
 * intact model for the broken one, and AfterReset swaps them back. The box returns to the pool
 * once the player is close enough.
 */
using UnityEngine;
using BrireRel;
public class JianTouBoxMonster : Monster {
    string BoomAnimationName = "BaZiLieKai";

    /// <summary>
    /// SetSuiJiFangXiang never picks Down, so _gobjDown is hidden after every reset.
    /// </summary>
    private FangXiang CurFangXiangType;

    [SerializeField]
    private GameObject _gobjUp;
    [SerializeField]
    private GameObject _gobjDown;
    [SerializeField]
    private GameObject _gobjRight;
    [SerializeField]
    private GameObject _gobjLeft;
    [SerializeField]
    private Animation _BaZiAniMation;
    [SerializeField]
    private AnimationEventControl _AnimationEventControl;


    [SerializeField]
    private GameObject _WanZhengModel;
    [SerializeField]
    private GameObject _PoSuiModel;


    /// <summary>
    /// MonsterBackMove sets this flag, and MonsterDie reads and clears it in the same call.
    /// </summary>
    bool isRightFangXiang = false;

    Ray RightRay;
    Ray LeftRay;

    RaycastHit[] RightHits;
    RaycastHit[] LeftHits;
    RaycastHit hitInfo;

    protected override void Awake() {
        base.Awake();

    }

    public override void AfterReset() {
        base.AfterReset();
        if (monsterLifeBar != null) {
            monsterLifeBar.ReturnLifeBar();
        }

        // Both rays start at the born local position converted to world space, and they point
        // along world X.
        RightRay.origin = transform.TransformPoint(gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition());
        RightRay.direction = Vector3.right.normalized;

        LeftRay.origin = transform.TransformPoint(gameObject.GetComponent<PathAwareObjectChildForMonster>().GetBornLocalPosition());
        LeftRay.direction = Vector3.left.normalized;
        // This call has to come after the ray setup, because SetSuiJiFangXiang casts these rays.
        SetSuiJiFangXiang();



        _WanZhengModel.SetActive(true);
        _PoSuiModel.SetActive(false);
    }



    public override void SetMonsterBlood(bool isAttack = false) {
    }
    /// <summary>
    /// Every call ends in MonsterDie, whatever the attack. The attack status only decides whether
    /// the bonus is granted.
    /// </summary>
    public override void MonsterBackMove(bool isNeedJump, MonsterState state, bool isMonster = false,
        bool isfromPlayer = false, bool isBombAttack = false, bool isThiefMonster = false, bool isBeAttacked = false, bool isSpecialMonster = false) {

        isRightFangXiang = false;
        // For example, with the arrow at Up only FORWARD_ATTACK matches. Jump, roll and tread
        // attacks never match.
        switch (Player.sharedPlayer().playerAttackStatus) {
            case PlayerAttackStatus.LEFT_ATTACK:
                if (CurFangXiangType == FangXiang.Left) {
                    isRightFangXiang = true;
                }
                break;
            case PlayerAttackStatus.RIGHT_ATTACK:
                if (CurFangXiangType == FangXiang.Right) {
                    isRightFangXiang = true;
                }
                break;
            case PlayerAttackStatus.FORWARD_ATTACK:
                if (CurFangXiangType == FangXiang.Up) {
                    isRightFangXiang = true;
                }
                break;
            case PlayerAttackStatus.JUMP_ATTACK:
                break;
            case PlayerAttackStatus.ROLL_ATTACK:
                break;
            case PlayerAttackStatus.TREAD_ATTACK:
                break;
            default:
                break;
        }

        MonsterDie();

    }
    public override void MonsterDie(bool isReturn = false) {
        // isDie stops a second call from repeating the effects.
        if (!isDie) {

            if (isRightFangXiang) {
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().StopYuYin("SFX_BINGO");
                JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayYuYin("SFX_BINGO");
                Player.sharedPlayer().ingamedatamanager.GetHuodongBi2(5);
            }


            _WanZhengModel.SetActive(false);
            _PoSuiModel.SetActive(true);

            isRightFangXiang = false;

            HideColliderImmediate();

            // The explosion sound is skipped when isReturn is set or the player is in fever.
            if (!isReturn && !playerScript.isFever) {
                mAudioService.PlayYinXiao("SFX_BaZiBaoZha", 1f);
            }
            isDie = true;
        }
    }
    void SetSuiJiFangXiang() {
        // Integer Range(0, 3) returns 0, 1 or 2, so the default branch is never reached.
        switch (UnityEngine.Random.Range(0, 3)) {
            case 0:
                CurFangXiangType = FangXiang.Left;
                break;
            case 1:
                CurFangXiangType = FangXiang.Right;
                break;
            case 2:
                CurFangXiangType = FangXiang.Up;
                break;
            default:

                break;
        }

        // A blocked side falls back to Up. For example, if Right is chosen and the right ray hits
        // something, the result is Up, which makes Up more likely than one in three.
        if (CheckCanChangeRight() == false) {
            if (CurFangXiangType == FangXiang.Right) {
                CurFangXiangType = FangXiang.Up;
            }
        }
        if (CheckCanChangeLfet() == false) {
            if (CurFangXiangType == FangXiang.Left) {
                CurFangXiangType = FangXiang.Up;
            }
        }

        // Exactly one arrow object is shown, the one that matches the final direction.
        _gobjUp.SetActive(CurFangXiangType == FangXiang.Up);
        _gobjRight.SetActive(CurFangXiangType == FangXiang.Right);
        _gobjLeft.SetActive(CurFangXiangType == FangXiang.Left);
        _gobjDown.SetActive(CurFangXiangType == FangXiang.Down);

    }

    public FangXiang GetFangXinag() {
        return CurFangXiangType;
    }

    bool CheckCanChangeRight() {

        // Only colliders on layer 25 within 20 units count, and any single hit blocks that side.
        RightHits = Physics.RaycastAll(RightRay, 20f, 1 << 25);

        if (RightHits.Length == 0)
            return true;
        else
            return false;
    }


    bool CheckCanChangeLfet() {
        LeftHits = Physics.RaycastAll(LeftRay, 20f, 1 << 25);
        if (LeftHits.Length == 0)
            return true;
        else
            return false;
    }
    protected override void HuiShouMonster() {
        // For example, with MonsterSlepDis at 300 the box is pooled once distanceWithPlayer falls
        // below 250.
        if (distanceWithPlayer < ObstacleManager.MonsterSlepDis - 50) {
            if (monsterLifeBar != null) {
                monsterLifeBar.ReturnLifeBar();
            }
            ObjectPool.DefaultObjectPool.returnObjectToPool(this.gameObject);
        }
    }



}
