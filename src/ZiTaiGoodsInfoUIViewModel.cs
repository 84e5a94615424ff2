/// <summary>
/// 姿态的详情：名称、描述和图标
/// </summary>
public class ZiTaiGoodsInfoUIViewModel : NormalGoodsInfoUIViewModel
{
}
