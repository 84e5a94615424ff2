/*
 * Loads the HuoBiSaleData table through the download service and sorts its rows into two lists by
 * type id, q000 or q001. Each row's id, good id and amount are prefixed with the current user id
 * and passed through QiaoGeNiuBi.BoJiBan. The plain good id and amount are kept beside them for
 * the UI. OnInitService must run before the getters, which otherwise return null.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 服务发来的数据
/// </summary>
public class HuoBiSaleData
{
	public string CuXiaoId;

	//时间和货币单位
	public string CuXiaoMaoTaiId;
	public string UiCuXiaoMaoTaiId;

	//数字
	public string CuXiaoShuLiang;
	public int UiCuXiaoShuLiang;
}

/// <summary>
/// 货币促销配置
/// </summary>
public class HuoBiSaleConfigService{
	private List<HuoBiSaleData> JinBiSaleDatas;
	private List<HuoBiSaleData> ZuanShiSaleDatas;
	
	public void OnInitService()
	{
		InitHuoBiSaleData();
	}

	private void InitHuoBiSaleData()
	{
		JinBiSaleDatas = new List<HuoBiSaleData> ();
		ZuanShiSaleDatas = new List<HuoBiSaleData> ();

		string UserId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
		// Both lists are already allocated, so a missing or "-1" user id leaves them empty rather
		// than null.
		if (string.IsNullOrEmpty (UserId) || UserId.Equals ("-1")) {
			Debug.LogError ("代码错误UDERID为空无法加密");
			return;
		}

		string Confinecontent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("HuoBiSaleData");
		
		string[] DataLine = Confinecontent.Split('\n');
		
		// Row 0 is a header and is skipped, and the first blank row ends parsing. A failed load
		// returns "", which splits into a single element, so no rows are parsed.
		for (int i = 1; i < DataLine.Length; i++)
		{
			if (DataLine[i].Trim().Length == 0)
			{
				break;
			}
			
			int num = 0;
			string[] SingleLine = DataLine[i].Split(new char[] {'\t', ' '});
			
			//第一列类型id
			string HuoBiLXId = SingleLine[num++];

			HuoBiSaleData CellData = new HuoBiSaleData();
			
			// Example: user "777" and row "q000\t12\tg5\t100" give CuXiaoId from "77712",
			// CuXiaoMaoTaiId from "777g5", UiCuXiaoMaoTaiId "g5", CuXiaoShuLiang from "777100" and
			// UiCuXiaoShuLiang the parsed 100. The row then goes to the q000 list.
			CellData.CuXiaoId = QiaoGeNiuBi.BoJiBan (UserId + SingleLine[num++]);

			string goodId = SingleLine[num++];

			CellData.CuXiaoMaoTaiId = QiaoGeNiuBi.BoJiBan(UserId + goodId);
			CellData.UiCuXiaoMaoTaiId = goodId;

			int intX = IntTool.Parse(SingleLine[num++]);
			CellData.CuXiaoShuLiang = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}",UserId, intX));
			CellData.UiCuXiaoShuLiang = intX;


			switch (HuoBiLXId) {
				case "q000":
					JinBiSaleDatas.Add(CellData);
					break;
				case "q001":
					ZuanShiSaleDatas.Add(CellData);
					break;
				// Rows with any other type id are parsed but not stored.
				default:
					break;
			}
		}
	}

	/// <summary>
	/// Returns the live list, so a caller's changes alter the service's own data.
	/// </summary>
	public List<HuoBiSaleData> GetJinBiSaleDatas()
	{
		return this.JinBiSaleDatas;
	}

	public List<HuoBiSaleData> GetZuanShiSaleDatas()
	{
		return this.ZuanShiSaleDatas;
	}
}
