/*
 * Reads a tab- or space-separated reward table through the download server and turns each data row
 * into a HuoWenReward_Item. It indexes every item three ways: in load order, by inventory key, and
 * by UI index. All parsing happens once in the constructor through Load_Reward, and outside code
 * cannot replace the collections because their setters are protected. Rows go into one of two
 * UI-index maps depending on their row position, and TryGetItemByUIIndex looks in only one of
 * those maps.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using UnityEngine;



/// <summary>
/// 奖励配置
/// </summary>
public class HuoWenReward_DataContainer
{

    /// <summary>
    /// One parsed table row; its fields are filled from the columns in the order Load_Reward reads
    /// them.
    /// </summary>
    public struct HuoWenReward_Item
    {
        public string goodInfoId;
        public int goodInventory;
        ///<summary>
        /// 限制权重
        ///</summary>
        public float LimitedWeight;
        public int ChouCount;
        /// <summary>
        /// 正常权重
        /// </summary>
        public float NormalWeight;
        public string RewardCount;
        public bool IsSuper;
        public string keyInventory;
        public int UIIndex;
        public int LuckPool;
        public bool IsSuiPian;
    }
    public List<HuoWenReward_Item> list_HuoWenReward { get; protected set; }
    public Dictionary<int, HuoWenReward_Item> dic_UIIndexReward { get; protected set; }
    public Dictionary<int, HuoWenReward_Item> dic_UIIndexReward4Normal { get; protected set; }
    /// <summary>
    /// Keyed by the inventory key column, so every row must carry a distinct key.
    /// </summary>
    public Dictionary<string, HuoWenReward_Item> dic_InventoryReward { get; protected set; }

    public HuoWenReward_DataContainer(string configName)
    {
        list_HuoWenReward = new List<HuoWenReward_Item>();
        dic_UIIndexReward = new Dictionary<int, HuoWenReward_Item>();
        dic_InventoryReward = new Dictionary<string, HuoWenReward_Item>();
        dic_UIIndexReward4Normal = new Dictionary<int, HuoWenReward_Item>();
        Load_Reward(configName);
    }

    /// <summary>
    /// 加载配置表
    /// </summary>
    /// <param name="configName"></param>
    private void Load_Reward(string configName)
    {
        // Row 0 is the header, so the loop starts at 1.
        var lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(configName).Split('\n');
        for (uint i = 1; i < lines.Length; i++)
        {
            // Row 13 is never parsed and never added to any collection, and it also marks the
            // split between the two UI-index maps below.
            if(i == 13)
            {
                continue;
            }
            
            // Splitting on both tab and space means no field may contain a space.
            string[] columns = lines[i].Split('\t', ' ').DeleteBlank();
            
            string goodInfoId = columns[0];
            int goodInventory = int.Parse(columns[1]);
            float limitedWeight = float.Parse(columns[2],JinxServerTimeServiceImpl.cultureInfo);
            int chouCount = int.Parse(columns[3]);//多少抽之后权重赋值为
            float normalWeight = float.Parse(columns[4],JinxServerTimeServiceImpl.cultureInfo);//概率还原后的权重
            // The reward count is kept as the string FaLaoHuHang.JiaFaLao returns for column 5,
            // not as a number.
            String rewardCount = FaLaoHuHang.JiaFaLao(columns[5]);//奖励数量
            bool isSuper = false;
            // bool.TryParse leaves false when the text is not a valid boolean, so an unreadable
            // flag reads as false instead of throwing.
            bool.TryParse(columns[6], out isSuper);//是否是大图
            string inventoryKey = columns[7];//库存key   order_2  order_3
            int uiIndex = int.Parse(columns[8]);//ui显示索引
            int luckPool = int.Parse(columns[9]);//对应幸运池
            bool isSuiPian;
            bool.TryParse(columns[10],out isSuiPian);//isSuiPian

            HuoWen_Manager.Log("GoodID：" + goodInfoId
                + ",初始库存:" + goodInventory.ToString()
                + ",受限制权重:" + limitedWeight.ToString()
                + ",恢复权重阈值：" + chouCount.ToString()
                + ",正常权重：" + normalWeight.ToString()
                + ",奖励数量：" + rewardCount
                + ",金框？：" + isSuper.ToString()
                + ",库存key" + inventoryKey
                + ",UI显示的索引位置" + uiIndex.ToString()
                + ",LuckPool" + luckPool.ToString()
                + ",IsSuiPian" + isSuiPian.ToString());

            HuoWenReward_Item item = new HuoWenReward_Item()
            {
                goodInfoId = goodInfoId,
                goodInventory = goodInventory,
                LimitedWeight = limitedWeight,
                ChouCount = chouCount,
                NormalWeight = normalWeight,
                RewardCount = rewardCount,
                IsSuper = isSuper,
                keyInventory = inventoryKey,
                UIIndex = uiIndex,
                LuckPool = luckPool,
                IsSuiPian = isSuiPian
            };
            
            list_HuoWenReward.Add(item);
            // Dictionary.Add throws ArgumentException on a repeated inventory key, which stops the
            // rest of the table from loading.
            dic_InventoryReward.Add(inventoryKey, item);


            // Rows 1 to 12 fill dic_UIIndexReward4Normal and rows from 14 on fill
            // dic_UIIndexReward. Within one map, the first row with a given UI index wins, and
            // later rows with that index are only in the list and the inventory map.
            if (i > 13)
            {
                
                if (!dic_UIIndexReward.ContainsKey(uiIndex))
                {
                    dic_UIIndexReward.Add(uiIndex, item);
                }
            }
            else
            {
                if (!dic_UIIndexReward4Normal.ContainsKey(uiIndex))
                {
                    dic_UIIndexReward4Normal.Add(uiIndex, item);
                }
            }
            
        }
    }

    public bool TryGetItemByUIIndex(int uIIndex, out HuoWenReward_Item item)
    {
        // Looks only in dic_UIIndexReward, so items from rows 1 to 12 are never found here. On a
        // miss it logs an error and returns false with item set to default.
        if (!dic_UIIndexReward.TryGetValue(uIIndex, out item))
        {
            Debug.LogError("没有该key");
            item = default;
            return false;
        }

        return true;
    }
}
