public class LuckyNumberItemConfig
{
    public int XuHao;//编号
    public string JiangLiType;//道具种类
    public string YiJianCost;//一键消耗
}
