/*
 * Spawns a coin prefab under a parent and slides it linearly to local X -768, with its pace scaled
 * by the shared move speed. A role that enters the coin's trigger gets the coin data, and the
 * visual is hidden. When the slide ends, the coin unsubscribes and destroys itself, and
 * destruction runs the callback given at creation.
 */
using System;
using UnityEngine;
using DG.Tweening;

public class MarioGuaJiCoin : MonoBehaviour
{
    [SerializeField]
    private GameObject coin;
    [SerializeField]
    private GameObject normal;
    [SerializeField]
    private GameObject _double;

    private MarioGuaJiCoinData curData;
    private Action mOnDestroyCoin;

    private Tweener tweener;

    public static void CreateCoin(Transform parent, MarioGuaJiCoinData coinData, float moveTime, Action onGetCoin)
    {
        // Loads the prefab from Resources each time, then resets its local transform so it starts
        // at the parent's origin.
        GameObject coin = Instantiate<GameObject>(Resources.Load("MarioCoin") as GameObject, parent);
        coin.transform.localPosition = Vector3.zero;
        coin.transform.localEulerAngles = Vector3.zero;
        coin.transform.localScale = Vector3.one;
        // onGetCoin is stored as the destroy callback, so it runs when the object is destroyed,
        // not on pickup.
        coin.GetComponent<MarioGuaJiCoin>().InitGuaJiCoin(coinData, moveTime, onGetCoin);
    }
    private void InitGuaJiCoin(MarioGuaJiCoinData coinData, float moveTime, Action onDestroyCoin)
    {
        curData = coinData;
        mOnDestroyCoin = onDestroyCoin;
        coin.SetActive(true);
        normal.SetActive(!coinData.IsDouble);
        _double.SetActive(coinData.IsDouble);
        // The tween is kept so OnChangeSpeed can rescale it. The ease is linear, so the pace
        // follows timeScale alone.
        tweener = transform.DOLocalMoveX(-768, moveTime).OnComplete(OnFinishTween).SetEase(Ease.Linear);

        MarioDataManager.ShareSingleTon.RegisterMoveSpeedEvent(OnChangeSpeed);
    }

    private void OnTriggerEnter(Collider other)
    {
        MarioGuaJiRole marioRole = other.GetComponent<MarioGuaJiRole>();
        if (marioRole != null)
        {
            marioRole.OnGetCoint(curData);
            // Only the visual child is hidden; the object keeps sliding until its tween completes.
            coin.SetActive(false);
        }
    }

    private void OnChangeSpeed(float speed)
    {
        // timeScale multiplies playback speed: at a constant speed of 1.5, a 1.5 s slide takes 1
        // s.
        tweener.timeScale = speed;
    }

    private void OnFinishTween()
    {
        // Unsubscribes before Destroy so the shared property stops calling into this coin.
        MarioDataManager.ShareSingleTon.UnregisterMoveSpeedEvent(OnChangeSpeed);
        Destroy(gameObject);
    }

    private void OnDestroy()
    {
        mOnDestroyCoin?.Invoke();
    }
}
