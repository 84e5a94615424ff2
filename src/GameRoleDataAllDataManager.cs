using UnityEngine;

public class GameRoleDataAllDataManager : MonoBehaviour
{
 // 数据存储 只做存储 不做逻辑计算
 // 提供 数据 给状态机什么的使用
}
