/// <summary>
/// Declares no members; all behaviour comes from DaoJiShiBaseViewModel bound to DaoJiShiBaseView.
/// </summary>
public class JXDGBossBthDaoJiShiViewModel :DaoJiShiBaseViewModel<DaoJiShiBaseView>
{

}
