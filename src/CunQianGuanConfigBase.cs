/*
 * Loads each activity's piggy-bank table at service init and keeps its values as encrypted
 * strings. Subclasses name the table and decide where the balance and the purchase flag are
 * stored. AddCunQianCount decodes the stored balance and the added amount, sums them, and writes
 * the encoded total back through CunQianCount.
 */
using System;
using BrireRel;

/// <summary>
/// 活动存钱罐：战斗中得到的活动货币按返还百分比存进罐里，买下存钱罐后才能把存款取出。
/// 存款数和是否已购买由各活动自己的数据服务保存，这里统一成加密字符串（已购买 1534，未购买 666）。
/// </summary>
public abstract class CunQianGuanConfigBase<T> : SingleTon<T>, ICunQianGuanConfig where T : CunQianGuanConfigBase<T>, new()
{
    protected const int YiGouMai = 1534;
    protected const int WeiGouMai = 666;

    //存钱罐的计费点和返还百分比：每个活动一张配置表，1行标题1行内容
    protected abstract string ConfigName { get; }

    public string CunQianGuanMaoTaiID { get; set; } = "";

    private string mCunQianReturnMultiple = FaLaoHuHang.JiaFaLao(0);
    public string CunQianReturnMultiple
    {
        get { return mCunQianReturnMultiple; }
    }

    public override void OnInitService()
    {
        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(ConfigName).Split('\n');
        // Index 0 is the header; the content row at index 1 is split on tabs and spaces with
        // blanks dropped, and its first two fields are used.
        string[] param = DeleteStringBlank.DeleteBlank(lines[1].Split(new char[2] { '\t', ' ' }));
        int index = 0;
        CunQianGuanMaoTaiID = param[index++];
        mCunQianReturnMultiple = param[index++].JiaFaLao();
    }

    //开始战斗前记下的存款数，结算界面从它开始播放存款增加
    public string BeforeCunQianCount { get; set; }

    public abstract string CunQianCount { get; set; }

    public abstract string IsBuyCunQianGuan { get; set; }

    public abstract DateTime EndTime { get; }

    public abstract GoodsInfo HuoBiGoodsId { get; }

    public void AddCunQianCount(string count)
    {
        // Example: a balance of 100 plus a count of 25 stores an encoded 125.
        CunQianCount = FaLaoHuHang.JiaFaLao(FaLaoHuHang.JieFaLaoZheng(CunQianCount) + FaLaoHuHang.JieFaLaoZheng(count));
    }
}
