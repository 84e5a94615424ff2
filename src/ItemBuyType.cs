// 活动加成道具的获得方式，值即活动配置里的 bonus_getway
// （JinxEventAddtionItemController.SetButtonIFnotOWN：0 解锁、1 金币、2 看广告、3 人民币、4 试用）
public enum ItemBuyType
{
    UnLockByXinWen = 0,
    Coin = 1,
    AD = 2,
    RMB = 3,
    TryEqiup = 4,
}
