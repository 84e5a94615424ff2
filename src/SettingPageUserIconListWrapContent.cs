/// <summary>
/// Typed wrap content that recycles SettingPageUserIconRow objects and adds no members of its own.
/// </summary>
public class SettingPageUserIconListWrapContent : ListWrapContentBase<SettingPageUserIconRow>
{
}
