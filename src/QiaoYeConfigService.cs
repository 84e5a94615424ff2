/*
 * Reads the point-coupon promotion table into a list that keeps each promotion id, goods id and
 * count encrypted behind a per-launch secret prefix. Goods id and count are also kept in plain
 * form for display. IniteQiaoYeList generates the three secrets, and the getters expose them so
 * users of the list can decrypt values and strip the prefix. Calling it again regenerates all the
 * secrets and rebuilds the list.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 点券（QiaoYe）促销配置：表 CfgQiaoYeCuXiao 第一行是表头，之后一行一个促销，列为 促销id 支付商品id 点券数量。
/// 读表时每列都和本次启动随机生成的秘钥拼在一起加密保存，用的地方拿秘钥解开
/// </summary>
public class QiaoYeConfigService
{
    private List<HuoBiSaleData> mQiaoYeList;

    private string mIDMiShi;
    private string mJFDianIDMiShi;
    private string mShuLiangMiShi;

    public void IniteQiaoYeList()
    {
        // Created before the user-id check, so without a user the list is empty rather than null.
        mQiaoYeList = new List<HuoBiSaleData>();
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || userId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // Each secret is the user id followed by a random number from 0 to 65534 (Random.Range
        // excludes the upper bound), then encrypted. Three separate draws give three unrelated
        // secrets.
        mIDMiShi = NewMiShi(userId);
        mJFDianIDMiShi = NewMiShi(userId);
        mShuLiangMiShi = NewMiShi(userId);

        string[] lines = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CfgQiaoYeCuXiao").Split('\n');
        // Row 0 is the header, so reading starts at 1.
        for (int i = 1; i < lines.Length; i++)
        {
            if (lines[i].Trim().Length == 0)
            {
                // Reading stops at the first blank row, so any rows after it are ignored.
                break;
            }
            string[] columns = DeleteStringBlank.DeleteBlank(lines[i].Split('\t', ' '));
            string goodId = columns[1];
            int count = IntTool.Parse(columns[2]);
            // Example: with secret S and columns 7, goodsA, 50, CuXiaoId becomes BoJiBan(S + "7"),
            // CuXiaoShuLiang becomes BoJiBan(S2 + 50) with the count's own secret, and
            // UiCuXiaoShuLiang holds plain 50.
            mQiaoYeList.Add(new HuoBiSaleData
            {
                CuXiaoId = QiaoGeNiuBi.BoJiBan(mIDMiShi + columns[0]),
                CuXiaoMaoTaiId = QiaoGeNiuBi.BoJiBan(mJFDianIDMiShi + goodId),
                UiCuXiaoMaoTaiId = goodId,
                CuXiaoShuLiang = QiaoGeNiuBi.BoJiBan(mShuLiangMiShi + count),
                UiCuXiaoShuLiang = count,
            });
        }
    }

    private static string NewMiShi(string userId)
    {
        return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", userId, Random.Range(0, 65535)));
    }

    /// <summary>
    /// Returns the live list, not a copy; it is null before IniteQiaoYeList has run.
    /// </summary>
    public List<HuoBiSaleData> GetListeQiaoYeList()
    {
        return mQiaoYeList;
    }

    /// <summary>促销id的秘钥</summary>
    public string GetIDMiShi()
    {
        return mIDMiShi;
    }

    /// <summary>点券数量的秘钥</summary>
    public string GetShuLiangMiShi()
    {
        return mShuLiangMiShi;
    }

    /// <summary>支付商品id的秘钥</summary>
    public string GetJFDianIDMiShi()
    {
        return mJFDianIDMiShi;
    }
}
