// 存档点随机出的道具，值即 InGameToolDataReset 下子物体的下标（0 护盾 t004、1 双倍能量 t005、2 电刀 t006）
public enum TempSavePointType
{
    SHIELD,
    DOUBLEENERGY,
    KNIEF,
}
