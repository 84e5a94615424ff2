/*
 * Loads the leaderboard card table through the download server's Load call and turns each data row
 * into a LeaderboardCardConfig kept in this singleton's list. OnInitService fills the list, and
 * GetLeaderboardCardConfigs fills it on first use if that has not happened yet.
 */
using BrireRel;
using System.Collections.Generic;
using UnityEngine;

public class LeaderboardCardConfigService : SingleTon<LeaderboardCardConfigService>
{
    /// <summary>
    /// Replaced by a new list each time InitLeaderboardCard runs.
    /// </summary>
    private List<LeaderboardCardConfig> LeaderboardCardConfigs;

    public override void OnInitService()
    {
        InitLeaderboardCard();
    }

    public List<LeaderboardCardConfig> GetLeaderboardCardConfigs()
    {
        if (LeaderboardCardConfigs == null)
        {
            InitLeaderboardCard();
        }
        return LeaderboardCardConfigs;
    }
    private void InitLeaderboardCard()
    {
        LeaderboardCardConfigs = new List<LeaderboardCardConfig>();

        string strContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("LeaderboardCardConfig");
        string[] Contents = strContent.Split('\n');
        // Row 0 is skipped as the header, and blank lines anywhere in the table are ignored.
        for (int i = 1; i < Contents.Length; i++)
        {
            if (string.IsNullOrWhiteSpace(Contents[i]))
            {
                continue;
            }
            // Tabs and spaces both separate columns, so no value can contain a space. After
            // DeleteStringBlank.DeleteBlank the fields are read strictly by position, fifteen per
            // row, and a shorter row throws when indexing past its end.
            string[] columns = Contents[i].Split('\t', ' ');
            columns = DeleteStringBlank.DeleteBlank(columns);

            int j = 0;

            LeaderboardCardConfig laderboardCardConfig = new LeaderboardCardConfig();
            laderboardCardConfig.UniqueId = columns[j++];
            laderboardCardConfig.ReturnYuBi = FaLaoHuHang.JiaFaLao(columns[j++]);
            laderboardCardConfig.ReturnXinPian = FaLaoHuHang.JiaFaLao(columns[j++]);

            laderboardCardConfig.ItemName = columns[j++];
            laderboardCardConfig.UIPrefabPath = columns[j++];
            laderboardCardConfig.RankBgPath = columns[j++];
            // Text that does not parse as a boolean leaves ShowByOwn false.
            bool.TryParse(columns[j++], out laderboardCardConfig.ShowByOwn);
            laderboardCardConfig.PinJie = EnumGetter<ItemPinJie>.GetEnum(columns[j++]);

            ItemUnlockType unlockType = EnumGetter<ItemUnlockType>.GetEnum(columns[j++]);

            // The raw cost text is kept for display as UIUnlockCost, while UnlockCost holds the
            // same text after FaLaoHuHang.JiaFaLao.
            string strCost = columns[j++];
            laderboardCardConfig.UnlockConfig = new ItemUnlockConfig()
            {
                UnlockType = unlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(strCost),
                UIUnlockCost = strCost,
                Desc = columns[j++],
                JumpButtonName = columns[j++],
                TypeSpriteName = columns[j++],
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(columns[j++]),
                JumpWay = EnumGetter<JumpWay>.GetEnum(columns[j++])
            };
            LeaderboardCardConfigs.Add(laderboardCardConfig);
        }
    }
}
