using System;
using System.Collections.Generic;
using Core.Kernel;
using Core.Kernel.Cipher;
using PreviewLabs;
using BrireRel;
using UnityEngine;

/// <summary>
/// 工场兑换数据类
/// </summary>
public class GongChangDuiHuanData : DuiHuanListInOrderNote<GongChangDuiHuanData>
{
    public GongChangDuiHuanData(int sortIndex) : base(sortIndex)
    {
    }

    public JinxReward UIDuiHuanReward;
    public int DuiHuanID;
    public List<JinxReward> DuiHuanRewards;
    public string HuaFeiShuLiangMi;
    public int UIHuaFeiShuLiang;
}

   /// <summary>
   /// 工场的基础活动配置
   /// </summary>
   public class GongChangHDBaseData
   {
	   /// <summary>
	   /// 事件名称
	   /// </summary>
	   public string EventName;

	   /// <summary>
	   /// 工场活动起始时间
	   /// </summary>
	   public DateTime StartTime;

	   /// <summary>
	   /// 工场活动结束时间
	   /// </summary>
	   public DateTime CloseTime;

	   /// <summary>
	   /// 工场在战斗场景存续的时间
	   /// </summary>
	   public string GongChangBattleChiXuDays;

	   /// <summary>
	   /// 生产需要的时间
	   /// </summary>
	   public string ShengChanNeedTime;

	   /// <summary>
	   /// 充电需要的时间
	   /// </summary>
	   public string ChongDianNeedTime;

	   /// <summary>
	   /// 军火商 加速器持续时间
	   /// </summary>
	   public string JiaSuChiXuTimes;

	   /// <summary>
	   /// 神仙岛 加速持续时间
	   /// </summary>
	   public string ShenXianChiXuTimes;

	   /// <summary>
	   /// 满10级神仙岛加速持续时间
	   /// </summary>
	   public string ShenXianTenModeChiXuTimes;

	   /// <summary>
	   /// 加速生产状态下反哺炮弹的11级基础值 百分点数
	   /// </summary>
	   public string JiaSuFanBeiXiShu;

	   /// <summary>
	   /// 额外的 掉落个数配置
	   /// </summary>
	   public string ExtraMaxCount;
   }

   /// <summary>
   ///工场内建筑的基础数据
   /// </summary>
   public class JianZhuBaseData
   {
	   /// <summary>
	   /// 建筑等级
	   /// </summary>
	   public int Level;

	   /// <summary>
	   /// 升级需要的次数
	   /// </summary>
	   public string LevelUpTimes;

	   /// <summary>
	   /// 升级需要的钱
	   /// </summary>
	   public string LevelUpCost;

	   /// <summary>
	   /// 升级后生产的 大刀数量的基础
	   /// </summary>
	   public string ShengJiDaDaoValue;
   }

   /// <summary>
   /// 和制枪所的 建筑配置数据,多了一个免费获得次数
   /// </summary>
   public class BattleJianZhuData : JianZhuBaseData
   {
	   /// <summary>
	   /// 升级后,免费获得的 大刀数量
	   /// </summary>
	   public string ShengJiDaDaoFreeGetValue;
   }

   /// <summary>
   /// 和 电池所相比,多了 数量
   /// </summary>
   public class DianChiJianZhuData : JianZhuBaseData
   {
	   /// <summary>
	   /// 充电快的数量
	   /// </summary>
	   public string DianChiKuaiCount;
   }


/// <summary>
/// Sales the data base.
/// </summary>
public class GongChangSaleData : SaleDataBase {
	private int _MaxSongTimes;
	private int _MaxSongTimesKey;

	public int MaxSongTimes
	{
		get{
			if (!_md5_MaxSongTimes.Equals (MD5Ex.encrypt ((_MaxSongTimes)))) {
				throw new System.Exception ("== memory is changed,内存被修改了 ==");
			}
			return _MaxSongTimes^_MaxSongTimesKey;
		}
		set{
			_MaxSongTimesKey = UnityEngine.Random.Range (0, 0xFFFF);
			_MaxSongTimes= value^_MaxSongTimesKey;
			_md5_MaxSongTimes = MD5Ex.encrypt (_MaxSongTimes);
		}
	} 
	private string _md5_MaxSongTimes = "";
}
