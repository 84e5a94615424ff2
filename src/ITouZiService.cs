/// <summary>
/// Declares purchase state as a string getter and a parameterless setter, a BrownTouZiConfig, a
/// countdown start and string read, currency name, owned amount, adding currency as strings, and a
/// shortage tip.
/// </summary>
public interface ITouZiService {

    string GetIsBuyTouZi();
    void SetIsBuyTouZi();
    BrownTouZiConfig GetTouZiConfig();
    void StartTouZiDaoJiShi();
    string GetTouZiDaoJiShi();
    string GetTouZiHuoBiName();
    string GetOwnTouZiCostHuoBi();
    void AddTouZiHuoBi(string ADB, string LM, string FFM);
    string ZouTiHuoBiBuZuTips();
}
