using System.Collections.Generic;
public class ChangQiLeiChongConfig : LeiChongDataBase
{
    public string TitleNameKey;
    public IYuLanData YuLanInfo;
    public List<ChangQiLeiChongRewardConfig> RewardConfigList;
}
public class ChangQiLeiChongRewardConfig
{
    public string RewardBiaoShi;//累充key
    public string RewardTypeMi; //奖励的类型按<类型, 数量>|<类型, 数量>配置
    public string RewardCountMi;//奖励的数量按<类型, 数量>|<类型, 数量>配置
    public string ChangeRewardTypeMi; //替换奖励类型的密文,按<奖励id, 数量>|<奖励id, 数量>参数2解密后,第一个数是奖励替换列表,数量是需要的能量块数量
    public string ChangeRewardCountMi;//替换奖励数量的密文,按<奖励id, 数量>|<奖励id, 数量>参数2解密后,第一个数是奖励替换列表,数量是需要的能量块数量
}
