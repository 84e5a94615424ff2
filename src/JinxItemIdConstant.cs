/*
 * Shared item id strings, kept as static fields for direct access.
 */
using UnityEngine;
//使用这里面的常量
public class JinxItemIdConstant : MonoBehaviour
{
    public static string INGAME_CHEST_LEVEL_0 = "b100";
}
