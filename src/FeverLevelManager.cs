/// <summary>
/// 狂暴关卡管理器：每次进入狂暴按难度挑选狂暴路段
/// </summary>
public interface FeverLevelManager
{
    void ResetData();

    string GetNowFeverLevelName();
}
