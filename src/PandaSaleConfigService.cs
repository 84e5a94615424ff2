/*
 * Loads the "BagLimitSaleData" table into a list of BagLimitSaleData rows held by a singleton
 * service. The list is built once on service init, or on the first GetBagLimitSaleDatas call if
 * init has not run. Each row's PurchaseID is stored next to an MD5 copy, and a read throws if the
 * two no longer match.
 */
using System;
using System.Collections.Generic;
using BrireRel;

public class BagLimitSaleData
{
	public int SaleID;

	private string _purchaseID;

	public string YuanJiaPurchaseID;

	public string BagCount;

	public string DianQuanCount;

	public string BuyTimes;

	public string EquipemntType;

	private string _md5_purchaseID = "";

	public string PurchaseID
	{
		get
		{
			// The hash is recomputed on every read, so any change to _purchaseID that bypasses the
			// setter makes this read throw.
			if (!_md5_purchaseID.Equals(Core.Kernel.Cipher.MD5Ex.encrypt(_purchaseID)))
			{
				throw new Exception("== memory is changed,内存被修改了 ==");
			}
			return _purchaseID;
		}
		set
		{
			_purchaseID = value;
			// The setter is the only place that keeps the stored hash in step with the value.
			_md5_purchaseID = Core.Kernel.Cipher.MD5Ex.encrypt(_purchaseID);
		}
	}
}
public class PandaSongData
{
	public string Id;

	public string SongShuLiang;

	public string MuBiaoJiFen;
}
public class PandaSaleConfigService : SingleTon<PandaSaleConfigService>
{
	private List<BagLimitSaleData> mBagLimitSaleDatas;
	public override void OnInitService()
	{
		InitBagLimitSaleDatas();
	}
	private void InitBagLimitSaleDatas() {
		BagLimitSaleData saleData;
		mBagLimitSaleDatas = new List<BagLimitSaleData>();
		string[] array = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("BagLimitSaleData", true)
			.Split(new char[1]
			{
				'\n'
			});
		// Index starts at 1 so the first line, a header, is skipped; the first blank line ends
		// parsing, so any rows after it are never read.
		for (int i = 1; i < array.Length; i++)
		{
			if (array[i].Trim().Length == 0)
			{
				break;
			}
			string[] array2 = array[i].Split(new char[2]
			{
				'\t',
				' '
			});
			// The array from DeleteBlank must hold at least seven entries, read by position as
			// SaleID, PurchaseID, YuanJiaPurchaseID, BagCount, DianQuanCount, BuyTimes and
			// EquipemntType.
			array2 = DeleteStringBlank.DeleteBlank(array2);
			int num = 0;
			saleData = new BagLimitSaleData();
			saleData.SaleID = IntTool.Parse(array2[num++]);
			saleData.PurchaseID = array2[num++];
			saleData.YuanJiaPurchaseID = array2[num++];
			saleData.BagCount = FaLaoHuHang.JiaFaLao(array2[num++]);
			saleData.DianQuanCount = FaLaoHuHang.JiaFaLao(array2[num++]);
			saleData.BuyTimes = FaLaoHuHang.JiaFaLao(array2[num++]);
			saleData.EquipemntType = FaLaoHuHang.JiaFaLao(array2[num++]);
			mBagLimitSaleDatas.Add(saleData);
		}
	}

	public List<BagLimitSaleData> GetBagLimitSaleDatas()
	{
		// Lazy build, for callers that arrive before OnInitService has run.
		if (mBagLimitSaleDatas == null)
		{
			InitBagLimitSaleDatas();
		}
		return mBagLimitSaleDatas;
	}
}
