/*
 * Loads the GongChang activity's config tables and hands them to callers. Most tables are fetched
 * by name from the download server, split into lines and then into tab- or space-separated
 * columns, and read by column position until the first blank line. The sale table instead goes
 * through ConfigTool with a per-row callback. Results are level-keyed dictionaries, ordered
 * exchange lists, one base-data object, sale lists and an investment config.
 * IniteGongChangHDConfig loads everything at once, and most getters load their own table on demand
 * while its field is null. Most numeric values are stored after passing through
 * FaLaoHuHang.JiaFaLao, and other classes read them with the JieFaLao methods.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using static JinxBlaBlaBla;
using Core.Kernel;
using BrireRel;
using UnityEngine;

public class GongChangHDConfigService
{
    /// <summary>
    /// Matched against the seventh column of each sale row to decide which sale collection the row
    /// goes into.
    /// </summary>
    private enum SaleType {
        Normal,
        DuiHuan,
        Daily,
        Limit,
    }

	/// <summary>
	/// Table names passed to the loaders. Each property returns only a constant string.
	/// </summary>
	private string GongChangJZShenChan
	{
		get {
			return "GongChangJZShenChan";
		}
	}

	private string GongChangJZRongQi
	{
		get {
			return "GongChangJZRongQi";
		}
	}

	private string GongChangJZBattle
	{
		get {
			return "GongChangJZBattle";
		}
	}
	private string GongChangJZDianChang
	{
		get {
			return "GongChangJZDianChang";
		}
	}
	
    private string GongChangBaseData
	{
		get {
			return "GongChangBaseData";
		}
	}
    private string GongChangDuiHuanData
	{
		get {
			return "GongChangDuiHuanData";
		}
	}

	private string GongChangYiChuDuiHuanData
	{
		get {
			return "GongChangYiChuDuiHuanData";
		}
	}

	private string GongChangSaleData
	{
		get {
			return "GongChangSaleData";
		}
	}

	/// <summary>
	/// Each loader reassigns its own field, so calling this again rebuilds every table from freshly
	/// loaded text.
	/// </summary>
	public void IniteGongChangHDConfig()//初始化工厂活动信息
    {
		IniteHuoDongBiJianZhuConfigData ();//活动建筑配置数据
		InitRongQiJianZhuConfigData ();//集装箱建筑
		IniteDicCaiLiaoBiShangXianJianZhuConfigData ();//材料建筑
		IniteDicFixJianZhuConfigData ();//修理建筑配置表
        IniteGongChangBaseData();//工厂内基础配置信息
        IniteGongChangDuiHuanData();
        InitModelInfo();
		InitGongChangSaleData();
		InitTouZiConfig();
		InitGongChangYiChuDuiHuanData();
        inGameTry= new InGameTryEquipment("e125_0", "e125_1", "e125_2", "e125_3", "h166_4", -1);
	}

    /// <summary>
    /// Null until IniteGongChangHDConfig runs, because the InGameTry property does not create it.
    /// </summary>
    InGameTryEquipment inGameTry;

	/// <summary>
	/// Rows are read from index 2, so the first two lines are skipped. Parsing stops at the first
	/// empty or whitespace-only line, and anything after it is ignored.
	/// </summary>
	private void IniteHuoDongBiJianZhuConfigData()
	{
		string sText = JinxServiceFactory.SharedJinxServiceFactory ().GetDownLoadServer ().Load (GongChangJZShenChan, true);
		string[] sDatanHangs = sText.Split ('\n');
		DicCurHuoDongBiJianZhu = new Dictionary<int, JianZhuBaseData> ();
		for (int i = 2; i < sDatanHangs.Length; i++) {
			if (sDatanHangs [i].Trim ().Length == 0)
				break;
			// Columns may be split by tabs or spaces. DeleteBlank is applied to the result before
			// columns are read by position with m.
			string[] sDatanLies = sDatanHangs [i].Split (new char[]{ '\t', ' ' });
            sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
			int m = 0;
			JianZhuBaseData temp = new JianZhuBaseData ();
			temp.Level = IntTool.Parse (sDatanLies [m++]);
			// The upgrade-time column is multiplied by 10000 before JiaFaLao, so a cell of 60 is
			// stored as 600000. A level that appears twice makes Dictionary.Add throw
			// ArgumentException.
			temp.LevelUpTimes = FaLaoHuHang.JiaFaLao ((StringTool.ParseToLong (sDatanLies [m++]) * 10000).ToString ());
			temp.LevelUpCost=FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			temp.ShengJiDaDaoValue = FaLaoHuHang.JiaFaLao(sDatanLies [m]);

			DicCurHuoDongBiJianZhu.Add (temp.Level, temp);
		}
	}

	/// <summary>
	/// Same four-column layout and row rules as the production table, for the container building.
	/// </summary>
	private void InitRongQiJianZhuConfigData()
	{
		string sText = JinxServiceFactory.SharedJinxServiceFactory ().GetDownLoadServer ().Load (GongChangJZRongQi, true);
		string[] sDatanHangs = sText.Split ('\n');
		DicRongQiJianZhu = new Dictionary<int, JianZhuBaseData> ();
		for (int i = 2; i < sDatanHangs.Length; i++) {
			if (sDatanHangs [i].Trim ().Length == 0)
				break;
			string[] sDatanLies = sDatanHangs [i].Split (new char[]{ '\t', ' ' });
            sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
			int m = 0;
			JianZhuBaseData temp = new JianZhuBaseData ();
			temp.Level = IntTool.Parse (sDatanLies [m++]);
			temp.LevelUpTimes = FaLaoHuHang.JiaFaLao ((StringTool.ParseToLong (sDatanLies [m++]) * 10000).ToString ());
			temp.LevelUpCost=FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			temp.ShengJiDaDaoValue = FaLaoHuHang.JiaFaLao(sDatanLies [m]);

			DicRongQiJianZhu.Add (temp.Level, temp);
		}
	}

	/// <summary>
	/// Five columns: the shared level, time, cost and value columns, plus ShengJiDaDaoFreeGetValue.
	/// </summary>
	private void IniteDicCaiLiaoBiShangXianJianZhuConfigData()
	{
		string sText = JinxServiceFactory.SharedJinxServiceFactory ().GetDownLoadServer ().Load (GongChangJZBattle, true);
		string[] sDatanHangs = sText.Split ('\n');
		DicBattleJianZhu = new Dictionary<int, BattleJianZhuData> ();
		for (int i = 2; i < sDatanHangs.Length; i++) {
			if (sDatanHangs [i].Trim ().Length == 0)
				break;
			string[] sDatanLies = sDatanHangs [i].Split (new char[]{ '\t', ' ' });
            sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
			int m = 0;
			BattleJianZhuData temp = new BattleJianZhuData ();
			temp.Level = IntTool.Parse (sDatanLies [m++]);
			temp.LevelUpTimes = FaLaoHuHang.JiaFaLao ((StringTool.ParseToLong (sDatanLies [m++]) * 10000).ToString ());
			temp.LevelUpCost=FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			temp.ShengJiDaDaoValue =FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			temp.ShengJiDaDaoFreeGetValue =FaLaoHuHang.JiaFaLao(sDatanLies [m]);

			DicBattleJianZhu.Add (temp.Level, temp);
		}
	}

	/// <summary>
	/// Five columns: the shared four plus DianChiKuaiCount, the block count that the power view
	/// divides its maximum by.
	/// </summary>
	private void IniteDicFixJianZhuConfigData()
	{
		string sText = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(GongChangJZDianChang, true);
		string[] sDatanHangs = sText.Split('\n');
		DicDianChangJianZhu = new Dictionary<int, DianChiJianZhuData>();
		for (int i = 2; i < sDatanHangs.Length; i++)
		{
			if (sDatanHangs[i].Trim().Length == 0)
				break;
			string[] sDatanLies = sDatanHangs[i].Split(new char[] { '\t', ' ' });
            sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
			int m = 0;
			DianChiJianZhuData temp = new DianChiJianZhuData();
			temp.Level = IntTool.Parse(sDatanLies[m++]);
			temp.LevelUpTimes = FaLaoHuHang.JiaFaLao((StringTool.ParseToLong(sDatanLies[m++]) * 10000).ToString());
			temp.LevelUpCost = FaLaoHuHang.JiaFaLao(sDatanLies[m++]);
			temp.ShengJiDaDaoValue =FaLaoHuHang.JiaFaLao(sDatanLies[m++]);
			temp.DianChiKuaiCount = FaLaoHuHang.JiaFaLao(sDatanLies[m]);

			DicDianChangJianZhu.Add(temp.Level, temp);
		}
	}

	/// <summary>
	/// Level-keyed tables. Each is null until its loader runs, and each is replaced as a whole on
	/// reload.
	/// </summary>
	Dictionary<int, JianZhuBaseData> DicCurHuoDongBiJianZhu;
	Dictionary<int, JianZhuBaseData> DicRongQiJianZhu;
	Dictionary<int, BattleJianZhuData> DicBattleJianZhu;
	Dictionary<int, DianChiJianZhuData> DicDianChangJianZhu;

	/// <summary>
	/// Every data row overwrites fields of the same CurBaseData, so only the last non-blank row's
	/// values remain.
	/// </summary>
	private void IniteGongChangBaseData()
	{
		string sText = JinxServiceFactory.SharedJinxServiceFactory ().GetDownLoadServer ().Load (GongChangBaseData, true);
		string[] sDatanHangs = sText.Split ('\n');
		CurBaseData = new GongChangHDBaseData ();
		for (int i = 2; i < sDatanHangs.Length; i++) {
			if (sDatanHangs [i].Trim ().Length == 0)
				break;
			string[] sDatanLies = sDatanHangs [i].Split (new char[]{ '\t', ' ' });
            sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
			int m = 0;
			CurBaseData.EventName = sDatanLies [m++];
			// Underscores are turned back into spaces because spaces also separate columns.
			// CloseTime is read before StartTime. If TryParse fails, the field is left at
			// default(DateTime).
			DateTime.TryParse (sDatanLies [m++].Replace ("_", " "), JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out CurBaseData.CloseTime);
			DateTime.TryParse (sDatanLies [m++].Replace ("_", " "), JinxServerTimeServiceImpl.cultureInfo, System.Globalization.DateTimeStyles.None, out CurBaseData.StartTime);
			CurBaseData.GongChangBattleChiXuDays = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.ShengChanNeedTime = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.ChongDianNeedTime = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.JiaSuChiXuTimes = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.ShenXianChiXuTimes = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.ShenXianTenModeChiXuTimes = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.JiaSuFanBeiXiShu = FaLaoHuHang.JiaFaLao(sDatanLies [m++]);
			CurBaseData.ExtraMaxCount= FaLaoHuHang.JiaFaLao(sDatanLies [m]);
		}
	}

	GongChangHDBaseData CurBaseData;

    /// <summary>
    /// Unlike the building tables, this one skips only one line. Each row holds, in order: an ID,
    /// one "type,count" display reward, a ";"-separated list of "type,count" rewards, the cost, and
    /// an integer passed to the GongChangDuiHuanData constructor.
    /// </summary>
    private void IniteGongChangDuiHuanData()
    {
        // A local copy of the static GetRewards. Inside this method, calls to GetRewards resolve
        // to this local function.
        List<JinxReward> GetRewards(string[] rewards)
        {
            List<JinxReward> jinxRewards = new List<JinxReward>();
            foreach (var item in rewards)
            {
                var rewardItem = item.Split(',');
                jinxRewards.Add(new JinxReward()
                {
                    rewardType = rewardItem[0],
                    rewardCount = int.Parse(rewardItem[1]),
                });
            }
            return jinxRewards;
        }
        string sText = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(this.GongChangDuiHuanData, true);
        string[] sDatanHangs = sText.Split('\n');
        DuiHuanList=new  DuiHuanListInOrder<GongChangDuiHuanData>();
        int signleMaxCost = 0;
        for (int i = 1; i < sDatanHangs.Length; i++)
        {
            if (sDatanHangs[i].Trim().Length == 0)
                break;
            string[] sDatanLies = sDatanHangs[i].Split(new char[] { '\t', ' ' });
            sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
            int m = 0;

            int duiHuanID = IntTool.Parse(sDatanLies[m++]);//兑换的ID
            JinxReward duiHuanReward = new JinxReward();
            {
                var rewardStr = sDatanLies[m++].Split(',');
                duiHuanReward.rewardType = rewardStr[0];
                duiHuanReward.rewardCount = IntTool.Parse(rewardStr[1]);
            }
            List<JinxReward> duiHuanRewards = GetRewards(sDatanLies[m++].Split(';'));//兑换获得的奖励
            int HuaFeiShuLiang = IntTool.Parse(sDatanLies[m++]);
            GongChangDuiHuanData temp = new GongChangDuiHuanData( IntTool.Parse(sDatanLies[m++]));
            temp.DuiHuanID = duiHuanID;
            temp.UIDuiHuanReward = duiHuanReward;
            temp.DuiHuanRewards = duiHuanRewards;
            // The cost is kept twice: through JiaFaLao in HuaFeiShuLiangMi and as the plain
            // UIHuaFeiShuLiang.
            temp.HuaFeiShuLiangMi=FaLaoHuHang.JiaFaLao(HuaFeiShuLiang);
            temp.UIHuaFeiShuLiang = HuaFeiShuLiang;
            signleMaxCost += HuaFeiShuLiang ;
            DuiHuanList.Add(temp);
        }
        // The cap is the sum of all row costs plus 10000, so costs 100 and 200 give
        // JiaFaLao(10300). GetMaxCost only returns this field, so it stays null until this loader
        // has run.
        mMaxCost= FaLaoHuHang.JiaFaLao(signleMaxCost+10000);
    }

	/// <summary>
	/// Six columns per row, with one line skipped. Every column except the ID is stored through
	/// JiaFaLao, type columns included.
	/// </summary>
	private void InitGongChangYiChuDuiHuanData()
	{
		string sText = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(GongChangYiChuDuiHuanData, true);
		string[] sDatanHangs = sText.Split('\n');
		YiChuDuiHuanList =  new List<GongChangYiChuDuiHuanData>();
		for (int i = 1; i < sDatanHangs.Length; i++)
		{
			if (sDatanHangs[i].Trim().Length == 0)
				break;
			string[] sDatanLies = sDatanHangs[i].Split(new char[] {'\t',' '});
			sDatanLies = DeleteStringBlank.DeleteBlank(sDatanLies);
			int m = 0;

			int duiid = IntTool.Parse(sDatanLies[m++]);

			var costtypemi = FaLaoHuHang.JiaFaLao(sDatanLies[m++]);

			var costnummi = FaLaoHuHang.JiaFaLao(sDatanLies[m++]);

			var rewardtypemi = FaLaoHuHang.JiaFaLao(sDatanLies[m++]);

			var rewardnummi = FaLaoHuHang.JiaFaLao(sDatanLies[m++]);

			var limtimes  = FaLaoHuHang.JiaFaLao(sDatanLies[m]);

			var temp = new GongChangYiChuDuiHuanData();

			temp.DuiHuanId = duiid;

			temp.DuiHuanCostTypeMi = costtypemi;

			temp.DuiHuanCostCountMi = costnummi;

			temp.DuiHuanRewardTypeMi = rewardtypemi;

			temp.DuiHuanRewardCountMi = rewardnummi;

			temp.DuiHuanLimitTimesMi = limtimes;

			YiChuDuiHuanList.Add(temp);
		}
	}

    List<GongChangYiChuDuiHuanData> YiChuDuiHuanList;

    DuiHuanListInOrder<GongChangDuiHuanData> DuiHuanList;

    private void InitModelInfo()
    {
        // Also created on demand by GetJinxBlaBlaBlaModelInfo when IniteGongChangHDConfig has not
        // run.
        blaBlaEquip = new JinxBlaBlaBla.ModelInfo("h166_4", "e125_0", "e125_1", "e125_2", "e125_3", "k000", "FD_zui00_14", "FD_eyesball0_1", "FD_eyesball0_1", "FD_yanying00_17", 2);
    }

    string mMaxCost;

    JinxBlaBlaBla.ModelInfo blaBlaEquip;
    public JinxBlaBlaBla.ModelInfo GetJinxBlaBlaBlaModelInfo()
    {
        if (blaBlaEquip == null)
        {
            InitModelInfo();
        }
        return blaBlaEquip;
    }

    //获得该活动的配置信息
	public GongChangHDBaseData GetCurBaseData()
	{
		// Same pattern as the other getters: load on first use while the field is null, then
		// return the shared instance.
		if (CurBaseData == null)
		{
			IniteGongChangBaseData ();
		}

		return CurBaseData;
	}

    public Dictionary<int, JianZhuBaseData> GetCurHuoBiJianZhu()
    {
		if (DicCurHuoDongBiJianZhu == null) {
			IniteHuoDongBiJianZhuConfigData ();
		}

		return DicCurHuoDongBiJianZhu;
    }

    public Dictionary<int, JianZhuBaseData> GetDicRongQiJianZhu()
    {
		if (DicRongQiJianZhu == null) {
			InitRongQiJianZhuConfigData ();
		}

		return DicRongQiJianZhu;
    }

    public Dictionary<int, BattleJianZhuData> GetDicHeZhiGuoJianZhu()
    {
		if (DicBattleJianZhu == null) {
			IniteDicCaiLiaoBiShangXianJianZhuConfigData ();
		}

		return DicBattleJianZhu;
    }

    public Dictionary<int, DianChiJianZhuData> GetDicDianChiJianZhu()
    {
		if (DicDianChangJianZhu == null) {
			IniteDicFixJianZhuConfigData ();
		}

		return DicDianChangJianZhu;
    }

    public DuiHuanListInOrder<GongChangDuiHuanData> GetDicDuiJiangLi()
    {
        if(DuiHuanList == null)
        {
            IniteGongChangDuiHuanData();
        }
        return DuiHuanList;
    }

    public string GetMaxCost()
    {
        return this.mMaxCost;
    }

	public List<GongChangYiChuDuiHuanData> GetYiChuDuiHuanList()
	{
		if (YiChuDuiHuanList == null)
		{
			InitGongChangYiChuDuiHuanData();
		}
		return YiChuDuiHuanList;
	}

    public ElmeTiaXiaoBaiModule XiaoBaiModule
    {
        get
        {
            return ElmeTiaXiaoBaiModule.GongChang;
        }
    }

    public ElmeTiaXiaoBaiModule DuiHuanXiaoBaiModule
    {
        get
        {
            return ElmeTiaXiaoBaiModule.GongChangDuiHuan;
        }
    }

	/// <summary>
	/// Filled by InitGongChangSaleData. MeiRiSaleData holds a single row and the others hold lists.
	/// </summary>
	List<GongChangSaleData> NormalSaleDatas;
	List<GongChangSaleData> DuiHuanSaleDatas;
	GongChangSaleData MeiRiSaleData;
	List<GongChangSaleData> XianShiSaleDatas;
	private BrownTouZiConfig TouZiConfig;

	/// <summary>
	/// All three lists are reassigned, so lists handed out earlier keep their old contents.
	/// MeiRiSaleData is not cleared first, so a previous Daily row stays until a new one replaces
	/// it.
	/// </summary>
	private void InitGongChangSaleData()
	{
		NormalSaleDatas = new List<GongChangSaleData>();
		DuiHuanSaleDatas = new List<GongChangSaleData>();
		XianShiSaleDatas = new List<GongChangSaleData>();

		GongChangSaleData data;

		SaleType saleType;

		int index = 0;
		// ConfigTool.LoadConfig calls this lambda with each row's columns. The captured data,
		// saleType and index are reset at the start of every row.
		ConfigTool.LoadConfig(GongChangSaleData, (string[] columns) => {
			index = 0;
			data = new GongChangSaleData();
			data.SaleID = int.Parse(columns[index++]);
			data.PurchaseID = columns[index++];
			data.XianShiMiao = int.Parse(columns[index++]);
			data.ZheKouKey = columns[index++];
			// Reward cells go through the static GetRewards, so an empty or malformed cell throws
			// while loading.
			data.NormalReward = GetRewards(columns[index++].Split(';'));
			data.MaxSongTimes = int.Parse(columns[index++]);
			saleType = EnumGetter<SaleType>.GetEnum(columns[index++], default(SaleType));

			switch (saleType) {
				case SaleType.Normal:
					NormalSaleDatas.Add(data);
					break;
				case SaleType.DuiHuan:
					DuiHuanSaleDatas.Add(data);
					break;
				case SaleType.Daily:
					// Only one Daily row is kept: each one replaces the previous, so the last
					// Daily row wins.
					MeiRiSaleData = data;
					break;
				case SaleType.Limit:
					XianShiSaleDatas.Add(data);
					break;
				default:
					break;
			}
		}, true);
	}

	private void InitTouZiConfig() {
		// Each amount is kept twice, through JiaFaLao and as a plain UI* int. For example,
		// TouZiCost and UITouZiCost both come from 80000.
		int touZijiagemi = 80000;
		int base_huibao = 80000;
		int base_extra_huibao = 40000;

		TouZiConfig = new BrownTouZiConfig()
		{
			TouZiCost = FaLaoHuHang.JiaFaLao(touZijiagemi),
			UITouZiCost = touZijiagemi,
			TouZiReturnBase = FaLaoHuHang.JiaFaLao(base_huibao),
			UITouZiReturnBase = base_huibao,
			TouZiReturnExtra = FaLaoHuHang.JiaFaLao(base_extra_huibao),
			UITouZiReturnExtra = base_extra_huibao,
		};
	}

	public List<GongChangSaleData> GetNormalSaleDatas()
	{
		if (NormalSaleDatas == null)
		{
			InitGongChangSaleData();
		}

		return NormalSaleDatas;
	}

	public List<GongChangSaleData> GetDuiHuanSaleDatas()
	{
		if (DuiHuanSaleDatas == null)
		{
			InitGongChangSaleData();
		}

		return DuiHuanSaleDatas;
	}
	
	/// <summary>
	/// If the table has no Daily row the field stays null. Every call then reloads the whole sale
	/// table and still returns null.
	/// </summary>
	public GongChangSaleData GetMeiRiSaleData()
	{
		if (MeiRiSaleData == null)
		{
			InitGongChangSaleData();
		}

		return MeiRiSaleData;
	}

	public List<GongChangSaleData> GetXianShiSaleDatas()
	{
		if (XianShiSaleDatas == null)
		{
			InitGongChangSaleData();
		}

		return XianShiSaleDatas;
	}

	public BrownTouZiConfig GetTouZiConfig()
	{
		if (TouZiConfig == null)
		{
			InitTouZiConfig();
		}

		return TouZiConfig;
	}

	/// <summary>
	/// Each goods property looks its item up by a fixed id on every access; nothing is cached.
	/// </summary>
	public GoodsInfo HuoBiGoods
	{
		get {
			return SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("GongChangYuanShi");
		}
	}

	public GoodsInfo JiaSuGoods
	{
		get {
			return SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("GongChangJiaSuBi");
		}
	}

	public GoodsInfo DuiHuanGoods
	{
		get {
			return SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo("GongChangDuiHuanBi");
		}
	}
	public string BlaBlaDuiHuaName
    {
        get {
            return "e125_name";
        }
    }

    public InGameTryEquipment InGameTry
    {
        get
        {
            return this.inGameTry;
        }
    }

	/// <summary>
	/// Each entry must be "type,count". An entry without a comma throws IndexOutOfRangeException,
	/// and this includes the single empty entry that comes from splitting an empty cell. A
	/// non-numeric count makes int.Parse throw FormatException.
	/// </summary>
	internal static List<JinxReward> GetRewards(string[] rewards)
	{
		List<JinxReward> jinxRewards = new List<JinxReward>();
		foreach (var item in rewards)
		{
			var rewardItem = item.Split(',');
			jinxRewards.Add(new JinxReward() {
				rewardType = rewardItem[0],
				rewardCount = int.Parse(rewardItem[1]),
			});
		}
		return jinxRewards;
	}
}
