/// <summary>
/// 小偷怪的出现点（ThiefMonsterInfoService.GetThiefPointDic 按关卡分组返回）
/// </summary>
public class ThiefPointInfo
{
}
