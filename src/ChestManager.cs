/*
 * Moves a dropped chest to the player and plays its collection. StartChestMove either tweens the
 * chest to the destination for as long as the player needs to close the gap down to downEndLength,
 * or places it there at once. MoveToPlayer then parents the chest to the player and tweens it onto
 * the player. OpenBox then moves the child model onto the player, spins it up and back down,
 * credits the chest id and returns the model and the container to the pool. Update returns the
 * chest early once the player is more than 60 units past it.
 */
using DG.Tweening;
using UnityEngine;
using System.Collections;

public class ChestManager : MonoBehaviour
{

    /// <summary>
    /// Gap along z that is left before the flight to the player begins; chests closer than this
    /// skip the first tween.
    /// </summary>
    public float downEndLength = 5f;
    private GameObject chestModel;
    private string chestId = "";   //设置宝箱id

    // Use this for initialization
    private void Start()
    {
    }
    //宝箱战利品ID设置
    public void SetChestId(string chestName)
    {
        //以下可以进行难度选择
        this.chestId = chestName;
        this.chestId = JinxItemIdConstant.INGAME_CHEST_LEVEL_0;
    }
    // Update is called once per frame
    private void Update()
    {
        if (Player.sharedPlayer().transform.position.z - transform.position.z > 60)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
        }
    }

    //当宝箱与玩家发生碰撞
    private void OnTriggerEnter(Collider other)
    {
        string name = other.gameObject.name;
        if (name == "PlayerNoumenon")
        {
        }
    }

    public void OpenBox()
    {
        // Takes the first child as the model, which is the cube BombToolMonster attaches, and
        // moves it under the player so the tweens play there.
        chestModel = transform.GetChild(0).gameObject;
        chestModel.transform.parent = Player.sharedPlayer().transform;
        chestModel.transform.localPosition = Vector3.zero;
        chestModel.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
        // The three one-second tweens run together: scale from 0.7 to 1.5, a spin, and a rise of
        // 2.5 units. The rise's completion starts the way back.
        chestModel.transform.DOScale(Vector3.one * 1.5f, 1);
        chestModel.transform.DOLocalRotate(new Vector3(0, 640, 0), 1, RotateMode.Fast);
        chestModel.transform.DOLocalMove(new Vector3(0, 2.5f, 0), 1).OnComplete(ChestFlyUpComplete);
    }

    private void ChestFlyUpComplete()
    {
        chestModel.transform.DOScale(Vector3.zero, 1);
        chestModel.transform.DOLocalRotate(Vector3.zero, 1, RotateMode.Fast);
        chestModel.transform.DOLocalMove(Vector3.zero, 1).OnComplete(GainChestOver);
    }

    private void GainChestOver()
    {
        // chestModel is still null if OpenBox never ran.
        if (chestModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(chestModel);
        }
        Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainTrophyTreasureChest(chestId);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }

    public void StartChestMove(float diatance, float moveToPlayerTime, Vector3 destionation)
    {
        if (diatance > downEndLength)
        {
            // For example, distance 25, downEndLength 5 and speed 10 give 2 seconds, the time a
            // player moving at road speed needs to close all but 5 units.
            var moveTime = (diatance - downEndLength) / Player.sharedPlayer().basicMovement.roadFollower.speed;
            transform.DOLocalMove(destionation, moveTime);
            StartCoroutine(DelayMoveToPlayer(moveTime, destionation, moveToPlayerTime));
        }
        else
        {
            // A close chest skips the first tween and flies to the player at once.
            transform.position = destionation;
            MoveToPlayer(moveToPlayerTime, destionation);
        }
    }

    private IEnumerator DelayMoveToPlayer(float time, Vector3 originPostion, float moveToPlayerTime)
    {
        yield return new WaitForSeconds(time);
        MoveToPlayer(moveToPlayerTime, originPostion);
    }

    private void MoveToPlayer(float time, Vector3 originPostin)
    {
        // Parenting first and then resetting the world position keeps the start point fixed while
        // the local tween ends at the player's origin.
        transform.parent = Player.sharedPlayer().transform;
        transform.position = originPostin;
        transform.DOLocalMove(Vector3.zero, time).OnComplete(MoveComplete);
    }

    private void MoveComplete()
    {
        OpenBox();
    }
}
