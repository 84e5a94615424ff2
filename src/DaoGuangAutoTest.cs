/*
 * Places pooled slash and attack effect objects under a fixed child of the player and hands each
 * back to the object pool after one shared two-second wait. The slash coroutines tell the effect's
 * DaoGuangShowPrefeb which direction to show. They then set the root scale and the first child's
 * local angles and position, using per-weapon DaoGuangVectorControl data when it applies and the
 * generic vectors in the fields otherwise. Facing the other way is done either by a root x scale
 * of -1 or, in the other mode, by mirroring the generic values numerically. StartTestDaoGuang
 * halves time and starts TestDaoGuang, which walks the config list one entry per frame and
 * restores normal time at the end.
 */
using System.Collections;
using UnityEngine;

public class DaoGuangAutoTest : MonoBehaviour
{
    /// <summary>
    /// One WaitForSeconds instance is shared by every coroutine here. It counts scaled time, so at
    /// the 0.5 timeScale set by StartTestDaoGuang the two seconds last four real seconds before an
    /// object goes back to the pool.
    /// </summary>
    private YieldInstruction Yield = new WaitForSeconds(2f);
    /// <summary>
    /// Generic downward-slash child offset and angles, used when no per-weapon values apply. The
    /// mirrored form computed below is position (-0.5, 0.5, 0) with angles (-30, -10, 45).
    /// </summary>
    private Vector3 DaoGuangTongYongDownPos = new Vector3(0.5f, 0.5f, 0f);
    private Vector3 DaoGuangTongYongDownlocalEulerAngles = new Vector3(-30f, 10f, 135f);
    /// <summary>
    /// Generic upward-slash values. Mirrored, they become position (0, 0.5, 0) with angles (-31.5,
    /// 10, 310), since 180 - (-130) = 310.
    /// </summary>
    private Vector3 DaoGuangTongYongUpPos = new Vector3(0f, 0.5f, 0f);
    private Vector3 DaoGuangTongYongUplocalEulerAngles = new Vector3(-31.5f, -10f, -130f);
    /// <summary>
    /// Generic side-slash values. Mirrored, they become position (0.5, 0, 0) with angles (0, 0,
    /// 165).
    /// </summary>
    private Vector3 DaoGuangTongYongPos = new Vector3(-0.5f, 0f, 0f);
    private Vector3 DaoGuangTongYonglocalEulerAngles = new Vector3(0f, 0f, 15f);
    /// <summary>
    /// Mirror constant: a mirrored z angle is jiaodu minus the generic z, alongside a negated y
    /// angle and a negated x position.
    /// </summary>
    private float jiaodu = 180f;

    /// <summary>
    /// Order matters: time is halved and movement paused before the test starts. Only TestDaoGuang
    /// puts timeScale back to 1, and nothing in this class resumes movement.
    /// </summary>
    public void StartTestDaoGuang()
    {
        //测试通用刀光
        Time.timeScale = 0.5f;
        Player.sharedPlayer().basicMovement.PauseMove();
        // The coroutine is started by its string name, so renaming TestDaoGuang breaks this call
        // at run time rather than at compile time.
        StartCoroutine("TestDaoGuang");
    }

    /// <summary>
    /// Reads the default slash id and the config list from the zuoluo data service, then visits the
    /// list entries in order.
    /// </summary>
    public IEnumerator TestDaoGuang()
    {
        string DefaultBaiDaoGuang = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultBaiDaoGuang();
        var list = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDaoGuangConfigList();
        foreach (var item in list)
        {
            // A null entry is skipped before the yield, so it costs no frame.
            if (item == null)
            {
                continue;
            }
            if (item.DaoGuangId == "DaoGuang_Default_C")
            {
                string daoguang = $"-{DefaultBaiDaoGuang}";
            }
            // Waits one frame per non-null entry, so a list with n valid entries finishes after n
            // frames.
            yield return null;
        }
        // Restores normal speed only after the whole list has been walked.
        Time.timeScale = 1;
        Debug.Log("完成刀光测试");

    }

    //进攻反击创建指向左边的粒子
    IEnumerator CreateAttackToLeftParticle(GameObject attack)
    {
        // Both flags stay false without a DaoGuangVectorControl, so the generic side values are
        // used and DaoGuangPos is never dereferenced below.
        bool isNeedControl = false;
        bool DaoGuangIsRight = false;
        DaoGuangVectorControl DaoGuangPos = attack.GetComponent<DaoGuangVectorControl>();
        var daoGuangContoller = attack.GetComponent<DaoGuangShowPrefeb>();
        if (daoGuangContoller != null)
        {
            daoGuangContoller.SetNeedShowPrefeb(DaoGuangType.left);
        }
        // Parenting to the player's child at index 4 comes first, so the local values set
        // afterwards are relative to that anchor.
        attack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        if (DaoGuangPos != null)
        {
            isNeedControl = DaoGuangPos.isNeedControlLeft();
            DaoGuangIsRight = DaoGuangPos.isUesrMianBan();
        }


        //新版自作落的签名刀光，你要每个武器自己设置角度吗
        if (DaoGuangIsRight)
        {
            // Per-weapon left angles and position are used only when isUesrMianBan and
            // isNeedControlLeft are both true. Every other case falls back to the generic side
            // vectors with unit scale.
            if (!isNeedControl)
            {
                attack.transform.localScale = Vector3.one;
                attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
            }
            else
            {
                var type = DaoGuangType.left;
                attack.transform.localScale = Vector3.one;
                attack.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                attack.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);

            }
        }
        else
        {
            attack.transform.localScale = Vector3.one;
            attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
            attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
        }
        // The root is zeroed on the anchor, so only the first child carries the slash offset.
        attack.transform.localPosition = new Vector3(0f, 0f, 0f);
        attack.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        // After the shared wait the object is returned to the pool, and the caller must not keep
        // using it.
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(attack);
    }

    //进攻反击创建指向右边的粒子
    IEnumerator CreateAttackToRightParticle(GameObject attack, bool MonsterIsInGround)
    {
        // Without a DaoGuangVectorControl, both flags stay false and the mode stays
        // JingXiangScale, which gives the generic values flipped by scale.
        bool isNeedControl = false;
        bool DaoGuangIsRight = false;
        DaoGuangMode daoGuangMode = DaoGuangMode.JingXiangScale;
        DaoGuangVectorControl DaoGuangPos = attack.GetComponent<DaoGuangVectorControl>();
        var daoGuangContoller = attack.GetComponent<DaoGuangShowPrefeb>();
        if (daoGuangContoller != null)
        {
            daoGuangContoller.SetNeedShowPrefeb(DaoGuangType.Right);
        }
        attack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        if (DaoGuangPos != null)
        {
            // The right-facing slash reads the left control flag and, below, the left-side data.
            // The right side is not stored separately here.
            isNeedControl = DaoGuangPos.isNeedControlLeft();
            daoGuangMode = DaoGuangPos.GetCurDaoGuangMode();
            DaoGuangIsRight = DaoGuangPos.isUesrMianBan();
        }

        // JingXiangScale flips the whole root with x scale -1 and reuses the left-facing child
        // values unchanged.
        if (daoGuangMode == DaoGuangMode.JingXiangScale)
        {
            if (!DaoGuangIsRight)
            {
                attack.transform.localScale = new Vector3(-1, 1, 1);
                attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
            }
            else if (!isNeedControl)
            {
                attack.transform.localScale = new Vector3(-1, 1, 1);
                attack.transform.GetChild(0).localEulerAngles = DaoGuangTongYonglocalEulerAngles;
                attack.transform.GetChild(0).localPosition = DaoGuangTongYongPos;
            }
            else
            {
                var type = DaoGuangType.left;
                attack.transform.localScale = new Vector3(-1, 1, 1);
                attack.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                attack.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
            }
        }
        else
        {
            if (!DaoGuangIsRight)
            {
                // Other modes mirror the values numerically without setting the scale. For
                // example, generic angles (0, 0, 15) and position (-0.5, 0, 0) become (0, 0, 165)
                // and (0.5, 0, 0).
                attack.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYonglocalEulerAngles.x, -DaoGuangTongYonglocalEulerAngles.y, jiaodu - DaoGuangTongYonglocalEulerAngles.z);
                attack.transform.GetChild(0).localPosition = new Vector3(-DaoGuangTongYongPos.x, DaoGuangTongYongPos.y, DaoGuangTongYongPos.z);
            }
            else
            {
                if (!isNeedControl)
                {
                    attack.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYonglocalEulerAngles.x, -DaoGuangTongYonglocalEulerAngles.y, jiaodu - DaoGuangTongYonglocalEulerAngles.z);
                    attack.transform.GetChild(0).localPosition = new Vector3(-DaoGuangTongYongPos.x, DaoGuangTongYongPos.y, DaoGuangTongYongPos.z);
                }
                else
                {
                    var type = DaoGuangType.left;
                    attack.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                    attack.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                }
            }
        }
        // Against a grounded target the effect sits on the anchor. Otherwise it is lifted 1.8
        // units and tilted -10 degrees about x.
        if (MonsterIsInGround)
        {
            attack.transform.localPosition = new Vector3(0f, 0f, 0f);
            attack.transform.localEulerAngles = new Vector3(0f, 0f, 0f);
        }
        else
        {
            attack.transform.localPosition = new Vector3(0f, 1.8f, 0f);
            attack.transform.localEulerAngles = new Vector3(-10f, 0, 0f);
        }
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(attack);
    }

    //上挑刀光
    IEnumerator CreateattackUpParticle(GameObject attackUp, bool IsLeftHand, bool MonsterIsInGround)
    {
        // The flags stay false and the mode stays JingXiangScale unless the effect carries a
        // DaoGuangVectorControl.
        bool isNeedControl = false;
        bool DaoGuangIsRight = false;
        DaoGuangVectorControl DaoGuangPos = attackUp.GetComponent<DaoGuangVectorControl>();
        DaoGuangMode daoGuangMode = DaoGuangMode.JingXiangScale;
        var daoGuangContoller = attackUp.GetComponent<DaoGuangShowPrefeb>();

        //为了默认刀光和为打击的区分
        if (IsLeftHand)
        {
            // The left hand shows the RightUp variant with unit scale. The other hand shows LeftUp
            // and goes through the two facing modes. Both hands read the LeftUp control flag and
            // LeftUp data.
            if (daoGuangContoller != null)
            {
                daoGuangContoller.SetNeedShowPrefeb(DaoGuangType.RightUp);
            }
            if (DaoGuangPos != null)
            {
                isNeedControl = DaoGuangPos.isNeedControlLeftUp();
                DaoGuangIsRight = DaoGuangPos.isUesrMianBan();
            }

            //新版自作落的签名刀光，你要每个武器自己设置角度吗
            if (DaoGuangIsRight)
            {
                if (!isNeedControl)
                {
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                }
                else
                {
                    var type = DaoGuangType.LeftUp;
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                    attackUp.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                }
            }
            else
            {
                attackUp.transform.localScale = Vector3.one;
                attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
            }
        }
        else
        {
            if (daoGuangContoller != null)
            {
                daoGuangContoller.SetNeedShowPrefeb(DaoGuangType.LeftUp);
            }
            if (DaoGuangPos != null)
            {
                isNeedControl = DaoGuangPos.isNeedControlLeftUp();
                daoGuangMode = DaoGuangPos.GetCurDaoGuangMode();
                DaoGuangIsRight = DaoGuangPos.isUesrMianBan();
            }
            // JingXiangScale keeps the child values and flips the root with x scale -1.
            if (daoGuangMode == DaoGuangMode.JingXiangScale)
            {
                //新版自作落的签名刀光，你要每个武器自己设置角度吗
                if (!DaoGuangIsRight)
                {
                    attackUp.transform.localScale = new Vector3(-1, 1, 1);
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                }
                else if (!isNeedControl)
                {
                    attackUp.transform.localScale = new Vector3(-1, 1, 1);
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongUplocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongUpPos;
                }
                else
                {
                    var type = DaoGuangType.LeftUp;
                    attackUp.transform.localScale = new Vector3(-1, 1, 1);
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                    attackUp.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                }
            }
            else
            {
                //镜像
                if (!DaoGuangIsRight)
                {
                    // Numeric mirror of the generic up values: angles (-31.5, -10, -130) become
                    // (-31.5, 10, 310), and position (0, 0.5, 0) keeps its numbers.
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongUplocalEulerAngles.x, -DaoGuangTongYongUplocalEulerAngles.y, jiaodu - DaoGuangTongYongUplocalEulerAngles.z);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(-DaoGuangTongYongUpPos.x, DaoGuangTongYongUpPos.y, DaoGuangTongYongUpPos.z);
                }
                else
                {
                    if (!isNeedControl)
                    {
                        attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongUplocalEulerAngles.x, -DaoGuangTongYongUplocalEulerAngles.y, jiaodu - DaoGuangTongYongUplocalEulerAngles.z);
                        attackUp.transform.GetChild(0).localPosition = new Vector3(-DaoGuangTongYongUpPos.x, DaoGuangTongYongUpPos.y, DaoGuangTongYongUpPos.z);
                    }
                    else
                    {
                        var type = DaoGuangType.LeftUp;
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                        attackUp.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                    }
                }
            }
        }
        // Parenting comes after the child setup here. The child values are local to the root and
        // stay as set, and the root's local pose set next is relative to the anchor.
        attackUp.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        if (MonsterIsInGround)
        {
            attackUp.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        else
        {
            // In the air, the per-weapon air offset is used when the component exists; otherwise
            // the effect is placed 2 units up.
            attackUp.transform.localPosition = DaoGuangPos != null ? DaoGuangPos.GetKongZhongPos() : new Vector3(0f, 2f, 0f);
        }
        // Identity rotation, equivalent to zero local Euler angles.
        attackUp.transform.localRotation = Quaternion.identity;
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(attackUp);
    }

    //下劈刀光
    IEnumerator PlayerPitchDownAttack(GameObject attackUp, bool IsLeftHand)
    {
        // The flags stay false and the mode stays JingXiangScale unless a DaoGuangVectorControl is
        // present, which keeps DaoGuangPos from being dereferenced while null.
        bool isNeedControl = false;
        bool DaoGuangIsRight = false;
        DaoGuangMode daoGuangMode = DaoGuangMode.JingXiangScale;
        DaoGuangVectorControl DaoGuangPos = attackUp.GetComponent<DaoGuangVectorControl>();
        var daoGuangContoller = attackUp.GetComponent<DaoGuangShowPrefeb>();
        // The left hand shows RightDown with unit scale. The other hand shows LeftDown, mirrored
        // by scale or numerically depending on the mode. Both hands read the LeftDown flag and
        // data.
        if (IsLeftHand)
        {
            if (daoGuangContoller != null)
            {
                daoGuangContoller.SetNeedShowPrefeb(DaoGuangType.RightDown);
            }
            if (DaoGuangPos != null)
            {
                isNeedControl = DaoGuangPos.isNeedControlLeftDown();
                DaoGuangIsRight = DaoGuangPos.isUesrMianBan();
            }

            //新版自作落的签名刀光，你要每个武器自己设置角度吗
            if (DaoGuangIsRight)
            {
                if (!isNeedControl)
                {
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                }
                else
                {
                    var type = DaoGuangType.LeftDown;
                    attackUp.transform.localScale = Vector3.one;
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                    attackUp.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                }
            }
            else
            {
                attackUp.transform.localScale = Vector3.one;
                attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
            }
        }
        else
        {
            if (daoGuangContoller != null)
            {
                daoGuangContoller.SetNeedShowPrefeb(DaoGuangType.LeftDown);
            }
            if (DaoGuangPos != null)
            {
                isNeedControl = DaoGuangPos.isNeedControlLeftDown();
                daoGuangMode = DaoGuangPos.GetCurDaoGuangMode();
                DaoGuangIsRight = DaoGuangPos.isUesrMianBan();
            }
            if (daoGuangMode == DaoGuangMode.JingXiangScale)
            {
                if (DaoGuangIsRight)
                {
                    //新版自作落的签名刀光，你要每个武器自己设置角度吗
                    if (!isNeedControl)
                    {
                        attackUp.transform.localScale = new Vector3(-1, 1, 1);
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                        attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                    }
                    else
                    {
                        var type = DaoGuangType.LeftDown;
                        attackUp.transform.localScale = new Vector3(-1, 1, 1);
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                        attackUp.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                    }
                }
                else
                {
                    attackUp.transform.localScale = new Vector3(-1, 1, 1);
                    attackUp.transform.GetChild(0).localEulerAngles = DaoGuangTongYongDownlocalEulerAngles;
                    attackUp.transform.GetChild(0).localPosition = DaoGuangTongYongDownPos;
                }
            }
            else
            {

                //不用镜像
                if (DaoGuangIsRight)
                {
                    if (!isNeedControl)
                    {
                        // Numeric mirror of the generic down values: angles (-30, 10, 135) become
                        // (-30, -10, 45), and position (0.5, 0.5, 0) becomes (-0.5, 0.5, 0).
                        attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongDownlocalEulerAngles.x, -DaoGuangTongYongDownlocalEulerAngles.y, jiaodu - DaoGuangTongYongDownlocalEulerAngles.z);
                        attackUp.transform.GetChild(0).localPosition = new Vector3(-DaoGuangTongYongDownPos.x, DaoGuangTongYongDownPos.y, DaoGuangTongYongDownPos.z);
                    }
                    else
                    {
                        var type = DaoGuangType.LeftDown;
                        attackUp.transform.GetChild(0).localEulerAngles = DaoGuangPos.GetEulerAngles(type);
                        attackUp.transform.GetChild(0).localPosition = DaoGuangPos.GetLocPosition(type);
                    }
                }
                else
                {
                    attackUp.transform.GetChild(0).localEulerAngles = new Vector3(DaoGuangTongYongDownlocalEulerAngles.x, -DaoGuangTongYongDownlocalEulerAngles.y, jiaodu - DaoGuangTongYongDownlocalEulerAngles.z);
                    attackUp.transform.GetChild(0).localPosition = new Vector3(-DaoGuangTongYongDownPos.x, DaoGuangTongYongDownPos.y, DaoGuangTongYongDownPos.z);
                }
            }
        }
        attackUp.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        // There is no grounded or airborne choice here: the root is always placed at the anchor.
        attackUp.transform.localPosition = new Vector3(0f, 0, 0f);
        attackUp.transform.localRotation = Quaternion.identity;
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(attackUp);
    }

    //创建斜坡AOE
    IEnumerator CreateSlopeAOEParticle(GameObject slopeAOE)
    {
        // Uses the same anchor as the slashes, and scale is reset to one, so a mirrored scale from
        // earlier pool use does not carry over.
        slopeAOE.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        slopeAOE.transform.localScale = Vector3.one;
        // Half a unit ahead of the anchor along local z.
        slopeAOE.transform.localPosition = new Vector3(0, 0, 0.5f);
        slopeAOE.transform.localRotation = Quaternion.identity;
        // Reads the world height after parenting and placement, so AoeKeepDown stores the spawn
        // height; reading it earlier would take the pooled object's previous position. The prefab
        // must carry AoeKeepDown, or this line throws.
        slopeAOE.GetComponent<AoeKeepDown>().positionY = slopeAOE.transform.position.y;
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(slopeAOE);
    }

    /// <summary>
    /// Places the tread effect half a unit below and one unit ahead of the anchor, then pools it
    /// after the shared wait.
    /// </summary>
    IEnumerator CreateTreadParticle(GameObject treadHead)
    {
        // ReSharper disable once Unity.InefficientPropertyAccess
        treadHead.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        treadHead.transform.localScale = Vector3.one;
        treadHead.transform.localPosition = new Vector3(0, -0.5f, 1f);
        treadHead.transform.localRotation = Quaternion.identity;
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(treadHead);
    }

    //英雄释放地面前顶攻击
    IEnumerator CreateForwardAttack(GameObject forwardAttack)
    {
        // Places the forward attack exactly on the anchor with unit scale and no rotation, then
        // pools it after the shared wait.
        forwardAttack.transform.parent = Player.sharedPlayer().transform.GetChild(4);
        forwardAttack.transform.localScale = Vector3.one;
        forwardAttack.transform.localRotation = Quaternion.identity;
        forwardAttack.transform.localPosition = new Vector3(0f, 0f, 0);
        yield return Yield;
        ObjectPool.DefaultObjectPool.returnObjectToPool(forwardAttack);
    }
}
