/*
 * Attaches a monster's life bar, pulled from an object pool, to the 3D UI root and keeps it facing
 * the camera at this object's position. Reset gets or reuses the container and then calls
 * FinishReset, which finds the monster (this object's great-grandparent) and the player. Each
 * frame, AfterUpdate shows either the life bar or the YuanPan view once the player is close
 * enough. Damage calls then forward current and max blood to the LifeBarViewModel.
 */
using UnityEngine;
using UnityEngine.UI;

public class MonsterLifeBar : MonoBehaviour
{
    [HideInInspector]
    public float monsterBlood;
    public float monsterMaxBlood;

    /// <summary>
    /// Set true by ShowLifeBar and ShowYuanPan and back to false by FinishReset, so AfterUpdate
    /// shows a bar at most once per reset.
    /// </summary>
    public bool isShowing;
    [HideInInspector]
    GameObject monster;
    private Monster monsterScript;
    private Player playerScript;
    [HideInInspector]
    public GameObject lifeBarContainer;
    private GameObject panel;
    private GameObject mainCamera;
    private GameObject lifePoint;
    [HideInInspector]
    public LifeBarViewModel CurLifeBarVW;

    /// <summary>
    /// With no container yet, the pooled "LifeBarPanel" arrives through a callback, and FinishReset
    /// runs inside it; until then monster and playerScript stay null and AfterUpdate returns early.
    /// </summary>
    public void Reset()
    {
        if (lifeBarContainer == null)
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool("LifeBarPanel",  delegate (GameObject gameobject)
            {

                lifeBarContainer = gameobject;
                lifeBarContainer.transform.localScale = Vector3.one;
                lifeBarContainer.transform.localPosition = Vector3.zero;
                CurLifeBarVW = lifeBarContainer.transform.GetComponent<LifeBarViewModel>();

                if (panel == null)
                {
                    panel = QuickGet3DUiRoot.sharedRoot().gameObject;
                }
                if (mainCamera == null)
                {
                    mainCamera = Camera.main.gameObject;
                }

                // The bar is placed under the first child of the 3D UI root, so that root must
                // have at least one child.
                lifeBarContainer.transform.parent = panel.transform.GetChild(0);
                FinishReset();
            });

        }
        else
        {

            CurLifeBarVW.HideView();
            if (panel == null)
            {
                panel = QuickGet3DUiRoot.sharedRoot().gameObject;
            }
            if (mainCamera == null)
            {
                mainCamera = Camera.main.gameObject;
            }

            lifeBarContainer.transform.parent = panel.transform.GetChild(0);

            FinishReset();

        }



    }

    void Update()
    {
        AfterUpdate();
    }

    public void ReturnLifeBar()
    {
        if (CurLifeBarVW != null)
        {
            CurLifeBarVW.HideView();
        }
    }
    public void ShowLifeBar()
    {
        CurLifeBarVW.ShowView(true);
        isShowing = true;
    }

    public void HideLifeBar()
    {
        CurLifeBarVW.HideView();
    }

    public void ShowYuanPan()
    {
        CurLifeBarVW.ShowXueICONYuanPan(true);
        isShowing = true;
    }

    public void HideYuanpan()
    {
        CurLifeBarVW.ShowXueICONYuanPan(false);
    }

    public void HideAllBlood()
    {
        CurLifeBarVW.HideView();
    }

    /// <summary>
    /// 短暂变身
    /// 将血条变完美
    /// </summary>
    public void PreChangeToPerfectBar()
    {
        CurLifeBarVW.PreChangeToPerfectBar();
    }

    /// <summary>
    ///  完美变身结束
    /// 将血条变回一般
    /// </summary>
    public void ChangeToNormalBar()
    {
        CurLifeBarVW.ChangeToNormalBar();
    }

    /// <summary>
    /// 怪物血量信息初始化
    /// </summary>
    /// <param name="blood"></param>
    public virtual void InitMonsterBlood(float blood)
    {
        // Max is set equal to the starting value, so the bar starts full.
        monsterBlood = blood;
        monsterMaxBlood = blood;
        CurLifeBarVW.IniteLifeInfo(blood);
        CurLifeBarVW.SetGreenLifeBar();
    }

    /// <summary>
    /// 减血
    /// </summary>
    /// <param name="blood"></param>
    public virtual void SubtractLifeBar(float blood)
    {
        // There is no lower bound: 30 left minus a hit of 50 gives -20, which is passed with the
        // max to the view.
        monsterBlood -= blood;

        CurLifeBarVW.AddLifeBar(monsterBlood, monsterMaxBlood);
    }

    public void SetGreenLifeBar()
    {
        CurLifeBarVW.SetGreenLifeBar();
    }

    /// <summary>
    /// Hook called last in FinishReset, after monster, monsterScript and playerScript are set.
    /// </summary>
    public virtual void AfterReset()
    {
    
    }

    public virtual void AfterUpdate()
    {
        // Stops while the monster's great-grandparent object is scaled to zero, or before
        // FinishReset has found the monster and player.
        if (transform.parent.parent.parent.gameObject.transform.localScale == Vector3.zero || monster == null || playerScript == null)
            return;

        // Only the z gap counts here: monster z 20 and player z 5 give 15, which must be within
        // showLifeBarDistance.
        if (Mathf.Abs(monster.transform.position.z - playerScript.transform.position.z) <= monsterScript.showLifeBarDistance && !isShowing)
        {
            // Monsters whose name starts with "E_F_F" skip the height check of 6 units.
            if (Mathf.Abs(monster.transform.GetChild(0).position.y - playerScript.transform.position.y) <= 6 || monster.name.StartsWith("E_F_F"))
            {
                if (!playerScript.CreateRoadFever)
                {
                    if (WhichBarShow())
                    {
                        ShowLifeBar();
                    }
                    else
                    {
                        ShowYuanPan();
                    }
                    // isShowing stays true after this hide, so a SpecialMonster's bar is not shown
                    // again until the next reset.
                    if (monster.GetComponent<SpecialMonster>() != null)
                    {
                        HideLifeBar();
                        HideYuanpan();
                    }
                }
                else
                {
                    // isShowing stays false here, so the check runs again on every frame while
                    // CreateRoadFever is on.
                    HideLifeBar();
                    HideYuanpan();
                }
            }

        }


        if (lifeBarContainer != null)
        {
            // Turns the bar to face along the line from the camera to the monster's first child,
            // then moves it to lifePoint, which is this object.
            var targetRotation = Quaternion.LookRotation(monster.transform.GetChild(0).position - mainCamera.transform.position);
            lifeBarContainer.transform.rotation = targetRotation;
            lifeBarContainer.transform.position = lifePoint.transform.position;
        }
    }

    /// <summary>
    /// Returning true picks the life bar and false picks YuanPan, and subclasses can override this
    /// choice.
    /// </summary>
    public virtual bool WhichBarShow()
    {
        return true;
    }

    void FinishReset()
    {
        lifePoint = gameObject;
        isShowing = false;

        HideLifeBar();
        HideYuanpan();
        monster = transform.parent.parent.parent.gameObject;
        monsterScript = monster.GetComponent<Monster>();
        playerScript = Player.sharedPlayer();
        ChangeToNormalBar();
        AfterReset();
    }
}
