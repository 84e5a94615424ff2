/*
 * An event-coin pickup on the runner path. Its coin value sits in a masked field that is checked
 * against a hash on every read. The object returns to the pool once it falls far enough behind the
 * player. Contact with the player body hides it, credits the coins and spawns a particle.
 */
using UnityEngine;
using Core.Kernel.Cipher;
using System;

public class HuoDongCoinCollider : PathAwareObject
{
    private float distenceZ = 0;
    private int _BaseHuoDongKey = 0;
    private int _BaseHuoDong = 0;
    private string _md5_BaseHuoDong = "";

    GameBattleMode CurBattleModel
    {
        get
        {
           return JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetBattleModel();
        }
    }


    /// <summary>
    /// Each write picks a fresh key in 0..65534 and stores value XOR key plus a hash of the stored
    /// number. Reads recheck the hash, throw on a mismatch, and XOR back: value 8 with key 5 stores
    /// 13, and 13^5 gives 8.
    /// </summary>
    public int BaseHuoDong
    {
        get
        {
            if (_md5_BaseHuoDong != MD5Ex.encrypt(_BaseHuoDong))
                throw new Exception("== memory is changed,内存被修改了 ==");
            return _BaseHuoDong ^ _BaseHuoDongKey;
        }
        set
        {
            _BaseHuoDongKey = UnityEngine.Random.Range(0, ushort.MaxValue);
            _BaseHuoDong = value ^ _BaseHuoDongKey;
            _md5_BaseHuoDong = MD5Ex.encrypt(_BaseHuoDong);
        }
    }

    void Awake()
    {
        // Awake runs once per object, so a pooled coin keeps the value set from the battle mode at
        // creation: 8 in Normal or GoodBadBuLang, otherwise 4.
        BaseHuoDong = 4;
        if ((CurBattleModel == GameBattleMode.Normal) || (CurBattleModel == GameBattleMode.GoodBadBuLang))
        {
            BaseHuoDong = 8;
        }

        gameObject.tag = "PathAware";
    }
    void Update()
    {
        distenceZ = transform.position.z - Player.sharedPlayer().transform.position.z;
        if (distenceZ < ObstacleManager.GoSlepDis)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
        }
    }

    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.name == "PlayerNoumenon")
        {
            gameObject.SetActive(false);
            Player.sharedPlayer().ingamedatamanager.temporarySavePointDataManager.GainHuoDongCoin(BaseHuoDong);
            Player.sharedPlayer().particleActiveManager.CreateGetHuoDongBiParticle(0.15f);
            if (this.transform.parent != null)
            {

            }
        }
    }

}
