using UnityEngine;

public enum JINX_TOOL_TYPE
{
    SCORE_MULTIPLIER_UP,        //记分牌
    COIN_MULTIPLIER,            //钞票
    LIFE_ADDITION,              //烧鹅
    ATTACK_ACCURATE,            //上上签
    All_MMARKET_TOOL,           //商城内道具列表
    SHIELD,                     //护盾
    DOUBLE_ENERGY,              //双倍电池
    ELECTRIC_KNIFE,             //电力切割机
    FLY_MISSILE,                //飞行导弹
    BOMB,                       //炸弹
    CLIMB_WALL,                 //蜘蛛人    
    ATK_UP,                     //记分放大器                   
    PREGAMESHIELD,              //赛前复活币
    CHUNJIETIMEUP,              //春节UP券
}
