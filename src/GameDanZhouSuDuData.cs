using UnityEngine;

//游戏单轴速度数据
public class GameDanZhouSuDuData
{
    public float SuDu;//速度
    public float JiaSuDu;//加速度
}
