/*
 * Plays a hop for a pooled chest object: FlyToChareter tweens its stored local coordinates, one
 * tween writes them to the transform on each update, and when that tween ends a sound plays and
 * the object is deactivated and returned to ObjectPool after a further delay.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

public class ChestFlyInGame : MonoBehaviour
{
    private float treasureFlyTime = 0.65f;
    private float diamondYOffSet = 2.0f;
    private float waitTime = 0.65f;
    private Sequence treasureYsequence;
    [HideInInspector]
    public float treasureLocalX;

    [HideInInspector]
    public float treasureLocalY;

    [HideInInspector]
    public float treasureLocalZ;

    private AudioService mAudioService => JinxServiceFactory.SharedJinxServiceFactory().GetAudioService();

    public void FlyToChareter()
    {
        treasureYsequence = DOTween.Sequence();
        //设置出现的次数和类型
        treasureYsequence.SetLoops(1);
        treasureLocalX = this.transform.localPosition.x;
        treasureLocalY = this.transform.localPosition.y;
        treasureLocalZ = this.transform.localPosition.z;

        // Y rises by diamondYOffSet over half the time, then moves to diamondYOffSet as an
        // absolute local value, not a relative one: starting at y 1 it goes to 3, then to 2,
        // taking 0.325 s for each leg.
        Tween first = DOTween.To(() => { return treasureLocalY; }, x => treasureLocalY = x, this.transform.localPosition.y + diamondYOffSet, treasureFlyTime / 2).SetEase(Ease.Linear);
        Tween second = DOTween.To(() => { return treasureLocalY; }, x => treasureLocalY = x, diamondYOffSet, treasureFlyTime / 2).SetEase(Ease.Linear);
        // Only this tween calls SetTreasurePosition, so the Y from the sequence and the Z from
        // four reach the transform only while it is updating; its completion starts the pickup
        // sound and the pool return.
        Tween three = DOTween.To(() => { return treasureLocalX; }, x => { treasureLocalX = x; }, 0.0f, treasureFlyTime).SetEase(Ease.Linear).OnUpdate(SetTreasurePosition ).OnComplete(MoveTreasureFromPlayer);
        Tween four = DOTween.To(() => { return treasureLocalZ; }, x => treasureLocalZ = x, 0.0f, treasureFlyTime).SetEase(Ease.Linear);

        treasureYsequence.Append(first);
        treasureYsequence.Append(second);

        treasureYsequence.Play();
    }

    private void  SetTreasurePosition()
    {
        this.transform.localPosition = new Vector3 (treasureLocalX,treasureLocalY,treasureLocalZ);
    }

    /// <summary>
    /// Runs waitTime (0.65 s) after the X tween completes, so the object disappears about 1.3 s
    /// after FlyToChareter starts.
    /// </summary>
    private IEnumerator WaitToMoveTreasureFromPlayer()
    {
        yield return new WaitForSeconds(waitTime);
        gameObject.SetActive(false);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }

    private void MoveTreasureFromPlayer()
    {
        mAudioService.PlaytAudio("SFX_GetDiamond", 1f);
        StartCoroutine(WaitToMoveTreasureFromPlayer());
    }
}
