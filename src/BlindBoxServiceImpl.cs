/*
 * Loads the blind-box shop's tab- or space-separated tables from the download server into
 * in-memory lists and dictionaries: sale items, chests with weighted draw pools, role model
 * displays, open-box settings, and per-level rewards. A six-slot exchange list is drawn from a
 * weighted reward pool, filtered by recharge, role level and open counts, and saved as a delimited
 * string in SunnyPlayerPrefs. Player balances (two currencies and box counts per level) are stored
 * as strings built from an amount followed by the user id and passed through FaLaoHuHang.JiaFaLao;
 * reads convert keys in other formats and reset to zero when both forms coexist.
 * InitBlindBoxService must run before the public getters, because GetOpenCanGetCost and the sale
 * getters read fields that only the init methods fill. Two static bindable properties mirror the
 * balances for listeners.
 */
using System.Text;
using System.Collections.Generic;
using System;
using UnityEngine;
using System.Linq;
using System.Globalization;
using PreviewLabs;
using BrireRel;

/// <summary>
/// Holds no thread synchronisation; every table field is filled by its Init method and later
/// replaced wholesale, never patched row by row.
/// </summary>
public class BlindBoxServiceImpl
{
    /// <summary>
    /// Rows of the "JinxMarketBlindBoxSale" table in file order; null until
    /// InitJinxMarketBlindBoxSaleData runs.
    /// </summary>
    private IList<JinxMarketBlindBoxSaleData> mJinxMarketBlindBoxSaleData;

    /// <summary>
    /// Built with a fixed constructor argument of 0 rather than from a table.
    /// </summary>
    private BlindBoxDailySaleData dailySaleData;
    private List<BlindBoxNormalSaleData> normalSaleDatas;
    private List<BlindBoxLimitSaleData> weeaklySaleDatas;


    /// <summary>
    /// Chest rows in file order; BlindBoxChestDatas indexes the same objects by ChestId.
    /// </summary>
    private IList<BlindBoxChestData> jinxBlindBoxChestDatas;
    private Dictionary<string, BlindBoxChestData> BlindBoxChestDatas;
    private List<BlindBoxShopRoleModelData> m_JinxBlindBoxShopRoleModelData;
    private IDictionary<OpenBoxType, BlindBoxShopOpenBoxData> m_JinxBlindBoxShopOpenBoxDatas;
    /// <summary>
    /// Always holds exactly the four keys S, A, B and C once built, so indexing it by any level
    /// from GetBlindBoxLevelFormString succeeds.
    /// </summary>
    private IDictionary<BlindBoxLevel, List<BlindBoxRewardData>> m_JinxBlindBoxShopBoxRewardDatas;
    /// <summary>
    /// Weighted pool of exchangeable rewards: each row appears as many consecutive times as its
    /// DuiHuanProbability weight.
    /// </summary>
    private List<BlindBoxRewardData> m_JinxDuiHuanRondomBoxRewardDatas;
    private Dictionary<string, OpenCanGetCost> OpenCanGetCosts; //键为奖励里的RewardType

    /// <summary>
    /// Current exchange slots, kept sorted by Index so that Index doubles as the list position.
    /// </summary>
    private List<BoxDuihuanRewardData> CurDuiHuanList;

    /// <summary>
    /// Working copy of the candidate pool that RandomDuiHuanRewardData draws from and
    /// RefreshBoxRewardDataList shrinks after each pick.
    /// </summary>
    private IList<BlindBoxRewardData> BoxRewardRondDataListNEW;

    /// <summary>
    /// Draw pools of chest ids: the first uses Probability, the second Probability2, and the NoSBox
    /// pool uses Probability but leaves out S-level chests.
    /// </summary>
    private List<string> m_boxProbabilityGruop = null;
    private List<string> m_boxProbabilityGruop2 = null;
    private List<string> m_boxProbabilityGruopNoSBox = null;
    /// <summary>
    /// The order matters: chest loading reads the reward table through GetBoxRewardDataDic, and
    /// InitBindData reads balances, which needs a valid user id.
    /// </summary>
    public void InitBlindBoxService()
    {
        InitJinxMarketBlindBoxSaleData();
        InitJinxBlindBoxChestData();
        InitJinxBlindBoxShopRoleModelData();
        InitJinxBlindBoxShopOpenBoxData();

        // Chest loading above has already built the reward table lazily; this call builds it
        // again, so the reward dictionaries hold new list objects from here on.
        InitJinxBlindBoxShopBoxRewardData();
		
		InitBlindBoxNewSaleData();
		
		// Runs last so the bindable balance properties start from the stored values.
		InitBindData();
	}

    /// <summary>
    /// Resolved from the service factory on every access instead of being cached.
    /// </summary>
    private ITimeService gmTime => JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();

    #region 商品

    /// <summary>
    /// Row 0 is a header and is skipped; the first blank row ends parsing, so any rows after it are
    /// ignored. Columns are read by position, so the table's column order must match the sequence
    /// of index++ reads.
    /// </summary>
    void InitJinxMarketBlindBoxSaleData()
    {
        mJinxMarketBlindBoxSaleData = new List<JinxMarketBlindBoxSaleData>();
        string[] raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxMarketBlindBoxSale").Split('\n');
        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            // Splits on both tab and space, so a cell value containing a space would shift every
            // later column.
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);

            JinxMarketBlindBoxSaleData data = new JinxMarketBlindBoxSaleData();

            int index = 0;
            data.ID = temp[index++];
            data.NormalReward = temp[index++];
            // Count columns are kept in the form returned by FaLaoHuHang.JiaFaLao, not as plain
            // numbers.
            data.NormalRewardCount = FaLaoHuHang.JiaFaLao(temp[index++]);
            data.BoxReward = temp[index++];
            data.BoxRewardCount = FaLaoHuHang.JiaFaLao(temp[index++]);
            // Passes 0 as the second argument to EnumGetter for cells that do not name a
            // BlindBoxSaleType.
            data.BuyType = EnumGetter<BlindBoxSaleType>.GetEnum(temp[index++], 0);
            data.RealMoneyID = temp[index++];
            // The last column is read without incrementing index because no further column
            // follows.
            data.FirstPayDec = temp[index];

            mJinxMarketBlindBoxSaleData.Add(data);
        }
    }

    /// <summary>
    /// Lazy getter: loads the table on first use if InitBlindBoxService has not run.
    /// </summary>
    public IList<JinxMarketBlindBoxSaleData> GetJinxMarketBlindBoxSaleData()
    {
        if (mJinxMarketBlindBoxSaleData == null)
        {
            InitJinxMarketBlindBoxSaleData();
        }
        return mJinxMarketBlindBoxSaleData;
    }

    /// <summary>
    /// Parses two tables with the same header-skip and blank-line-stop rules; the normal table has
    /// four columns and the limited table six. BuyType is not read from either file but fixed per
    /// table.
    /// </summary>
    void InitBlindBoxNewSaleData()
    {
        dailySaleData = new BlindBoxDailySaleData(0);

        normalSaleDatas = new List<BlindBoxNormalSaleData>();
        string[] raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BlindBoxNormalSaleData").Split('\n');
        BlindBoxNormalSaleData data;
        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);

            data = new BlindBoxNormalSaleData();

            int index = 0;
            data.ID = temp[index++];
            data.NormalReward = temp[index++];
            data.NormalRewardCount = FaLaoHuHang.JiaFaLao(temp[index++]);
            data.RealMoneyID = temp[index++];
            data.BuyType = BlindBoxSaleType.Normal;

            normalSaleDatas.Add(data);
        }

        weeaklySaleDatas = new List<BlindBoxLimitSaleData>();
        raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BlindBoxLimitSaleData").Split('\n');

        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);
            var data1 = new BlindBoxLimitSaleData();

            int index = 0;
            data1.ID = temp[index++];
            data1.NormalReward = temp[index++];
            data1.NormalRewardCount = FaLaoHuHang.JiaFaLao(temp[index++]);
            data1.BoxReward = temp[index++];
            data1.BoxRewardCount = FaLaoHuHang.JiaFaLao(temp[index++]);
            data1.RealMoneyID = temp[index++];
            data1.BuyType = BlindBoxSaleType.Weekly;

            weeaklySaleDatas.Add(data1);
        }
    }

    /// <summary>
    /// Returns null until InitBlindBoxService has run, as do GetNormalSales and GetWeeklySales,
    /// because these have no lazy load.
    /// </summary>
    public BlindBoxDailySaleData GetDailySale()
    {
        return dailySaleData;
    }

    public List<BlindBoxNormalSaleData> GetNormalSales()
    {
        return normalSaleDatas;
    }

    public List<BlindBoxLimitSaleData> GetWeeklySales()
    {
        return weeaklySaleDatas;
    }
    #endregion

    #region 盲盒界面

    public IList<BlindBoxChestData> GetJinxBlindBoxChestData()
    {
        if (jinxBlindBoxChestDatas == null)
        {
            InitJinxBlindBoxChestData();
        }
        return jinxBlindBoxChestDatas;
    }

    /// <summary>
    /// Returns null for an unknown ChestId instead of throwing.
    /// </summary>
    public BlindBoxChestData GetBlindBoxChestData(string ChestId)
    {
        if (BlindBoxChestDatas == null)
        {
            InitJinxBlindBoxChestData();
        }
        if (BlindBoxChestDatas != null && BlindBoxChestDatas.TryGetValue(ChestId, out var value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Rebuilds the chest list, the ChestId dictionary and all three draw pools from scratch.
    /// Dictionary.Add throws on a repeated ChestId, and int.Parse throws on a non-numeric
    /// probability cell.
    /// </summary>
    void InitJinxBlindBoxChestData()
    {
        jinxBlindBoxChestDatas = new List<BlindBoxChestData>();
        BlindBoxChestDatas = new Dictionary<string, BlindBoxChestData>();
        m_boxProbabilityGruop = new List<string>();
		m_boxProbabilityGruop2 = new List<string>();
        m_boxProbabilityGruopNoSBox = new List<string>();
        string[] raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxBlindBoxData").Split('\n');
        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);

            BlindBoxChestData data = new BlindBoxChestData();

            int index = 0;
            data.ChestId = temp[index++];
            data.Level = GetBlindBoxLevelFormString(temp[index++]);
            data.Probability = int.Parse(temp[index++]);
                        data.Probability2 = int.Parse(temp[index++]);
            data.RewardListTittle = temp[index++];
            data.BaoDiChest = FaLaoHuHang.JiaFaLao(temp[index++]);
            data.BaoDiCost = FaLaoHuHang.JiaFaLao(temp[index]);
            // Every chest of a given level shares the same reward list object from the reward
            // table.
            data.BlindBoxRewardList = GetBoxRewardDataDic()[data.Level];

            jinxBlindBoxChestDatas.Add(data);
            BlindBoxChestDatas.Add(data.ChestId, data);

            // Each chest id is appended once per probability point, so a uniform pick by position
            // gives weighted odds: with chest C1 at 6 and chest S1 at 1, the first pool has seven
            // entries, one of them S1.
            int pro = data.Probability;
            var pro2 = data.Probability2;
            // S-level chests are kept out of the NoSBox pool only; they still go into both other
            // pools.
            bool isSort = data.Level == BlindBoxLevel.S;
            for (int j = 0; j < pro; j++)
            {
                if (!isSort)
                {
                    m_boxProbabilityGruopNoSBox.Add(data.ChestId);
                }
                m_boxProbabilityGruop.Add(data.ChestId);
            }
			for (int j = 0; j < pro2; j++)
            {
                m_boxProbabilityGruop2.Add(data.ChestId);
            }
        }

        // Only the first two pools are passed through RandomSort; the NoSBox pool keeps file
        // order.
        m_boxProbabilityGruop = m_boxProbabilityGruop.RandomSort();
		m_boxProbabilityGruop2 = m_boxProbabilityGruop2.RandomSort();
    }

    /// <summary>
    /// Matching is exact and case-sensitive; any string other than "S", "A" or "B" yields C.
    /// </summary>
    BlindBoxLevel GetBlindBoxLevelFormString(string level)
    {
        BlindBoxLevel boxLevel = BlindBoxLevel.C;
        switch (level)
        {
            case "S":
                boxLevel = BlindBoxLevel.S;
                break;
            case "A":
                boxLevel = BlindBoxLevel.A;
                break;
            case "B":
                boxLevel = BlindBoxLevel.B;
                break;
            case "C":
                boxLevel = BlindBoxLevel.C;
                break;
            default:
                break;
        }
        return boxLevel;
    }

    /// <summary>
    /// Reads twelve columns per row. bool.Parse throws unless the cell is a true or false literal.
    /// </summary>
    void InitJinxBlindBoxShopRoleModelData()
    {
        m_JinxBlindBoxShopRoleModelData = new List<BlindBoxShopRoleModelData>();
        string[] raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxBlindBoxShopRoleModelData").Split('\n');
        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);

            BlindBoxShopRoleModelData data = new BlindBoxShopRoleModelData();

            int index = 0;
            data.Index = int.Parse(temp[index++]);
            data.coat = temp[index++];
            data.pants = temp[index++];
            data.hands = temp[index++];
            data.shoes = temp[index++];
            data.hair = temp[index++];
            data.weapon = temp[index++];
            data.icon = temp[index++];
            data.EquipmentName = temp[index++];
            data.JustWeapon = bool.Parse(temp[index++]);
            data.BanBenXianDing = bool.Parse(temp[index++]);
            data.BgmName = temp[index++];
            m_JinxBlindBoxShopRoleModelData.Add(data);

            // AweiIndex takes the Index of the last row whose coat starts with "e48"; it stays -1
            // if none does, and a reload does not reset it.
            if (data.coat.StartsWith("e48"))
            {
                AweiIndex = data.Index;
            }
        }
        // Sort with no comparer relies on the default comparison of BlindBoxShopRoleModelData.
        m_JinxBlindBoxShopRoleModelData.Sort();
    }
    private int AweiIndex = -1;
    public int GetAWeiIndex()
    {
        return AweiIndex;
    }

    public IList<BlindBoxShopRoleModelData> GetJinxBlindBoxShopRoleModelData()
    {
        if (m_JinxBlindBoxShopRoleModelData == null)
        {
            InitJinxBlindBoxShopRoleModelData();
        }
        return m_JinxBlindBoxShopRoleModelData;
    }

    /// <summary>
    /// Returns null when the table has no row for the requested OpenBoxType.
    /// </summary>
    public BlindBoxShopOpenBoxData GetJinxBlindBoxShopOpenBoxData(OpenBoxType openBoxType)
    {
        if (m_JinxBlindBoxShopOpenBoxDatas == null)
        {
            InitJinxBlindBoxShopOpenBoxData();
        }
        if (m_JinxBlindBoxShopOpenBoxDatas.TryGetValue(openBoxType, out var value))
        {
            return value;
        }

        return null;
    }

    /// <summary>
    /// Keyed by OpenType, so two rows resolving to the same OpenBoxType make Dictionary.Add throw.
    /// The numeric columns are parsed as int and then kept as the values returned by
    /// GanSiNiGeSB.Encryp.
    /// </summary>
    void InitJinxBlindBoxShopOpenBoxData()
    {
        m_JinxBlindBoxShopOpenBoxDatas = new Dictionary<OpenBoxType, BlindBoxShopOpenBoxData>();
        string[] raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxBlindBoxShopOpenBoxData").Split('\n');
        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);

            BlindBoxShopOpenBoxData data = new BlindBoxShopOpenBoxData();

            int index = 0;
            data.OpenType = EnumGetter<OpenBoxType>.GetEnum(temp[index++], 0);
            data.NormalBoxName = temp[index++];
            data.BoxCount = GanSiNiGeSB.Encryp(int.Parse(temp[index++]));
            data.SpecialBoxName = temp[index++];
            data.SpecialBoxCount = GanSiNiGeSB.Encryp(int.Parse(temp[index++]));
            data.OpenCost = GanSiNiGeSB.Encryp(int.Parse(temp[index++]));
            data.FishCount = GanSiNiGeSB.Encryp(int.Parse(temp[index]));
            m_JinxBlindBoxShopOpenBoxDatas.Add(data.OpenType, data);
        }
    }

    /// <summary>
    /// Lazy access used by chest loading and by GetBoxLevelByDuiHuanData.
    /// </summary>
    IDictionary<BlindBoxLevel, List<BlindBoxRewardData>> GetBoxRewardDataDic()
    {
        if (m_JinxBlindBoxShopBoxRewardDatas == null)
        {
            InitJinxBlindBoxShopBoxRewardData();
        }
        return m_JinxBlindBoxShopBoxRewardDatas;
    }
    #endregion

    #region 兑换商城
    List<BlindBoxRewardData> JinxDuiHuanRondomBoxRewardDatas()
    {
        if (m_JinxDuiHuanRondomBoxRewardDatas == null)
        {
            InitJinxBlindBoxShopBoxRewardData();
        }
        return m_JinxDuiHuanRondomBoxRewardDatas;
    }

    /// <summary>
    /// Builds the candidate pool for the exchange list by walking the weighted pool once and
    /// keeping or dropping each reward together with all its copies. Rewards with a special-chance
    /// flag get in on a random roll whose odds grow with diamonds spent on refreshes; other rewards
    /// are gated by the OpenCanGetCost thresholds.
    /// </summary>
    IList<BlindBoxRewardData> GetBoxRewardRondDataList()
    {
        IList<BlindBoxRewardData> BoxRewardRondDataList = new List<BlindBoxRewardData>();

        {
            BlindBoxRewardData lastData = null;
            // The roll is uniform over [0, 200000) and wins when it is at most the spent-diamond
            // count, capped at 100000. For example, 50000 diamonds spent gives about a 25% chance;
            // the cap limits the chance to about 50%.
            int max_RandomBase = 20 * 10000;
            int refreshNum = UnityEngine.Random.Range(0, max_RandomBase);
            int curNum = GetRefreshDuiHuanListUseDiamondsCount();

            if (curNum >= max_RandomBase / 2)
                curNum = max_RandomBase / 2;

            bool GaiLvHighReward = refreshNum <= curNum;
            List<BlindBoxRewardData> duiHuanData = JinxDuiHuanRondomBoxRewardDatas();
            bool addOne = true;
            int totalRecharge = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetUserChongzhi();
            int level = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().level;
            for (int i = 0; i < duiHuanData.Count; i++)
            {
                // Copies of one reward are consecutive in the weighted pool, so a copy with the
                // same Index as the previous entry repeats the decision made for the first copy;
                // the reward's whole weight is kept or dropped together.
                if (lastData != null && lastData.Index == duiHuanData[i].Index)
                {
                    if (addOne)
                        BoxRewardRondDataList.Add(duiHuanData[i]);
                    continue;
                }

                lastData = duiHuanData[i];

                // Rewards whose type does not start with "e" and that
                // GetGameStatisticsService().isYYHaoinfo reports for are dropped.
                if (!lastData.reward.rewardType.StartsWith("e")
                && JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isYYHaoinfo(lastData.reward))
                {
                    addOne = false;
                }
                else if (lastData.isSpecialDuiHuanGaiLv)
                {
                    //是否需要特殊概率兑换


                    if (GaiLvHighReward)
                    {
                        BoxRewardRondDataList.Add(lastData);
                        addOne = true;
                        continue;
                    }
                    else
                    {
                        // When the roll fails, a special-chance reward gets in only by meeting its
                        // thresholds; with no OpenCanGetCost entry it is dropped.
                        if (GetOpenCanGetCost(lastData.reward.rewardType, out var canGetData))
                        {
                            int userReCharge = FaLaoHuHang.JieFaLaoZheng(canGetData.ChongZhi);
                            int roleLevel = FaLaoHuHang.JieFaLaoZheng(canGetData.RoleLevel);
                            int openCount = FaLaoHuHang.JieFaLaoZheng(canGetData.OpenCount);
                            // Passes when recharge reaches the threshold, or when role level
                            // exceeds its threshold and boxes opened at the reward's level exceed
                            // the open count. With thresholds of 100, 20 and 10, a player with 30
                            // recharge, level 25 and 12 opens passes through the second branch.
                            if (totalRecharge >= userReCharge ||
                             (level > roleLevel && FlurryStatisticsGame.GetUserTotalOpenBoxCount(lastData.RewardLevel) > openCount))
                            {
                                BoxRewardRondDataList.Add(lastData);
                                addOne = true;
                                continue;
                            }
                        }
                        addOne = false;
                    }
                }
                else
                {
                    if (GetOpenCanGetCost(lastData.reward.rewardType, out var canGetData))
                    {
                        int userReCharge = FaLaoHuHang.JieFaLaoZheng(canGetData.ChongZhi);
                        int roleLevel = FaLaoHuHang.JieFaLaoZheng(canGetData.RoleLevel);
                        int openCount = FaLaoHuHang.JieFaLaoZheng(canGetData.OpenCount);
                        if (totalRecharge >= userReCharge ||
                             (level > roleLevel && FlurryStatisticsGame.GetUserTotalOpenBoxCount(lastData.RewardLevel) > openCount))
                        {
                            BoxRewardRondDataList.Add(lastData);
                            addOne = true;
                        }
                        else
                        {
                            addOne = false;
                        }

                    }
                    else
                    {
                        BoxRewardRondDataList.Add(lastData);
                        addOne = true;
                    }

                }
            }
        }

        return BoxRewardRondDataList;
    }

    /// <summary>
    /// Diamonds spent on refreshing the exchange list; 0 until first recorded.
    /// </summary>
    int GetRefreshDuiHuanListUseDiamondsCount()
    {
        if (SunnyPlayerPrefs.HasKey(REFRESH_DUIHUANLIST_USEDIAMONDS_COUNT))
        {
            return SunnyPlayerPrefs.GetInt(REFRESH_DUIHUANLIST_USEDIAMONDS_COUNT);
        }
        return 0;
    }

    /// <summary>
    /// Zero and negative costs are ignored, so the total can only grow.
    /// </summary>
    public void AddRefreshDuiHuanListUseDiamondsCount(int Cost)
    {
        if (Cost > 0)
        {
            int useCount = GetRefreshDuiHuanListUseDiamondsCount() + Cost;
            SunnyPlayerPrefs.SetInt(REFRESH_DUIHUANLIST_USEDIAMONDS_COUNT, useCount);
        }
    }
    /// <summary>
    /// Rebuilds the per-level reward lists, the weighted exchange pool and the OpenCanGetCosts
    /// thresholds in one pass over the reward table. Row 0 is a header and a blank row ends the
    /// table.
    /// </summary>
    void InitJinxBlindBoxShopBoxRewardData()
    {
        m_JinxBlindBoxShopBoxRewardDatas = new Dictionary<BlindBoxLevel, List<BlindBoxRewardData>>();
        List<BlindBoxRewardData> SBlindBoxRewardDataList = new List<BlindBoxRewardData>();
        List<BlindBoxRewardData> ABlindBoxRewardDataList = new List<BlindBoxRewardData>();
        List<BlindBoxRewardData> BBlindBoxRewardDataList = new List<BlindBoxRewardData>();
        List<BlindBoxRewardData> CBlindBoxRewardDataList = new List<BlindBoxRewardData>();

        m_JinxDuiHuanRondomBoxRewardDatas = new List<BlindBoxRewardData>();
        OpenCanGetCosts = new Dictionary<string, OpenCanGetCost>();

        string[] raw = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("JinxBlindBoxShopRewardData").Split('\n');
        for (int i = 1; i < raw.Length; i++)
        {
            if (raw[i].Trim().Length == 0)
                break;
            string[] temp = raw[i].Split('\t', ' ');
            temp = DeleteStringBlank.DeleteBlank(temp);

            BlindBoxRewardData data = new BlindBoxRewardData();

            int index = 0;
            data.Index = int.Parse(temp[index++]);
            data.RewardLevel = GetBlindBoxLevelFormString(temp[index++]);
            string rewardType = temp[index++];
            int rewardCount = int.Parse(temp[index++]);
            data.DuiHuanProbability = FaLaoHuHang.JiaFaLao(temp[index++]);
            data.DuiHuanCostIntegral = FaLaoHuHang.JiaFaLao(temp[index++]);
            string modelIcon = temp[index++];

            data.reward = new JinxReward()
            {
                rewardType = rewardType,
                rewardCount = rewardCount
            };

            data.RewardModelName = modelIcon;

            // After this point columns 9 to 11 are position, rotation and scale, each either
            // "none" or three comma-separated floats.
            data.rewardModelType = EnumGetter<RewardModelType>.GetEnum(temp[index++], 0);

            string modelPos = temp[index++];
            if (modelPos != "none")
            {
                string[] posArr = modelPos.Split(',');
                // The floats are parsed with en-US culture so "1.5" reads the same on devices
                // whose locale uses a comma as the decimal separator.
                data.ModelPosition = new Vector3(float.Parse(posArr[0], new CultureInfo("en-US")),
                    float.Parse(posArr[1], new CultureInfo("en-US")),
                    float.Parse(posArr[2], new CultureInfo("en-US")));
            }
            else
            {
                data.ModelPosition = Vector3.zero;
            }

            string modelAngle = temp[index++];

            if (modelAngle != "none")
            {
                string[] angleArr = modelAngle.Split(',');
                data.ModelAngles = new Vector3(float.Parse(angleArr[0], new CultureInfo("en-US")),
                    float.Parse(angleArr[1], new CultureInfo("en-US")),
                    float.Parse(angleArr[2], new CultureInfo("en-US")));
            }
            else
            {
                data.ModelAngles = Vector3.zero;
            }

            string modelScale = temp[index++];
            if (modelScale != "none")
            {
                string[] scaleArr = modelScale.Split(',');
                data.ModelScale = new Vector3(float.Parse(scaleArr[0], new CultureInfo("en-US")),
                    float.Parse(scaleArr[1], new CultureInfo("en-US")),
                    float.Parse(scaleArr[2], new CultureInfo("en-US")));
            }
            else
            {
                // A "none" scale defaults to Vector3.one, while position and rotation default to
                // zero.
                data.ModelScale = Vector3.one;
            }

            data.CanExchange = bool.Parse(temp[index++]);

            data.isSpecialDuiHuanGaiLv = bool.Parse(temp[index++]);

            data.SortIndex = IntTool.Parse(temp[index++]);
            int UserChongzhiCount = IntTool.Parse(temp[index++]);
            int RoleLevel = IntTool.Parse(temp[index++]);
            int OpenSBoxCount = IntTool.Parse(temp[index]);

            // Only rows with a positive threshold get an OpenCanGetCost entry, keyed by
            // rewardType; Dictionary.Add throws if two such rows share a rewardType. Rows without
            // an entry count as unrestricted in GetBoxRewardRondDataList.
            if (UserChongzhiCount > 0 || RoleLevel > 0 || OpenSBoxCount > 0)
            {
                OpenCanGetCosts.Add(rewardType, new OpenCanGetCost(FaLaoHuHang.JiaFaLao(UserChongzhiCount),
                    FaLaoHuHang.JiaFaLao(RoleLevel),
                    FaLaoHuHang.JiaFaLao(OpenSBoxCount)));
            }

            switch (data.RewardLevel)
            {
                case BlindBoxLevel.S:
                    SBlindBoxRewardDataList.Add(data);
                    break;
                case BlindBoxLevel.A:
                    ABlindBoxRewardDataList.Add(data);
                    break;
                case BlindBoxLevel.B:
                    BBlindBoxRewardDataList.Add(data);
                    break;
                case BlindBoxLevel.C:
                    CBlindBoxRewardDataList.Add(data);
                    break;
                default:
                    CBlindBoxRewardDataList.Add(data);
                    break;
            }

            // The weight is recovered with FaLaoHuHang.JieFaLaoZheng; a weight of 3 adds the same
            // object three times in a row, which the copy grouping in GetBoxRewardRondDataList
            // relies on.
            if (data.CanExchange)
            {
                int count = FaLaoHuHang.JieFaLaoZheng(data.DuiHuanProbability);
                for (int j = 0; j < count; j++)
                {
                    m_JinxDuiHuanRondomBoxRewardDatas.Add(data);
                }
            }
        }
        // Sort with no comparer relies on the default comparison of BlindBoxRewardData.
        SBlindBoxRewardDataList.Sort();
        ABlindBoxRewardDataList.Sort();
        BBlindBoxRewardDataList.Sort();
        CBlindBoxRewardDataList.Sort();

        m_JinxBlindBoxShopBoxRewardDatas.Add(BlindBoxLevel.S, SBlindBoxRewardDataList);
        m_JinxBlindBoxShopBoxRewardDatas.Add(BlindBoxLevel.A, ABlindBoxRewardDataList);
        m_JinxBlindBoxShopBoxRewardDatas.Add(BlindBoxLevel.B, BBlindBoxRewardDataList);
        m_JinxBlindBoxShopBoxRewardDatas.Add(BlindBoxLevel.C, CBlindBoxRewardDataList);
    }
    //当前兑换商品列表

    public List<BoxDuihuanRewardData> GetBlindBoxShopCurDuiHuanList()
    {
        // When gmTime.IsAfterLastTime reports the stamp for this key as passed, a fresh list is
        // drawn and the stamp renewed before the list is returned.
        if (gmTime.IsAfterLastTime(BLINDBOXSHOP_DUIHUANLIST))
        {
            RefreshBlindBoxShopCurDuiHuanListToString();
            gmTime.SetLastDateTime(BLINDBOXSHOP_DUIHUANLIST);
        }
        // After a refresh CurDuiHuanList is already set, so the stored string is parsed only when
        // nothing has been loaded yet.
        if (CurDuiHuanList == null)
        {
            InitSavePlayerPrefsDuiHuanRewardDataList();
        }
        return CurDuiHuanList;
    }

    public void RefreshBlindBoxShopCurDuiHuanListToString()
    {
        // The exchange list always holds at most six slots; fewer if the candidate pool runs out.
        int Length = 6;
        // Called without an exclusion list, so RandomDuiHuanRewardData also clears the record of
        // exchanged slots.
        CurDuiHuanList = RandomDuiHuanRewardData(Length);
        SaveCurDuiHuanList();
    }

    string GetCurDuiHuanRewardListString()
    {
        // Draws and saves a list the first time, so the returned string is never missing.
        if (!SunnyPlayerPrefs.HasKey(BLINDBOXSHOP_DUIHUANLIST))
        {
            RefreshBlindBoxShopCurDuiHuanListToString();
        }
        return SunnyPlayerPrefs.GetString(BLINDBOXSHOP_DUIHUANLIST);
    }

    /// <summary>
    /// Parses the saved string back into slots and replaces any whose goods GoodsConfigService no
    /// longer accepts.
    /// </summary>
    void InitSavePlayerPrefsDuiHuanRewardDataList()
    {
        CurDuiHuanList = new List<BoxDuihuanRewardData>();
        List<int> removeIndex = new List<int>();

        // The saved string ends with ';', so the final piece is empty and fails the length check
        // below.
        string[] temp = GetCurDuiHuanRewardListString().Split(';');
        for (int i = 0; i < temp.Length; i++)
        {
            int perPos = 0;
            BoxDuihuanRewardData data;
            var strArr = temp[i].Split(',');
            if (strArr.Length >= 2)
            {
                data = new BoxDuihuanRewardData();
                // Entries with more than three fields start with their Index; three-field entries
                // (type, count, cost) take their position as Index.
                data.Index = strArr.Length > 3 ? IntTool.Parse(strArr[perPos++]) : i;
                var rewardType = strArr[perPos++];
                data.reward = new JinxReward()
                {
                    rewardType = rewardType,
                    rewardCount = int.Parse(strArr[perPos++])
                };
                string costStr = strArr[perPos++];
                // A plain integer cost is converted with FaLaoHuHang.JiaFaLao; any other text is
                // kept as stored.
                data.DuiHuanCostIntegral = IntTool.TryParse(costStr, out int cost) ? FaLaoHuHang.JiaFaLao(cost) : costStr;

                if (perPos < strArr.Length)
                    data.BoxLevel = EnumGetter<BlindBoxLevel>.GetEnum(strArr[perPos++], 0);
                else
                    data.BoxLevel = GetBoxLevelByDuiHuanData(data);
                CurDuiHuanList.Add(data);

                if (!SingleTon<GoodsConfigService>.ShareSingleTon.CheckGoodsCanUse(rewardType))
                {
                    removeIndex.Add(data.Index);
                }
            }
        }
        // Sorting by Index lets removeIndex values be used as list positions below, which holds
        // only while the indexes run 0, 1, 2 and so on without gaps.
        CurDuiHuanList.Sort((x, y) => x.Index.CompareTo(y.Index));

        //商品过期则随机新的道具做替换
        if (removeIndex.Count > 0)
        {
            // Replacements are drawn while excluding every item already on the list. Excluded
            // draws still use up an attempt, so strReward can be shorter than removeIndex, and the
            // unmatched slots keep their old item.
            var strReward = RandomDuiHuanRewardData(removeIndex.Count, CurDuiHuanList.ToList((x) => x.ToCheckString()));
            for (int i = 0; i < removeIndex.Count && i < strReward.Count; i++)
            {
                // An exclusion list is passed, so the exchanged-slot record is not cleared and a
                // replaced slot keeps its exchanged state.
                CurDuiHuanList[removeIndex[i]].CopyData(strReward[i], false);
            }
            SaveCurDuiHuanList();
        }
    }

    /// <summary>
    /// Returns the level of the first reward row found whose type, count and cost match; C when
    /// none match.
    /// </summary>
    private BlindBoxLevel GetBoxLevelByDuiHuanData(BoxDuihuanRewardData data)
    {
        foreach (var box in GetBoxRewardDataDic().Values)
        {
            for (int i = 0; i < box.Count; i++)
            {
                BlindBoxRewardData rData = box[i];
                if (data.reward.rewardType == rData.reward.rewardType &&
                    data.reward.rewardCount == rData.reward.rewardCount &&
                    data.DuiHuanCostIntegral == rData.DuiHuanCostIntegral)
                {
                    return rData.RewardLevel;
                }
            }
        }

        return BlindBoxLevel.C;
    }

    /// <summary>
    /// Writes each slot as Index,type,count,cost,level followed by ';'. The level is written as its
    /// enum name, which the reader turns back with EnumGetter.
    /// </summary>
    void SaveCurDuiHuanList()
    {
        StringBuilder sb = new StringBuilder();
        for (int i = 0; i < CurDuiHuanList.Count; i++)
        {
            sb.Append(CurDuiHuanList[i].Index);
            sb.Append(",");
            sb.Append(CurDuiHuanList[i].reward.rewardType);
            sb.Append(",");
            sb.Append(CurDuiHuanList[i].reward.rewardCount.ToString());
            sb.Append(",");
            sb.Append(CurDuiHuanList[i].DuiHuanCostIntegral);
            sb.Append(",");
            sb.Append(CurDuiHuanList[i].BoxLevel);
            sb.Append(";");
        }

        SunnyPlayerPrefs.SetString(BLINDBOXSHOP_DUIHUANLIST, sb.ToString());
    }

    /// <summary>
    /// Draws up to needCount slots from a fresh candidate pool. Slot Index is the attempt number,
    /// so skipped draws leave gaps in the numbering.
    /// </summary>
    private List<BoxDuihuanRewardData> RandomDuiHuanRewardData(int needCount, List<string> forceExcept = null)
    {
        if (forceExcept == null)
            SunnyPlayerPrefs.DeleteKey(USER_BLINDBOX_EXCHANGE_DUIHUANLIST_NEW);

        List<BoxDuihuanRewardData> tempBoxRewardDataList = new List<BoxDuihuanRewardData>();
        BoxRewardRondDataListNEW = GetBoxRewardRondDataList();
        {
            // Stops early once the pool is empty.
            for (int i = 0; i < needCount && BoxRewardRondDataListNEW.Count > 0; i++)
            {
                int index = RandomEx.ForLoopNext(0, BoxRewardRondDataListNEW.Count);
                BlindBoxRewardData _tempBoxRewardData = BoxRewardRondDataListNEW[index];

                var result = new BoxDuihuanRewardData()
                {
                    Index = i,
                    reward = _tempBoxRewardData.reward,
                    DuiHuanCostIntegral = _tempBoxRewardData.DuiHuanCostIntegral,
                    BoxLevel = _tempBoxRewardData.RewardLevel,
                };

                // A draw that matches an excluded item is dropped, but its reward is still removed
                // from the pool so it cannot be drawn again.
                if (forceExcept != null && forceExcept.IndexOf(result.ToCheckString()) >= 0)
                {
                    RefreshBoxRewardDataList(result);
                    continue;
                }
                tempBoxRewardDataList.Add(result);
                // Removing the picked reward from the pool keeps the same type and count from
                // filling two slots.
                RefreshBoxRewardDataList(result);
            }
        }
        return tempBoxRewardDataList;
    }

    /// <summary>
    /// Scans the pool from the end and removes entries with the same reward type and count. After
    /// the first match it stops at the first entry that does not match, so only one contiguous run
    /// of matches is removed; a matching run earlier in the pool stays.
    /// </summary>
    void RefreshBoxRewardDataList(BoxDuihuanRewardData _tempBoxRewardData)
    {
        bool hiddenRemoveByType = false;
        for (int i = BoxRewardRondDataListNEW.Count - 1; i >= 0; i--)
        {
            if (_tempBoxRewardData.reward.rewardType == BoxRewardRondDataListNEW[i].reward.rewardType
                && _tempBoxRewardData.reward.rewardCount == BoxRewardRondDataListNEW[i].reward.rewardCount)
            {
                BoxRewardRondDataListNEW.Remove(BoxRewardRondDataListNEW[i]);
                hiddenRemoveByType = true;
            }
            else
            {
                if (hiddenRemoveByType)
                {
                    break;
                }
            }
        }
    }
    #endregion

    #region 玩家操作
    /// <summary>
    /// Returns the stored game-coin value for the current user, creating it on first access. The
    /// value is an amount followed by the user id, passed through FaLaoHuHang.JiaFaLao; callers
    /// recover the amount with JieFaLaoZi and Replace(UserID, "").
    /// </summary>
    string MaoTaiMangHShuPlayPref()
    {

        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Without a usable user id, a zero value is returned and nothing in storage is touched.
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        }
		
		string OwerSuperCoinKey = FaLaoHuHang.JiaFaLao("K_SPC_C" + UserID);

        string count;
        // Resets the stored value to zero, shows the notice through GameGate, and sets the value
        // to be returned.
        void SetPlayerWuQiZuoBi()
        {
            Debug.Log("作弊了:修改supercoin");
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, FaLaoHuHang.JiaFaLao($"{0}{UserID}"));
            GameGate.sharedInstance.ShowYouCHEATme("XiuSupercoin");
            count = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        }


        // If the user-bound key already exists while either of the other coin keys is still
        // present, all of them are dropped and the balance is reset to zero.
        if (SunnyPlayerPrefs.HasKey(OwerSuperCoinKey))
        {
            //当玩家之前数据有新键或者旧键，代表修改，拿走重置
            if (SunnyPlayerPrefs.HasKey(GMKeys.K_U_GC_HC) || SunnyPlayerPrefs.HasKey(NEW_USER_GAMECOIN_HAVECOUNT))
            {
                SunnyPlayerPrefs.DeleteKey(GMKeys.K_U_GC_HC);
                SunnyPlayerPrefs.DeleteKey(NEW_USER_GAMECOIN_HAVECOUNT);
                SetPlayerWuQiZuoBi();
            }
            else
            {
                count = SunnyPlayerPrefs.GetString(OwerSuperCoinKey);
            }
        }
        else
        {
            // When the user-bound key is missing, the amount is taken from the string key first,
            // then from the int key, otherwise 0. It is rewritten in user-bound form and the
            // source keys are deleted, so this conversion happens once.
            if (SunnyPlayerPrefs.HasKey(NEW_USER_GAMECOIN_HAVECOUNT))
            {
                count = SunnyPlayerPrefs.GetString(NEW_USER_GAMECOIN_HAVECOUNT);
                int a = FaLaoHuHang.JieFaLaoZheng(count);
                count = FaLaoHuHang.JiaFaLao($"{a}{UserID}");
                SunnyPlayerPrefs.DeleteKey(NEW_USER_GAMECOIN_HAVECOUNT);
                if (SunnyPlayerPrefs.HasKey(GMKeys.K_U_GC_HC))
                    SunnyPlayerPrefs.DeleteKey(GMKeys.K_U_GC_HC);
            }
            else if (SunnyPlayerPrefs.HasKey(GMKeys.K_U_GC_HC))
            {
                int a = SunnyPlayerPrefs.GetInt(GMKeys.K_U_GC_HC);
                count = FaLaoHuHang.JiaFaLao($"{a}{UserID}");
                SunnyPlayerPrefs.DeleteKey(GMKeys.K_U_GC_HC);
            }
            else
            {
                count = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            }
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, count);

        }

        return count;
    }

    /// <summary>
    /// Public entry point to the same read, including its side effects on storage.
    /// </summary>
    public string HuoQuMangHYouCount()
    {
        return MaoTaiMangHShuPlayPref();
    }

    /// <summary>
    /// Applies a signed change to the game-coin balance. GaoDianHuo uses the same
    /// amount-plus-user-id form; for example, a stored 120 and a change of -30 leave 90. The
    /// bindable mirror moves by the same change, so listeners see it. Any exception while parsing
    /// or writing resets the balance to zero and triggers SaveUserData.
    /// </summary>
    public void ZhengHeBiMaoTai(string GaoDianHuo, string WoDeMingZi, string NiDeMingzi, bool canFlush = true)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string OwerSuperCoinKey = FaLaoHuHang.JiaFaLao("K_SPC_C" + UserID);

        try
        {
            int numGetOrUse = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GaoDianHuo).Replace(UserID, ""));
            // Reading the current value may itself convert or reset storage before the change is
            // added.
            int haveNum = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(MaoTaiMangHShuPlayPref()).Replace(UserID, ""));
            string HaveCount = FaLaoHuHang.JiaFaLao($"{haveNum + numGetOrUse}{UserID}");
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, HaveCount, canFlush);
            mGameCoinCount.Value += numGetOrUse;
            // A zero change updates storage but records no statistics.
            if (numGetOrUse > 0)
            {
                FlurryStatisticsGame.Supercoin_Totle_Get(numGetOrUse, WoDeMingZi, NiDeMingzi);
            }
            else if (numGetOrUse < 0)
            {
                FlurryStatisticsGame.Supercoin_Totle_Use(numGetOrUse, WoDeMingZi, NiDeMingzi);
            }
        }
        catch (Exception ex)
        {
            string HaveCount = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, HaveCount, canFlush);
            //作弊了，上传云端
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
        }
    }

    /// <summary>
    /// Writes a zero balance directly; the bindable game-coin mirror is not updated here.
    /// </summary>
    public void ClearMangHeB()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string Natoai = FaLaoHuHang.JiaFaLao("K_SPC_C" + UserID);
        string HaveCount = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        SunnyPlayerPrefs.SetString(Natoai, HaveCount);
    }

    /// <summary>
    /// Same read-convert-reset flow as the game-coin read, but for the second currency, using the
    /// "K_SPC_Y" key and its own pair of other keys.
    /// </summary>
    public string GetUserHaveBlindBoxIntegralCount()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        }
		string OwerSuperCoinKey = FaLaoHuHang.JiaFaLao("K_SPC_Y" + UserID);

        string count;

        void SetPlayerWuQiZuoBi()
        {
            Debug.Log("作弊了:修改xiaoyubi");
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, FaLaoHuHang.JiaFaLao($"{0}{UserID}"));
            GameGate.sharedInstance.ShowYouCHEATme("XiuXiaoyubi");
            count = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        }


        if (SunnyPlayerPrefs.HasKey(OwerSuperCoinKey))
        {
            //当玩家之前数据有新键或者旧键，代表修改，拿走重置
            if (SunnyPlayerPrefs.HasKey(NEW_USER_BLINDBOX_INTEGRALCOUNT) || SunnyPlayerPrefs.HasKey(GMKeys.K_U_BB_IC))
            {
                SunnyPlayerPrefs.DeleteKey(NEW_USER_BLINDBOX_INTEGRALCOUNT);
                SunnyPlayerPrefs.DeleteKey(GMKeys.K_U_BB_IC);
                SetPlayerWuQiZuoBi();
            }
            else
            {
                count = SunnyPlayerPrefs.GetString(OwerSuperCoinKey);
            }
        }
        else
        {
            if (SunnyPlayerPrefs.HasKey(NEW_USER_BLINDBOX_INTEGRALCOUNT))
            {
                count = SunnyPlayerPrefs.GetString(NEW_USER_BLINDBOX_INTEGRALCOUNT);
                int a = FaLaoHuHang.JieFaLaoZheng(count);
                count = FaLaoHuHang.JiaFaLao($"{a}{UserID}");
                SunnyPlayerPrefs.DeleteKey(NEW_USER_BLINDBOX_INTEGRALCOUNT);
                if (SunnyPlayerPrefs.HasKey(GMKeys.K_U_BB_IC))
                    SunnyPlayerPrefs.DeleteKey(GMKeys.K_U_BB_IC);
            }
            else if (SunnyPlayerPrefs.HasKey(GMKeys.K_U_BB_IC))
            {
                int a = SunnyPlayerPrefs.GetInt(GMKeys.K_U_BB_IC);
                count = FaLaoHuHang.JiaFaLao($"{a}{UserID}");
                SunnyPlayerPrefs.DeleteKey(GMKeys.K_U_BB_IC);

            }
            else
            {
                count = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            }
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, count);
        }
        return count;
    }

    /// <summary>
    /// Applies a signed change to the second currency, mirrors it in mYuBiCount, and calls
    /// SaveUserData only when needSaveData is set. On any exception the balance becomes zero and
    /// SaveUserData runs regardless.
    /// </summary>
    public void ZengYuBiMaoTai(string GaoDianHuo, string WoDeMingZi, string NiDeMingzi, bool needSaveData = true)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }

        string OwerSuperCoinKey = FaLaoHuHang.JiaFaLao("K_SPC_Y" + UserID);

        try
        {
            int numGetOrUse = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GaoDianHuo).Replace(UserID, ""));
            int haveNum = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GetUserHaveBlindBoxIntegralCount()).Replace(UserID, ""));
            string HaveCount = FaLaoHuHang.JiaFaLao($"{haveNum + numGetOrUse}{UserID}");
            // Passes false as the third argument here, while the game-coin path passes the
            // caller's canFlush.
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, HaveCount, false);
            mYuBiCount.Value += numGetOrUse;
            if (needSaveData)
            {
                JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
            }

            if (numGetOrUse > 0)
            {
                FlurryStatisticsGame.FishCoin_Totle_Get(numGetOrUse, WoDeMingZi, NiDeMingzi);
            }
            else if (numGetOrUse < 0)
            {
                FlurryStatisticsGame.FishCoin_Totle_Use(numGetOrUse, WoDeMingZi, NiDeMingzi);
            }
        }
        catch (Exception ex)
        {
            string HaveCount = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            SunnyPlayerPrefs.SetString(OwerSuperCoinKey, HaveCount, false);
            //作弊了，上传云端
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
        }
    }

    /// <summary>
    /// Uses the enum name, for example "S", as the level part of the key.
    /// </summary>
    public string NaJiBieHeMaoTai(BlindBoxLevel boxLevel)
    {
        return NaJiBieHeMaoTai(boxLevel.ToString());
    }

    /// <summary>
    /// Same read-convert-reset flow for the box count of one level. Its other keys are built by
    /// appending the level name to the two prefix fields.
    /// </summary>
    string NaJiBieHeMaoTai(string boxLevel)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        }

        string OwerBlindBOXCountKey = FaLaoHuHang.JiaFaLao("K_SPC_H_" + boxLevel + UserID);

        string count;
        void SetPlayerWuQiZuoBi()
        {
            // On reset this stores FaLaoHuHang.JiaFaLao(0) without the user id, while the value
            // returned is the zero-plus-user-id form.
            SunnyPlayerPrefs.SetString(OwerBlindBOXCountKey, FaLaoHuHang.JiaFaLao(0));
            GameGate.sharedInstance.ShowYouCHEATme("Xiusuperbox");
            count = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
        }


        if (SunnyPlayerPrefs.HasKey(OwerBlindBOXCountKey))
        {
            string oldKey = NEW_USER_BLINDBOX_HAVECOUNT + boxLevel;
            string newKey = GMKeys.K_U_BB_HC + boxLevel;
            //当玩家之前数据有新键或者旧键，代表修改，拿走重置
            if (SunnyPlayerPrefs.HasKey(oldKey) || SunnyPlayerPrefs.HasKey(newKey))
            {
                SunnyPlayerPrefs.DeleteKey(oldKey);
                SunnyPlayerPrefs.DeleteKey(newKey);
                SetPlayerWuQiZuoBi();
            }
            else
            {
                count = SunnyPlayerPrefs.GetString(OwerBlindBOXCountKey);
            }
        }
        else
        {
            string oldKey = NEW_USER_BLINDBOX_HAVECOUNT + boxLevel;
            string newKey = GMKeys.K_U_BB_HC + boxLevel;
            if (SunnyPlayerPrefs.HasKey(oldKey))
            {
                count = SunnyPlayerPrefs.GetString(oldKey);
                int a = FaLaoHuHang.JieFaLaoZheng(count);
                count = FaLaoHuHang.JiaFaLao($"{a}{UserID}");
                SunnyPlayerPrefs.DeleteKey(oldKey);
                if (SunnyPlayerPrefs.HasKey(newKey))
                    SunnyPlayerPrefs.DeleteKey(newKey);
            }
            else if (SunnyPlayerPrefs.HasKey(newKey))
            {
                int a = SunnyPlayerPrefs.GetInt(newKey);
                count = FaLaoHuHang.JiaFaLao($"{a}{UserID}");
                SunnyPlayerPrefs.DeleteKey(newKey);
            }
            else
            {
                count = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            }
            SunnyPlayerPrefs.SetString(OwerBlindBOXCountKey, count);

        }

        return count;
    }

    /// <summary>
    /// JiaMiLevel is the level name passed through FaLaoHuHang.JieFaLaoZi, and it selects the
    /// per-level key.
    /// </summary>
    public void ZengJiBieHeMaoTai(string JiaMiLevel, string GaoDianHuo, string WoDeMingZi, string NiDeMingzi, bool fUserData = true)
    {
        string BlindBoxLevel = FaLaoHuHang.JieFaLaoZi(JiaMiLevel);
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string OwerBlindBOXCountKey = FaLaoHuHang.JiaFaLao("K_SPC_H_" + BlindBoxLevel + UserID);
        try
        {
            int numGetOrUse = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(GaoDianHuo).Replace(UserID, ""));
            int haveNum = IntTool.Parse(FaLaoHuHang.JieFaLaoZi(NaJiBieHeMaoTai(BlindBoxLevel)).Replace(UserID, ""));
            string HaveCount = FaLaoHuHang.JiaFaLao($"{haveNum + numGetOrUse}{UserID}");
            SunnyPlayerPrefs.SetString(OwerBlindBOXCountKey, HaveCount, false);
            if (fUserData)
            {
                JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
            }

            if (numGetOrUse > 0)
            {
                FlurryStatisticsGame.BlinkBox_PinJie_Totle_Get(BlindBoxLevel, numGetOrUse, WoDeMingZi, NiDeMingzi);
            }
            else if (numGetOrUse < 0)
            {
                var canOpenBoxLevel = GetBlindBoxLevelFormString(BlindBoxLevel);
                mRenWuJianTingManager.AddLeiJiOpenSuperBox(canOpenBoxLevel, FaLaoHuHang.JiaFaLao(numGetOrUse * -1));
                FlurryStatisticsGame.BlinkBox_PinJie_Totle_Use(BlindBoxLevel, numGetOrUse, WoDeMingZi, NiDeMingzi);
            }
        }
        catch (Exception ex)
        {
            string HaveCount = FaLaoHuHang.JiaFaLao($"{0}{UserID}");
            SunnyPlayerPrefs.SetString(OwerBlindBOXCountKey, HaveCount, false);
            //作弊了，上传云端
            JinxHttpClien.SharedJinxHttpClien().SaveUserData(false);
        }
    }
    #endregion


    /// <summary>
    /// Storage key names. The three fields ending in _N are read only as sources to convert from,
    /// then deleted, by the balance reads above.
    /// </summary>
    string NEW_USER_GAMECOIN_HAVECOUNT = GMKeys.K_U_GC_HC_N;
    string NEW_USER_BLINDBOX_HAVECOUNT = GMKeys.K_U_BB_HC_N;
    string NEW_USER_BLINDBOX_INTEGRALCOUNT = GMKeys.K_U_BB_IC_N;

    string BLINDBOXSHOP_DUIHUANLIST = GMKeys.K_BBS_DHL;
    string USER_BLINDBOX_BUYSALETIMESS = GMKeys.K_U_BB_BST;
    string USER_BLINDBOX_REFRESH_DUIHUANLIST = GMKeys.K_U_BB_RDHL;
    string USER_BLINDBOX_EXCHANGE_DUIHUANLIST_NEW = GMKeys.K_U_BB_EDHL_N;

    string REFRESH_DUIHUANLIST_USEDIAMONDS_COUNT = GMKeys.K_RDHL_UD_C;

    string USER_BLINDBOX_ISBUYSALE = GMKeys.K_U_BB_IBS;
    string USER_BLINDBOX_WEEKSALEDATE = GMKeys.K_U_BB_WSD;

    string KEY_BLINDBOX_ENDTIME = GMKeys.K_BX_ET;

    #region 购买盲盒商品

    /// <summary>
    /// Purchase count per sale id, 0 before the first purchase.
    /// </summary>
    public int GetUserBuyGameCoinSaleTimes(string SaleId)
    {
        if (!SunnyPlayerPrefs.HasKey(USER_BLINDBOX_BUYSALETIMESS + SaleId))
        {
            return 0;
        }
        return SunnyPlayerPrefs.GetInt(USER_BLINDBOX_BUYSALETIMESS + SaleId);
    }
    public void AddUserBuyGameCoinSaleTimes(string SaleId)
    {
        SunnyPlayerPrefs.SetInt(USER_BLINDBOX_BUYSALETIMESS + SaleId, GetUserBuyGameCoinSaleTimes(SaleId) + 1);
    }

    /// <summary>
    /// With no record for this sale, stores and returns the current server time minus ten days.
    /// Once a record exists, returns GetNextDayOfWeekDateTime for Friday from the stored date, so
    /// the first call returns a different kind of value from later calls.
    /// </summary>
    public string GetNextCanBuyWeeklySaleDate(string saleId)
    {
        string key = USER_BLINDBOX_WEEKSALEDATE + saleId;
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            // GetCurSvDateTime returns ticks in string form, turned back into a long with
            // FaLaoHuHang.JieFaLaoChang.
            DateTime date = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
            string defalut = FaLaoHuHang.JiaFaLao(date.AddDays(-10).Ticks);
            SetLastBuyWeeklySaleDate(saleId, defalut);
            return defalut;
        }
        return JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetNextDayOfWeekDateTime(SunnyPlayerPrefs.GetString(key), DayOfWeek.Friday, 0);
    }

    /// <summary>
    /// Records the current server time as the last weekly purchase of this sale.
    /// </summary>
    public void SetLastBuyWeeklySaleDate(string saleId)
    {
        SetLastBuyWeeklySaleDate(saleId, JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime());
    }

    private void SetLastBuyWeeklySaleDate(string saleId, string TM)
    {
        SunnyPlayerPrefs.SetString(USER_BLINDBOX_WEEKSALEDATE + saleId, TM);
    }
    #endregion

    /// <summary>
    /// These three getters load the chest table on first use; they return the fields shared with
    /// GetBlindBoxName.
    /// </summary>
    List<string> BoxProbabilityGruop()
    {
        if (m_boxProbabilityGruop == null)
        {
            InitJinxBlindBoxChestData();
        }
        return m_boxProbabilityGruop;
    }
	List<string> BoxProbabilityGruop2()
    {
        if (m_boxProbabilityGruop2 == null)
        {
            InitJinxBlindBoxChestData();
        }
        return m_boxProbabilityGruop2;
    }
    List<string> GetNoSBoxBoxProbabilityGruop()
    {
        if (m_boxProbabilityGruopNoSBox == null)
        {
            InitJinxBlindBoxChestData();
        }
        return m_boxProbabilityGruopNoSBox;
    }

    /// <summary>
    /// Box names ending in "5" become a weighted chest id from the first pool, or from the second
    /// pool when ShiSanChou is set. Names ending in "6" draw from the pool without S chests. Any
    /// other name is returned unchanged.
    /// </summary>
    public string GetBlindBoxName(string BoxName, bool ShiSanChou = false)
    {
        string RandomBoxReturnTureBoxName()
        {
            int Index = RandomEx.ForLoopNext(0, BoxProbabilityGruop().Count);
            return BoxProbabilityGruop()[Index];
        }

		string RandomBoxReturnTureBoxName2()
        {
            int Index = RandomEx.ForLoopNext(0, BoxProbabilityGruop2().Count);
            return BoxProbabilityGruop2()[Index];
        }
        string RandomBoxReturnTureBoxNameNoSBox()
        {
            int Index = RandomEx.ForLoopNext(0, GetNoSBoxBoxProbabilityGruop().Count);
            return GetNoSBoxBoxProbabilityGruop()[Index];
        }

        if (BoxName.EndsWith("5"))
        {
            BoxName = ShiSanChou? RandomBoxReturnTureBoxName2() : RandomBoxReturnTureBoxName();
        }
        else if (BoxName.EndsWith("6"))
        {
            BoxName = RandomBoxReturnTureBoxNameNoSBox();
        }

        return BoxName;
    }

    /// <summary>
    /// Computed once per instance from the number 30.
    /// </summary>
    public string MaxOpenBoxNotSBoxNeedGetSBox { get; } = FaLaoHuHang.JiaFaLao(30);

    #region 今日刷新兑换次数

    public void SetTodayRefreshDuiHuanListTimes(int num)
    {
        SunnyPlayerPrefs.SetInt(USER_BLINDBOX_REFRESH_DUIHUANLIST, num);
    }

    /// <summary>
    /// Resets the count to 0 when gmTime reports the stamp for this key as passed, then renews the
    /// stamp, so the count starts again after each period.
    /// </summary>
    public int GetTodayRefreshDuiHuanListTimes()
    {
        if (gmTime.IsAfterLastTime(USER_BLINDBOX_REFRESH_DUIHUANLIST))
        {
            SetTodayRefreshDuiHuanListTimes(0);
            gmTime.SetLastDateTime(USER_BLINDBOX_REFRESH_DUIHUANLIST);
        }

        return SunnyPlayerPrefs.GetInt(USER_BLINDBOX_REFRESH_DUIHUANLIST);
    }
    #endregion

    #region 盲盒兑换是否已领取
    //检查本次的商品这道具是否已被兑换
    public bool GetIsExchangeCurBoxReward(int Index)
    {
        // True when this slot Index is in the stored exchanged list, which refreshing the whole
        // exchange list clears.
        return GetIsExchangeBoxRewardList().IndexOf(Index) >= 0;
    }

    /// <summary>
    /// Only adds; passing false never removes an Index, and an Index already present is not written
    /// twice.
    /// </summary>
    public void SetIsExchangeCurBoxReward(int Index, bool IsExchange)
    {
        var list = GetIsExchangeBoxRewardList();
        if (IsExchange && !list.Contains(Index))
        {
            list.Add(Index);
            SaveIsExchangeBoxRewardList(list);
        }
    }

    /// <summary>
    /// Parses the comma-separated list. NumberStyles.None rejects signs and surrounding spaces, and
    /// empty pieces from the trailing comma are skipped.
    /// </summary>
    private List<int> GetIsExchangeBoxRewardList()
    {
        List<int> result = new List<int>();
        if (SunnyPlayerPrefs.HasKey(USER_BLINDBOX_EXCHANGE_DUIHUANLIST_NEW))
        {
            var arr = SunnyPlayerPrefs.GetString(USER_BLINDBOX_EXCHANGE_DUIHUANLIST_NEW).Split(',');
            for (int i = 0; i < arr.Length; i++)
            {
                if (!string.IsNullOrEmpty(arr[i]) && int.TryParse(arr[i], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out var num))
                {
                    result.Add(num);
                }
            }
        }
        return result;
    }

    /// <summary>
    /// Each number is followed by a comma. An empty list writes nothing, so the stored value cannot
    /// be emptied through this method.
    /// </summary>
    private void SaveIsExchangeBoxRewardList(IReadOnlyList<int> List)
    {
        StringBuilder builder = new StringBuilder();

        for (int i = 0; i < List.Count; i++)
        {
            builder.Append(List[i].ToString());
            builder.Append(",");
        }
        string result = builder.ToString();
        if (!string.IsNullOrEmpty(result))
        {
            SunnyPlayerPrefs.SetString(USER_BLINDBOX_EXCHANGE_DUIHUANLIST_NEW, result);
        }
    }

    #endregion

    #region 距离直接开启盲盒SBOX增加的数量

    private string NewKey_OpenBoxNotSBoxCount = GMKeys.K_OB_NS_N; //新Key

    /// <summary>
    /// Reads the string key; otherwise converts the int key into string form and deletes it;
    /// otherwise returns a zero value without storing it.
    /// </summary>
    public string GetOpenBoxNotSBoxCount()
    {
        if (SunnyPlayerPrefs.HasKey(NewKey_OpenBoxNotSBoxCount))
        {
            return SunnyPlayerPrefs.GetString(NewKey_OpenBoxNotSBoxCount);
        }
        else if (SunnyPlayerPrefs.HasKey(GMKeys.K_OB_NS))
        {
            string v = FaLaoHuHang.JiaFaLao(SunnyPlayerPrefs.GetInt(GMKeys.K_OB_NS));
            SunnyPlayerPrefs.DeleteKey(GMKeys.K_OB_NS);
            SunnyPlayerPrefs.SetString(NewKey_OpenBoxNotSBoxCount, v);
            return v;
        }
        return FaLaoHuHang.JiaFaLao(0);
    }

    public void SetOpenBoxNotSBoxCount(string count)
    {
        SunnyPlayerPrefs.SetString(NewKey_OpenBoxNotSBoxCount, count);
    }

    /// <summary>
    /// OpenCanGetCosts is null until InitJinxBlindBoxShopBoxRewardData runs, so calling this
    /// earlier throws NullReferenceException.
    /// </summary>
    public bool GetOpenCanGetCost(string rewardType, out OpenCanGetCost cost)
    {
        return OpenCanGetCosts.TryGetValue(rewardType, out cost);
    }

    private string Key_OpenBoxNotWeaponCount_ = GMKeys.K_OB_NW_;

    /// <summary>
    /// One value per level, stored under the key prefix plus the level name; a zero value is
    /// returned but not stored when missing.
    /// </summary>
    public string GetCurBaoDiCost(BlindBoxLevel level)
    {
        string key = Key_OpenBoxNotWeaponCount_ + level.ToString();
        if (SunnyPlayerPrefs.HasKey(key))
        {
            return SunnyPlayerPrefs.GetString(key);
        }
        else
        {
            return FaLaoHuHang.JiaFaLao(0);
        }
    }

    public void SetCurBaoDiCost(BlindBoxLevel level, string count)
    {
        SunnyPlayerPrefs.SetString((Key_OpenBoxNotWeaponCount_ + level.ToString()), count, false);
    }


    #endregion

    #region 盲盒主播助力
    /// <summary>
    /// On first read a new random token is made and stored together with a flag digit after it: 1
    /// if JinxServiceFactory.isOldGuide is set or the SuperBox module reports complete, else 0.
    /// Later reads return the stored string unchanged.
    /// </summary>
    public string IsGetGuideReward()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan($"{UserID}{0}");
        }
        string result = QiaoGeNiuBi.BoJiBan("K_SB_IGGR" + UserID);

        if (!SunnyPlayerPrefs.HasKey(result))
        {
            // The token key is overwritten, so the stored flag and the token are written at the
            // same time.
            string curMiYao = SetCurMiYAO(true);
            string v;
            if (JinxServiceFactory.isOldGuide || ElmeTiaNeiHan.GetXiaoBaiAllWan(ElmeTiaXiaoBaiModule.SuperBox))
            {
                v = QiaoGeNiuBi.BoJiBan($"{curMiYao}{1}");
            }
            else
            {
                v = QiaoGeNiuBi.BoJiBan($"{curMiYao}{0}");
            }

            SunnyPlayerPrefs.SetString(result, v);

            return v;
        } 
        return SunnyPlayerPrefs.GetString(result);
    }

    /// <summary>
    /// Marks the flag as 1 under a newly generated token, replacing any earlier token.
    /// </summary>
    public void SetIsGetGuideReward()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string result = QiaoGeNiuBi.BoJiBan("K_SB_IGGR" + UserID);

        string curMiYao = SetCurMiYAO(true);
        SunnyPlayerPrefs.SetString(result, QiaoGeNiuBi.BoJiBan($"{curMiYao}{1}"));
    }

    public string GetCurMiYAO()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan($"{UserID}{0}");
        }
        return SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_SB_IGGR_MY" + UserID));
    }

    /// <summary>
    /// Makes a token from the user id plus a random int in [0, 65535) and stores it, with needFresh
    /// passed as the third argument of SetString. Its only callers write a value built from it
    /// right away, which keeps the two keys paired.
    /// </summary>
    string SetCurMiYAO(bool needFresh = true)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan($"{UserID}{0}");
        }
        string _Key = QiaoGeNiuBi.BoJiBan("K_SB_IGGR_MY" + UserID);
        int randomInt = UnityEngine.Random.Range(0, 65535);
        string value = QiaoGeNiuBi.BoJiBan($"{UserID}{randomInt}");
        SunnyPlayerPrefs.SetString(_Key, value, needFresh);
        Debug.Log("增加flurry记录");
        return value;
    }
    #endregion

    #region 钻石开箱次数进度

    /// <summary>
    /// Recovers the diamond-open count by passing the stored value through LianHuaQingWenstr and
    /// removing the current token. This works only while the token key has not been rewritten since
    /// the value was saved.
    /// </summary>
    public int GetCurBuyZuanShiBoxTimesUi()
    {
        string time_v = GetCurBuyZuanShiBoxTimes();
        string miaoyao = GetCurBuyZuanShiBoxTimesMiYao();
        return IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(time_v).Replace(miaoyao,""));
    }


    /// <summary>
    /// On first access stores a count of 0 under a new token. Without a valid user id it returns an
    /// empty string.
    /// </summary>
    string GetCurBuyZuanShiBoxTimes()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string result = QiaoGeNiuBi.BoJiBan("K_SB_ZSBT" + UserID);

        if (!SunnyPlayerPrefs.HasKey(result))
        {
            string curMiYao = SetCurBuyZuanShiBoxTimesMiYao(true);
            string v = QiaoGeNiuBi.BoJiBan($"{curMiYao}{0}");
            SunnyPlayerPrefs.SetString(result, v);
            return v;
        }
        return SunnyPlayerPrefs.GetString(result);
    }

    /// <summary>
    /// Increments the count and saves it under a newly generated token, writing the token and value
    /// together.
    /// </summary>
    public void AddCurBuyZuanShiBoxTimes()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string result = QiaoGeNiuBi.BoJiBan("K_SB_ZSBT" + UserID);

        string time_v = GetCurBuyZuanShiBoxTimes();
        string miaoyao = GetCurBuyZuanShiBoxTimesMiYao();
        int count = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(time_v).Replace(miaoyao,""));
        count += 1;
        miaoyao = SetCurBuyZuanShiBoxTimesMiYao(true);
        SunnyPlayerPrefs.SetString(result, QiaoGeNiuBi.BoJiBan($"{miaoyao}{count}"));
    }

    /// <summary>
    /// Turns each full three opens into one reward unit and keeps the remainder: a count of 7 gives
    /// a reward of 2 and leaves 1. Below 3 the reward is 0 and the count is rewritten unchanged.
    /// The result is the user id plus the reward, passed through QiaoGeNiuBi.BoJiBan.
    /// </summary>
    public string LingQuZuanShiBoxJinDuCoin()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan($"{UserID}{0}");
        }
        string result = QiaoGeNiuBi.BoJiBan("K_SB_ZSBT" + UserID);

        int count = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(GetCurBuyZuanShiBoxTimes()).Replace(GetCurBuyZuanShiBoxTimesMiYao(),""));
        int reward = 0;
        if (count >= 3)
        {
            reward = count / 3;
            count %= 3;
        }
    
        string v = GetCurBuyZuanShiBoxTimesMiYao();
        SunnyPlayerPrefs.SetString(result, QiaoGeNiuBi.BoJiBan($"{v}{count}"));

        return QiaoGeNiuBi.BoJiBan($"{UserID}{reward}");
    }

    string GetCurBuyZuanShiBoxTimesMiYao()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan($"{UserID}{0}");
        }
        return SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_SB_ZSBT_MY" + UserID));
    }

    string SetCurBuyZuanShiBoxTimesMiYao(bool needFresh = true)
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan($"{UserID}{0}");
        }
        string _Key = QiaoGeNiuBi.BoJiBan("K_SB_ZSBT_MY" + UserID);
        int randomInt = UnityEngine.Random.Range(0, 65535);
        string value = QiaoGeNiuBi.BoJiBan($"{UserID}{randomInt}");
        SunnyPlayerPrefs.SetString(_Key, value, needFresh);

        return value;
    }
    #endregion

    #region  盲盒活动是否结束

    /// <summary>
    /// 开始结束倒计时，计算结束时间用
    /// </summary>
    public void StartEndDaoJiShi()
    {
        // Stamps the start time only if no stamp exists, so repeated calls do not move the end
        // date.
        gmTime.SetLastDateTimeOnlyOnece(KEY_BLINDBOX_ENDTIME);
    }

    /// <summary>
    /// 结束倒计时是否在计时中
    /// </summary>
    public bool IsStartEndTimeDaoJiShi()
    {
        return gmTime.isHasLastDateTimeKey(KEY_BLINDBOX_ENDTIME);
    }

    /// <summary>
    /// 获得盲盒结束时间
    /// </summary>
    public DateTime GetEndTime()
    {
        // The activity ends 30 days after the stamped start.
        return gmTime.GetLastDateTime(KEY_BLINDBOX_ENDTIME).AddDays(30);
    }

    /// <summary>
    /// 是否已经过时了
    /// </summary>
    public bool GetIsEnded()
    {
        // Counts as ended from the exact end tick onward, measured against server time rather than
        // device time.
        DateTime date = new DateTime(FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()));
        DateTime date2 = GetEndTime();
        return date2.Ticks <= date.Ticks;
    }


    #endregion

    /// <summary>
    /// True if any chest level has a positive box count, otherwise if the second currency is
    /// positive, otherwise if game coin is positive. Each read may convert or reset stored values
    /// as a side effect.
    /// </summary>
    public bool HaveRewardNotChange()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return false;
        }
        bool isHaveReward = false;
        // Reads through the factory's blind-box service rather than this instance, and visits
        // chests rather than levels, so a level shared by several chests is checked more than once
        // until one is positive.
        IList<BlindBoxChestData> boxList = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().GetJinxBlindBoxChestData();
        for (int i = 0; i < boxList.Count; i++)
        {
            BlindBoxChestData data = boxList[i];
            string a = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().NaJiBieHeMaoTai(data.Level);
            if (IntTool.Parse(FaLaoHuHang.JieFaLaoZi(a).Replace(UserID, "")) > 0)
            {
                isHaveReward = true;
                break;
            }
        }

        if (!isHaveReward)
        {
            string u = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().GetUserHaveBlindBoxIntegralCount();
            if (IntTool.Parse(FaLaoHuHang.JieFaLaoZi(u).Replace(UserID, "")) > 0)
            {
                isHaveReward = true;
            }
        }


        if (!isHaveReward)
        {
            string v = JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().HuoQuMangHYouCount();
            if (IntTool.Parse(FaLaoHuHang.JieFaLaoZi(v).Replace(UserID, "")) > 0)
            {
                isHaveReward = true;
            }
        }

        return isHaveReward;
    }






    #region 优化相关代码

    /// <summary>
    /// Fetched from the factory on every access.
    /// </summary>
    RenWuJianTingManager mRenWuJianTingManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetCurRenWuJianTingManager(); }
    }

    /// <summary>
    /// Seeds both bindable mirrors from storage; without a valid user id they keep their previous
    /// values.
    /// </summary>
    void InitBindData()
    {
        string UserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UserID) || "-1".Equals(UserID))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string YuBiCountStr = FaLaoHuHang.JieFaLaoZi(GetUserHaveBlindBoxIntegralCount());
        YuBiCountStr = YuBiCountStr.Replace(UserID, "");
        mYuBiCount.Value = IntTool.Parse(YuBiCountStr);
        string GameCoinCountStr = FaLaoHuHang.JieFaLaoZi(JinxServiceFactory.SharedJinxServiceFactory().GetBlindBoxService().HuoQuMangHYouCount());
        GameCoinCountStr = GameCoinCountStr.Replace(UserID, "");
        mGameCoinCount.Value = IntTool.Parse(GameCoinCountStr);
    }


    /// <summary>
    /// Static, so every instance and all listeners share one balance mirror per currency.
    /// ZhengHeBiMaoTai and ZengYuBiMaoTai keep these in step by adding the same change they store.
    /// </summary>
    static BindableProperty<int> mYuBiCount = new BindableProperty<int>(true, 0);

    static BindableProperty<int> mGameCoinCount = new BindableProperty<int>(true, 0);


    /// <summary>
    /// Passes -1 as the second argument to AddEvent; invokeOnAdded must be given here, while the
    /// game-coin overload defaults it to true.
    /// </summary>
    public static void RegisterYuBiCountEvent(
        BindablePropertyValueChangeDelegate<int>.CallBack callback, bool invokeOnAdded)
    {
        mYuBiCount.AddEvent(callback, -1, invokeOnAdded);
    }

    /// <summary>
    /// Removes a callback added by RegisterYuBiCountEvent.
    /// </summary>
    public static void UnregisterYuBiCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback)
    {
        mYuBiCount.RemoveEvent(callback);
    }

    public static void RegisterGameCoinCountEvent(
        BindablePropertyValueChangeDelegate<int>.CallBack callback, bool invokeOnAdded = true)
    {
        mGameCoinCount.AddEvent(callback, -1, invokeOnAdded);
    }

    /// <summary>
    /// Removes a callback added by RegisterGameCoinCountEvent.
    /// </summary>
    public static void UnregisterGameCoinCountEvent(BindablePropertyValueChangeDelegate<int>.CallBack callback)
    {
        mGameCoinCount.RemoveEvent(callback);
    }

    #endregion
}
