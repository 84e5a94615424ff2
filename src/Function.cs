/*
 * Plain data for one menu function: id, unlocked and locked text, sprite and menu name.
 */
using UnityEngine;
using LitJson;
using PreviewLabs;
public class Function
{
    public string functionID;//ID
    public string functionUnlockDes;
    public string functionLockdes;//未解锁时的描述
    public string functionSpriteName;//用来展示的图片链接名称名称
    public string functionName;//暗黑电波堂的菜单名称，格式tool_20
}
