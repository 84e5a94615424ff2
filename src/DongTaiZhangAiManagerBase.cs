/*
 * Base for pooled moving obstacles. Once StartMoveDo is called, it moves in local space by
 * DongTaiSuDu per second. When it falls more than XiaoShiJuLi behind the player along z, it is
 * reset, deactivated and returned to the pool.
 */
using UnityEngine;
public class DongTaiZhangAiManagerBase : PathAwareObject
{
    [SerializeField]
    private Vector3 DongTaiSuDu = new Vector3(0, 0, -25);
    [SerializeField]
    protected float XiaoShiJuLi = -50;

    protected bool isStartMove;
    protected float distanceWithPlayer;
    protected Player curPlay
    {
        get
        {
            return Player.sharedPlayer();
        }
    }
    protected virtual void Awake()
    {
        isStartMove = false;
    }

    public override void ResetDatas()
    {
        isStartMove=false;
    }

    public void SetSpeed(Vector3 Speed)
    {
        DongTaiSuDu = Speed;
    }

    public void addYSpeed(float Speed)
    {
        // Despite the name, this adds to the z component of the velocity.
        DongTaiSuDu += new Vector3(0,0,Speed);
    }

    public virtual void StartMoveDo()
    {
        isStartMove = true;
    }

    protected virtual void UpDateMoveDo()
    {
        transform.localPosition +=
          DongTaiSuDu * Time.deltaTime;
    }

    protected virtual void Update()
    {
        // Negative when the obstacle is behind the player. Example: player z 100 and obstacle z 40
        // give -60, which is below -50 and triggers removal. This check runs even before movement
        // starts.
        distanceWithPlayer = transform.position.z - curPlay.transform.position.z;

        if (distanceWithPlayer< XiaoShiJuLi)
        {
            ZhangAiBoom();
        }

        if (isStartMove)
        {
            UpDateMoveDo();
        }
    }

    public virtual void ZhangAiBoom()
    {
        // Clearing isStartMove first stops this frame's Update from moving the obstacle after
        // removal, and a reused obstacle starts out still.
        ResetDatas();

        gameObject.SetActive(false);
        ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
    }
}
