// 怪物死亡爆炸特效的优先级（Monster.SetDieExplosionPriority 只升不降：1 击退死亡、2 护盾撞飞、3 电刀，3 时播放触电死亡特效）
public static class DieExplosionPriority
{
    public const int SLAY_BY_LIGHTING = 3;
}
