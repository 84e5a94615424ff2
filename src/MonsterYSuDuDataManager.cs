/*
 * MonoBehaviour holding three private float values: -30, 0.4 and -0.4.
 */
using UnityEngine;

public class MonsterYSuDuDataManager : MonoBehaviour
{
    float _monsterPutongDown = -30f;//怪物掉落速度
    float _superJumpUpJiaSuDu = 0.4f;//怪物上升的加速度
    float _superJumpDownJiaSuDu = -0.4f;//怪物下降的加速度
}
