// 可替换的应用图标（SettingPageChangeAppIconBtn 在 Inspector 上选择，按名字交给 ChangeLaunchTool）
// 代码里没有写到其中的成员。
public enum AppIconType
{
}
