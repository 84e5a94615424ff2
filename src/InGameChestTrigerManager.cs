/*
 * Spawns a pooled chest model under this object, bobs it up and down, and when the player body
 * touches the trigger, records the chest and plays a fly-up-then-shrink animation before returning
 * the model to the pool. ResetDatas has to run first. It kills the old bob tween, destroys the old
 * children and requests the model asynchronously, and only inside that callback does it set
 * currentChestId and re-enable the BoxCollider. On pickup the model is reparented to the player
 * and tweened for upTiming. ChestFlyUpComplete then starts a coroutine that waits upStayTiming and
 * tweens for downTiming, ending in GainChestOver; chestModel is the state all these steps share.
 */
using UnityEngine;
using System.Collections;
using DG.Tweening;
using BrireRel;

public class InGameChestTrigerManager : PathAwareObject
{
    /// <summary>
    /// Sentinel meaning no chest is armed yet; OnTriggerEnter ignores the player while
    /// currentChestId still equals it.
    /// </summary>
    public static string NULL_ID = "NULL_ID";

    private string currentChestId = NULL_ID;

    /// <summary>
    /// Duration in seconds of each of the three fly-up tweens (scale, rotation, position).
    /// </summary>
    public float upTiming = 1f;
    /// <summary>
    /// Pause between the end of the fly-up and the start of the shrink phase.
    /// </summary>
    public float upStayTiming = 0.1f;
    public float downTiming = 1f;
    /// <summary>
    /// Duration of one leg of the idle bob; with Yoyo looping, a full down-up-down cycle takes 1.4
    /// s.
    /// </summary>
    private float upDownTiming = 0.7f;

    /// <summary>
    /// 宝箱预备开起初始状态
    /// </summary>
    public Vector3 preStartlocalPosition = new Vector3(0f, 0f, 0f);
    public Vector3 preStartEulerAngles = new Vector3(-90f, 0f, 0f);

    /// <summary>
    /// Base scale for the pickup tweens: the model starts at 0.8 × 0.7 = 0.56 per axis and grows to
    /// 0.8 × 1.5 = 1.2 over upTiming.
    /// </summary>
    public Vector3 preStartScale = new Vector3(0.8f, 0.8f, 0.8f);
    public float startScale = 0.7f;
    public float targetScale = 1.5f;

    /// <summary>
    /// Local to the player transform, because the model is reparented to the player before this
    /// tween runs.
    /// </summary>
    public Vector3 targetPosition = new Vector3(0f, 2.5f, 0f);
    /// <summary>
    /// DOTween.To interpolates the raw Vector3, so the yaw sweeps through 640 degrees, a little
    /// under two full turns.
    /// </summary>
    public Vector3 targetEulerAngles = new Vector3(0f, 640f, 0f);

    /// <summary>
    /// Rotation target of the shrink phase; that tween starts from whatever localEulerAngles reads
    /// back at that moment.
    /// </summary>
    public Vector3 endEulerAngles = new Vector3(0f, 0f, 0f);

    private GameObject chestModel;

    /// <summary>
    /// Holds the infinite bob tween so it can be killed before a rebuild or a pickup; otherwise it
    /// keeps writing the model's position.
    /// </summary>
    private Tweener unDown;
    /// <summary>
    /// These defaults are overwritten in ResetDatas relative to the model's spawn position.
    /// </summary>
    public Vector3 upPosition = new Vector3(0f, 0.5f, 0f);
    public Vector3 downPosition = new Vector3(0f, -0.5f, 0f);

    /// <summary>
    /// Resolved through the service factory on each access rather than cached.
    /// </summary>
    private AudioService mAudioService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();
        }
    }

    /// <summary>
    /// Registers a pause listener with this object as owner; OnDestroy removes everything
    /// registered under that owner.
    /// </summary>
    void Awake()
    {
        SingleTon<UIListenerData>.ShareSingleTon.GameisPause.AddEvent(this, delegate (bool isPause)
        {
            PauseFun(isPause);
        });
    }

    /// <summary>
    /// Rebuilds the chest: clears the previous model, then requests a new one whose id comes from
    /// the current difficulty.
    /// </summary>
    public override void ResetDatas()
    {
        if (unDown != null)
        {
            // Kill(false) stops the tween where it is, without jumping to its end values.
            unDown.Kill(false);
            unDown = null;
        }

        //destory old chest model
        if (transform.childCount > 0)
        {
            // Destroy is deferred to the end of the frame, so the children would still be counted;
            // DetachChildren unparents them at once so the new model is the only child.
            for (int i = transform.childCount - 1; i >= 0; --i)
            {
                Object.Destroy(transform.GetChild(i).gameObject);
            }
            transform.DetachChildren();
        }

        //create new  chest model
        string chestId = Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GetChestIdByCurrentDifficultLevel();
        // The callback may run later; until it does, chestModel still refers to the previous model
        // (or null), and currentChestId keeps its old value.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(SingleTon<GoodsConfigService>.ShareSingleTon.GetChestsInfo(chestId).InGameChestModelPath, delegate (GameObject gameobject)
        {
            chestModel = gameobject;

            chestModel.transform.parent = transform;
            chestModel.transform.localPosition = preStartlocalPosition;
            chestModel.transform.localEulerAngles = Vector3.zero;
            chestModel.transform.localScale = preStartScale;

            // Child 0 carries the Animator that plays "baoxiang_UI"; DelayResetFeverChestParament
            // disables it again 0.5 s later.
            chestModel.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            chestModel.transform.GetChild(0).GetComponent<Animator>().Play("baoxiang_UI");
            //遍成你有你没有都需要隐藏，有的动画中必然隐藏着，没有的就不存在报空错
            StartCoroutine(DelayResetFeverChestParament());
            chestModel.transform.GetChild(1).gameObject.SetActive(false);

            currentChestId = chestId;

            transform.GetComponent<BoxCollider>().enabled = true;

            // With preStartlocalPosition at zero, the bob runs between y = -0.5 and y = 0.5 and
            // starts at the bottom.
            downPosition = chestModel.transform.localPosition + new Vector3(0f, -0.5f, 0f);
            upPosition = chestModel.transform.localPosition + new Vector3(0f, 0.5f, 0f);
            chestModel.transform.localPosition = downPosition;
            // Loop count -1 with LoopType.Yoyo makes the bob repeat forward and back until it is
            // killed.
            unDown = DOTween.To(() => chestModel.transform.localPosition, x => chestModel.transform.localPosition = x, upPosition, upDownTiming).SetEase(Ease.Linear).SetLoops(-1, LoopType.Yoyo);


        }, null, null, true);

    }

    /// <summary>
    /// After 0.5 s, stops the chest Animator and resets the fever parameters on whatever chestModel
    /// points to at that time.
    /// </summary>
    private IEnumerator DelayResetFeverChestParament()
    {
        yield return new WaitForSeconds(0.5f);
        chestModel.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        chestModel.GetComponent<FeverChestInistalParament>().ResetFeverChestParament();
    }
    // the trigger function, will be called when collider other.
    void OnTriggerEnter(Collider other)
    {
        //make sure collider is player
        if ("PlayerNoumenon" == other.gameObject.name && currentChestId != NULL_ID)
        {
            // Stops the bob so it doesn't fight the fly-up tweens for localPosition.
            if (unDown != null)
            {
                unDown.Kill(false);
            }
            // The chest is credited before any animation, so the reward doesn't depend on the
            // tweens finishing.
            Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainTrophyTreasureChest(currentChestId);
            GameBattleManager.instance.HidePauseBth();
            ScreenshotTool.SetCanAutoPopupShareWindow(false);
            mAudioService.PlaytAudio("SFX_F_GetChest");

            // Disabling the collider prevents a second pickup while the animation plays.
            transform.GetComponent<BoxCollider>().enabled = false;

            // Reparenting makes the following tweens run in player-local space, so the chest
            // follows the moving player.
            chestModel.transform.parent = Player.sharedPlayer().transform;
            chestModel.transform.localPosition = Vector3.zero;

            chestModel.transform.localScale = preStartScale * startScale;

            DOTween.To(() => chestModel.transform.localScale, x => chestModel.transform.localScale = x, preStartScale * targetScale, upTiming).SetEase(Ease.Linear);
            DOTween.To(() => chestModel.transform.localEulerAngles, x => chestModel.transform.localEulerAngles = x, targetEulerAngles, upTiming).SetEase(Ease.Linear);
            // All three tweens share upTiming, and only the position tween carries OnComplete, so
            // it drives the next phase.
            DOTween.To(() => chestModel.transform.localPosition, x => chestModel.transform.localPosition = x, targetPosition, upTiming).SetEase(Ease.OutCubic)
                .OnComplete(ChestFlyUpComplete);
        }
    }

    private void ChestFlyUpComplete()
    {
        // Started by name, so a rename of the coroutine method would not be caught at compile
        // time.
        StartCoroutine("DelayChestFlyUpComplete");
    }

    private IEnumerator DelayChestFlyUpComplete()
    {
        yield return new WaitForSeconds(upStayTiming);

        // Shrinks to zero while falling back to the player's origin; InCubic starts slowly and
        // speeds up toward the end.
        DOTween.To(() => chestModel.transform.localScale, x => chestModel.transform.localScale = x, Vector3.zero, downTiming).SetEase(Ease.Linear);
        DOTween.To(() => chestModel.transform.localEulerAngles, x => chestModel.transform.localEulerAngles = x, endEulerAngles, downTiming).SetEase(Ease.Linear);
        DOTween.To(() => chestModel.transform.localPosition, x => chestModel.transform.localPosition = x, Vector3.zero, downTiming).SetEase(Ease.InCubic)
                .OnComplete(GainChestOver);
    }

    private void GainChestOver()
    {
        // Guards against a reset or pool callback having left chestModel unset.
        if (chestModel != null)
        {
            // Re-enables the Animator that DelayResetFeverChestParament turned off, so the pooled
            // model can animate when it is next handed out.
            chestModel.transform.GetChild(0).GetComponent<Animator>().enabled = true;
            ObjectPool.DefaultObjectPool.returnObjectToPool(chestModel);
        }
    }

    void OnApplicationPause(bool pause)
    {
    }

    void PauseFun(bool pause)
    {
    }

    void OnDestroy()
    {
        SingleTon<UIListenerData>.ShareSingleTon.RemoveAllListeningByObject(this);
    }
}
