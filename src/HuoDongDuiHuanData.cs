using System.Collections.Generic;
// 基本都大差不差的活动所存着的数据
public class HuoDongDuiHuanData
{
        public int DuiHuanID;
    
        /// <summary>
        /// 显示用, 主要用于ShopConfig
        /// </summary>
        public JinxReward UIDuiHuanReward;

        /// <summary>
        /// 真实兑换奖励, 主要用于处理ExchangeConfig
        /// </summary>
        public List<JinxReward> DuiHuanRewards;

        /// <summary>
        /// 该档兑换是花费什么东西
        /// </summary>
        public string CostCountMi;

        /// <summary>
        /// 该档活动花费的东西
        /// </summary>
        public int UICostCount;
        
        /// <summary>
        /// 在表上的顺序
        /// </summary>
        public int SortIndex;
}
