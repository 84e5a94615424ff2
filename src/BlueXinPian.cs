/*
 * A pooled obstacle that, each time it is enabled, becomes either a good version (currency trigger
 * and good art) or a bad version (damage trigger and bad art). Touching either trigger returns the
 * object to the pool, and the good one first plays a pickup effect on the player.
 */
using System;
using UnityEngine;

public class BlueXinPian : DongTaiZhangAiManagerBase
{

    [SerializeField]
    private ReduceBloodTriigger curReduceBloodTriigger;
    [SerializeField]
    private BlueXinPianAddBiTrigger curAddHuoBiTrigger;
    [SerializeField]
    private GameObject BadArt;
    [SerializeField]
    private GameObject GoodArt;
    private bool isGood;
    private Player playerScript
    {
        get
        {
            return Player.sharedPlayer();
        }
    }
    protected override void Awake()
    {
        base.Awake();
        // The callbacks are registered once in Awake. Because pooled objects are re-enabled rather
        // than rebuilt, they keep working across reuses.
        curAddHuoBiTrigger.SetTouchDo(() =>
         {
             playerScript.particleActiveManager.CreateGetBluXinPianTeXia();
             ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
         });
        curReduceBloodTriigger.SetTouchDo(() =>
         {
             ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
         });
    }
    /// <summary>
    /// Percent chance of the good version. Example: with 50, rolls 0 to 49 are good and 50 to 99
    /// are bad; 0 makes every roll bad and 100 makes every roll good.
    /// </summary>
    [SerializeField]
    private int GailvGood =50;
    private void OnEnable()
    {

        Debug.Log("");

        // Random.Range with ints excludes 100, so the roll is 0 to 99 and is redone on every
        // enable.
        if (UnityEngine.Random.Range(0, 100) >= GailvGood)
        {
            curReduceBloodTriigger.gameObject.SetActive(true);
            curAddHuoBiTrigger.gameObject.SetActive(false);
            BadArt.SetActive(true);
            GoodArt.SetActive(false);
            isGood = false;
        }
        else
        {
            curReduceBloodTriigger.gameObject.SetActive(false);
            curAddHuoBiTrigger.gameObject.SetActive(true);
            BadArt.SetActive(false);
            GoodArt.SetActive(true);
            isGood = true;
        }
    }
}
