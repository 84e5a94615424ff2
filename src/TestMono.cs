/*
 * Holds inspector settings for a play-mode test helper of the equip sign event: an optional entry
 * list component, a days-ago value defaulting to 11, and a shortcut help text.
 */
using PreviewLabs;
using UnityEngine;

public class TestMono : MonoBehaviour
{
    [Header("引用（可选）")]
    [Tooltip("未找到 JinXHomeUiController 时，用此组件刷新常驻入口")]
    [SerializeField]
    private HomeChangQiHuoDongRuKouList ChangQiRuKouList;

    private EquipQDManager EquipSignManager => JinxServiceFactory.SharedJinxServiceFactory().GetEquipSignManager();

    [Header("参数")]
    [Tooltip("按键 5 / Inspector「5 按参数」：模拟首次激活为 N 天前")]
    public int activateDaysAgo = 11;

    public const string ShortcutHelpText =
        "【Play 模式快捷键】\n"
        + "0 / S — 打印边界状态 + Summary\n"
        + "1 — 清空装备签到存档\n"
        + "2 — 模拟推进一天（今日已签，跨日可再签）\n"
        + "3 — 签满全部配置天数\n"
        + "4 — 写入今日个人激活（10 天起点）\n"
        + "5 — 设为 N 天前激活（N = Inspector「模拟激活天数」）\n"
        + "6 — 仅清除激活日 K_ESD_AT\n"
        + "7 — 刷新首页入口（常驻 + 节日 EquipSignRuKou）\n"
        + "8 — 模拟今日签到（仅存档，不弹奖励）\n"
        + "9 — 设为 9 天前激活（测个人第 10 天，T06）\n"
        + "X — 打开装备签到窗\n"
        + "Z — 打开风魔 30 日签到（对照）\n"
        + "\n边界用例 T01–T14：EquipQD_BOUNDARY_TEST.md\n"
        + "改 EquipQDTimeConfig 后：Tools/EquipQDConfig 加密导出";

    /// <summary>
    /// Starts as a copy of ShortcutHelpText so the inspector text area shows the key list.
    /// </summary>
    [Header("Inspector 快捷键说明（只读，与顶部 HelpBox 一致）")]
    [SerializeField]
    [TextArea(20, 24)]
    private string shortcutHelp = ShortcutHelpText;
}
