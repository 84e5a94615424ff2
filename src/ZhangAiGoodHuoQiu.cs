/*
 * A good fireball obstacle. Once it starts moving, it calls ZhangAiBoom after DisMonsterWaitTime
 * seconds, unless ZhangAiBoom has already run and stopped that timer.
 */
using UnityEngine;
using System.Collections;

public class ZhangAiGoodHuoQiu : DongTaiZhangAiManagerBase
{
    [SerializeField] private float DisMonsterWaitTime=4;
    protected void TouchDoForPlayer()
    {
        curPlay.ingamedatamanager.GetHuodongBi(15,false);
    }
    public override void StartMoveDo()//开始移动
    {
        base.StartMoveDo();
         StartCoroutine("DelayDestroy");
    }
    public override void ZhangAiBoom()
    {
        base.ZhangAiBoom();
        StopCoroutine("DelayDestroy");
    }
    IEnumerator DelayDestroy()
    {
        yield return new WaitForSeconds(DisMonsterWaitTime);
        ZhangAiBoom();
    }
}
