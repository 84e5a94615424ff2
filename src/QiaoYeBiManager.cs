/*
 * Keeps a player's currency balance, accumulated top-up totals and reward-claim markers in
 * SunnyPlayerPrefs, each saved as a BoJiBan-encoded string of a per-user random salt followed by
 * the number, under a key built from a fixed prefix and the user id. To read a value back, the
 * code passes it through LianHuaQingWenstr, removes the matching salt with Replace and parses what
 * is left, so every value must be read before its salt is replaced. The constructor loads the
 * price table and three reward tables from downloaded text, salting them with salts made fresh for
 * the session. It then copies the balance and the timed-event progress into two static bindable
 * properties that UI callbacks can subscribe to.
 */
using Bridge;
using System.Collections.Generic;
using UnityEngine;
using System;
using PreviewLabs;

/// <summary>
/// Almost every member first reads the user id and stops when it is empty or "-1". Methods that
/// return a string then return a BoJiBan encoding of that id plus "0" or an empty string, and void
/// methods write nothing.
/// </summary>
public class QiaoYeBiManager
{
    /// <summary>
    /// Supplies the sale configuration list and the three ID/quantity strings passed through in the
    /// sale region; its list is filled by IniteQiaoYeList in the constructor.
    /// </summary>
    private QiaoYeConfigService mConfigService;
    /// <summary>
    /// Price rows keyed by GoodsType, filled once by InitData; a second row with the same GoodsType
    /// makes Dictionary.Add throw.
    /// </summary>
    private Dictionary<string, LocDianQuanData> _allLocDianJuanDatas;
    /// <summary>
    /// Cursor into the cumulative top-up tier list: the first tier whose target is still above the
    /// recorded claimed target. It is null when every tier is claimed or the table is empty, and
    /// SetLeiChongYiLingQu moves it to Next.
    /// </summary>
    private LinkedListNode<QiaoYeLeiChongData> curQiaoYeLeiChongData;
    /// <summary>
    /// Fixed tier built in InitJinLiLeiChongData, not read from a table.
    /// </summary>
    private QiaoYeLeiChongData JinLiLeiChongData;
    private QiaoYeLeiChongData QiLinLuoLeiChongData;
    /// <summary>
    /// Rows of the timed top-up table in file order; ClearXianShiLeiChongData walks this list to
    /// reset each row's claimed marker.
    /// </summary>
    private List<QiaoYeLeiChongData> mXianShiLeiChongDatas;
    private QiaoYeXianShiLeiChongBaseData XianShiLeiChongBaseData;

    public QiaoYeBiManager()
    {
        // The order matters: InitData creates the price salt, then one config salt is made and
        // shared by the three reward-table loaders, so SetLeiChongYiLingQu and the timed methods
        // can later strip it through GetDianQuanLeiChongConfigMiYao. The two counts are loaded
        // last so their bindables hold stored values.
        mConfigService = new QiaoYeConfigService();
        mConfigService.IniteQiaoYeList();
        InitData();
        // A new config salt is written on every construction, so encoded IDs and targets from an
        // earlier instance no longer decode with GetDianQuanLeiChongConfigMiYao.
        string miYao = SetDianQuanLeiChongConfigMiYao();
        InitQiaoYeLeiChongData(miYao);
        InitJinLiLeiChongData(miYao);
        InitQiaoYeXianShiLeiChongData(miYao);
        XianShiLeiChongBaseData = new QiaoYeXianShiLeiChongBaseData();

        InitDianJuanCountData();
        InitCurXianShiLeiChongJinDuData();
    }

    /// <summary>
    /// Adds an amount to the stored balance. QiaoYEbC must be an encoded string of the user id
    /// followed by the amount. For example, if the stored balance decodes to salt+"120" and
    /// QiaoYEbC decodes to id+"30", then CurNum is 120, num is 30 and "150" is saved behind a new
    /// salt. LM and FM only go to the analytics call.
    /// </summary>
    public void AddQiaoYeBiC(string QiaoYEbC, string LM, string FM, bool flushNow = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        // Removing the user id from the decoded argument leaves only the digits of the amount to
        // add.
        var num = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(QiaoYEbC).Replace(UnicId, ""));
        string daojishiid = QiaoGeNiuBi.BoJiBan("K_RM_DHB" + UnicId);
        int CurNum = 0;
        // With no stored balance, CurNum stays 0 and the amount becomes the whole new balance.
        if (SunnyPlayerPrefs.HasKey(daojishiid))
        {
            var daojishiMi = QiaoGeNiuBi.LianHuaQingWenstr(SunnyPlayerPrefs.GetString(daojishiid));
            // The old salt has to be read here, before SetCurMiYAO below replaces it; otherwise
            // the old balance could not be stripped and parsed.
            string mxMi = GetCurMiYAO();
            CurNum = IntTool.Parse(daojishiMi.Replace(mxMi, ""));
        }
        // A fresh salt is made on every change, so the same total is saved as different text each
        // time.
        string mx = SetCurMiYAO(true);
        var Total = CurNum + num;
        FlurryStatisticsGame.DianQuan_GetDianQuan(LM, FM, CurNum, num, Total); ;//打点            

        SetQiaoYeBiC(QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mx, Total)), true);
        // Pushes the new total to subscribers of mDianQuanCount through RegisterUI2DianJuanCount.
        mDianQuanCount.Value = Total;
    }

    /// <summary>
    /// Resets the balance to zero by saving "0" behind a newly made salt.
    /// </summary>
    public void ClearnQiaoYe()
    {
        string mx = SetCurMiYAO(true);
        string mxstr = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mx, 0));
        SetQiaoYeBiC(mxstr, true);
    }
    
    /// <summary>
    /// Returns the stored balance still encoded; callers strip GetCurMiYAO themselves, as
    /// InitDianJuanCountData does. On first use it creates a salt and a zero balance, saves them,
    /// logs an analytics event and returns that zero record.
    /// </summary>
    public string GetQiaoYeBiC()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string daojishiid = QiaoGeNiuBi.BoJiBan("K_RM_DHB" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(daojishiid))
        {
            var mx = SetCurMiYAO(true);
            string mxstr = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mx, 0));
            FlurryStatisticsGame.DianQuan_GetDianQuan("QiaoYeBiManager", "ChuShiSet0", 0, 0, 0);//打点            

            SetQiaoYeBiC(mxstr, true);
            return mxstr;
        }
        return SunnyPlayerPrefs.GetString(daojishiid);
    }

    /// <summary>
    /// Only reads the balance salt and never creates it, unlike GetDianQuanLeiChongMiYao; when no
    /// salt is stored, GetString decides the result.
    /// </summary>
    public string GetCurMiYAO()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        return SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_DHB_MY" + UnicId));
    }

    /// <summary>
    /// Single writer for the balance key; the key is the BoJiBan encoding of "K_RM_DHB" plus the
    /// user id, as in AddQiaoYeBiC and GetQiaoYeBiC.
    /// </summary>
    private void SetQiaoYeBiC(string QiaoYEbC, bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(QiaoGeNiuBi.BoJiBan("K_RM_DHB" + UnicId), QiaoYEbC, needFresh);
    }

    /// <summary>
    /// Makes and saves a new balance salt: the encoded user id followed by Random.Range(0, 65535),
    /// whose int form gives 0 to 65534. The caller has to write a value using the returned salt, or
    /// the stored balance can no longer be stripped.
    /// </summary>
    private string SetCurMiYAO(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_DHB_MY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }

    /// <summary>
    /// Parses the CfgDianJuan table. Row 0 is skipped as a header, reading stops at the first blank
    /// line, and columns split on tabs or spaces are Id, GoodsType and price. The price is kept
    /// both as a plain int for display and as an encoding of a fresh price salt followed by the
    /// price digits.
    /// </summary>
    private void InitData()
    {
        _allLocDianJuanDatas = new Dictionary<string, LocDianQuanData>();
        string[] words = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("CfgDianJuan", true).Split('\n');
        string jiagemiyao = SetCurDianJuanJiaGeMiYAO();
        for (int ilonk = 1; ilonk < words.Length; ilonk++)
        {
            // A blank line ends parsing, so rows after it are never loaded.
            if (words[ilonk].Trim().Length == 0)
                break;
            int jiaoyanK = 0;
            string[] wordsitem = words[ilonk].Split(new char[] { '\t', ' ' });
            LocDianQuanData locshuxing = new LocDianQuanData();
            locshuxing.Id = wordsitem[jiaoyanK++];
            locshuxing.GoodsType = wordsitem[jiaoyanK++];
            string ls2 = wordsitem[jiaoyanK++];
            locshuxing.UiDianJuanCount = IntTool.Parse(ls2);
            // The encoded price keeps the raw column text, so reading it back means stripping
            // GetCurDianJuanJiaGeMiYAO from the decoded text.
            locshuxing.DianJuanCount = QiaoGeNiuBi.BoJiBan(jiagemiyao + ls2);
            _allLocDianJuanDatas.Add(locshuxing.GoodsType, locshuxing);
        }
    }
    /// <summary>
    /// Returns the encoded price for a goods type, or an empty string for an unknown type.
    /// </summary>
    public string GetDianJuanJiaGe(string goodsType)
    {
        if (_allLocDianJuanDatas.TryGetValue(goodsType, out LocDianQuanData data))
        {
            return new string(data.DianJuanCount);
        }
        return "";
    }

    /// <summary>
    /// Gives the plain display price, with -1 as the marker for an unknown goods type.
    /// </summary>
    public int GetDianQuanUiJiaGe(string goodsType)
    {
        if (_allLocDianJuanDatas.TryGetValue(goodsType, out LocDianQuanData data))
        {
            return data.UiDianJuanCount;
        }
        return -1;
    }

    /// <summary>
    /// Reads the price salt that SetCurDianJuanJiaGeMiYAO saved during InitData, the salt needed to
    /// decode GetDianJuanJiaGe results.
    /// </summary>
    public string GetCurDianJuanJiaGeMiYAO()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        return SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_DHBC_MY" + UnicId));
    }

    /// <summary>
    /// Called once per construction from InitData, so prices encoded by an earlier instance use a
    /// salt that is no longer stored.
    /// </summary>
    private string SetCurDianJuanJiaGeMiYAO(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_DHBC_MY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }

    #region 大区促销配置
    //获取促销配置
    public List<HuoBiSaleData> GetCuXiaoConfigs()
    {
        return mConfigService.GetListeQiaoYeList();
    }

    public string GetIDMiShi()
    {
        return mConfigService.GetIDMiShi();
    }

    public string GetShuLiangMiShi()
    {
        return mConfigService.GetShuLiangMiShi();
    }

    public string GetJFDianIDMiShi()
    {
        return mConfigService.GetJFDianIDMiShi();
    }

    /// <summary>
    /// Reads the sale salt. In this class only SetDianQuanCuXiaoMiYao writes it, and nothing here
    /// calls that setter.
    /// </summary>
    public string GetDianQuanCuXiaoMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        return SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_DHBC_CX" + UnicId));
    }
    private string SetDianQuanCuXiaoMiYao(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_DHBC_CX" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }

    #endregion

    #region 累充
    /// <summary>
    /// Builds the linked list of cumulative tiers from QiaoYeLeiChongData (id, target, reward
    /// count), encoding each field as config salt plus text. While reading, it sets the cursor to
    /// the first row whose target is above the claimed target. For example, with a claimed target
    /// of 300 and row targets 100, 300 and 600, the node for 600 becomes current, because 300 &lt;
    /// 300 is false.
    /// </summary>
    private void InitQiaoYeLeiChongData(string miYao)
    {
        LinkedList<QiaoYeLeiChongData> linkedList = new LinkedList<QiaoYeLeiChongData>();
        string[] words = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("QiaoYeLeiChongData", true).Split('\n');

        for (int ilonk = 1; ilonk < words.Length; ilonk++)
        {
            if (words[ilonk].Trim().Length == 0)
                break;
            int jiaoyanK = 0;
            string[] wordsitem = words[ilonk].Split(new char[] { '\t', ' ' });
            string leiChongId = wordsitem[jiaoyanK++];
            int targetJinDu = IntTool.Parse(wordsitem[jiaoyanK++]);
            string jiFenJiangLiDianQuanCount = wordsitem[jiaoyanK++];
            QiaoYeLeiChongData locshuxing = new QiaoYeLeiChongData()
            {
                LeiChongId = QiaoGeNiuBi.BoJiBan(miYao + leiChongId),
                TargetJinDu = QiaoGeNiuBi.BoJiBan($"{miYao}{targetJinDu}"),
                JinDuJiangLiCount = QiaoGeNiuBi.BoJiBan(miYao + jiFenJiangLiDianQuanCount),
            };
            // The claimed target is stored as digits followed by the claimed salt (see
            // SetLeiChongYiLingQu), so removing that salt leaves the number. With no record,
            // GetLeiChongYiLingQuTarget gives the encoding of "0" plus salt, so the first row
            // whose target is above 0 becomes current.
            string mi = QiaoGeNiuBi.LianHuaQingWenstr(GetLeiChongYiLingQuTarget());
            string lingQumi = GetLeiChongIsGotMiYao();
            int temp = IntTool.Parse(mi.Replace(lingQumi, ""));
            // Once the cursor is set, later rows are only appended, so it always points at the
            // earliest unclaimed tier in file order.
            if (curQiaoYeLeiChongData is null && temp < targetJinDu)
            {
                curQiaoYeLeiChongData = linkedList.AddLast(locshuxing);
            }
            else
            {
                linkedList.AddLast(locshuxing);
            }
        }
    }

    /// <summary>
    /// Parses the timed top-up table the same way as the cumulative one, with the same columns and
    /// salt, but into a plain list with no cursor. Claims are tracked per row through the XianShi
    /// methods.
    /// </summary>
    private void InitQiaoYeXianShiLeiChongData(string miYao)
    {
        mXianShiLeiChongDatas = new List<QiaoYeLeiChongData>();
        string[] words = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("QiaoYeXianShiLeiChongData", true).Split('\n');

        for (int ilonk = 1; ilonk < words.Length; ilonk++)
        {
            if (words[ilonk].Trim().Length == 0)
                break;
            int jiaoyanK = 0;
            string[] wordsitem = words[ilonk].Split(new char[] { '\t', ' ' });
            string leiChongId = wordsitem[jiaoyanK++];
            int targetJinDu = IntTool.Parse(wordsitem[jiaoyanK++]);
            string jiFenJiangLiDianQuanCount = wordsitem[jiaoyanK++];
            QiaoYeLeiChongData locshuxing = new QiaoYeLeiChongData()
            {
                LeiChongId = QiaoGeNiuBi.BoJiBan(miYao + leiChongId),
                TargetJinDu = QiaoGeNiuBi.BoJiBan($"{miYao}{targetJinDu}"),
                JinDuJiangLiCount = QiaoGeNiuBi.BoJiBan(miYao + jiFenJiangLiDianQuanCount),
            };
            mXianShiLeiChongDatas.Add(locshuxing);
        }
    }

    /// <summary>
    /// Builds two fixed tiers from literal IDs, targets and reward counts, encoded with the shared
    /// config salt so they decode like table rows in SetJinLiLeiChongYiLingQu.
    /// </summary>
    private void InitJinLiLeiChongData(string miYao)
    {
        JinLiLeiChongData = new QiaoYeLeiChongData()
        {
            LeiChongId = QiaoGeNiuBi.BoJiBan(miYao + "DQJL"),
            TargetJinDu = QiaoGeNiuBi.BoJiBan($"{miYao}6888"),
            JinDuJiangLiCount = QiaoGeNiuBi.BoJiBan(miYao + "3000"),
        };

        QiLinLuoLeiChongData = new QiaoYeLeiChongData()
        {
            LeiChongId = QiaoGeNiuBi.BoJiBan(miYao + "DQQLL"),
            TargetJinDu = QiaoGeNiuBi.BoJiBan($"{miYao}12888"),
            JinDuJiangLiCount = QiaoGeNiuBi.BoJiBan(miYao + "1500"),
        };
    }

    /// <summary>
    /// Returns the cursor node itself; callers can reach later tiers through Next, and null means
    /// nothing is left to claim.
    /// </summary>
    public LinkedListNode<QiaoYeLeiChongData> GetQiaoYeLeiChongDatas()
    {
        return curQiaoYeLeiChongData;
    }

    public List<QiaoYeLeiChongData> GetXianShiLeiChongDatas()
    {
        return mXianShiLeiChongDatas;
    }

    public QiaoYeLeiChongData GetJinLiLeiChongData()
    {
        return JinLiLeiChongData;
    }

    public QiaoYeLeiChongData GetQiLinLuoLeiChongData()
    {
        return QiLinLuoLeiChongData;
    }


    /// <summary>
    /// Called only by the constructor, so one config salt covers all loaded tables for the
    /// instance's lifetime.
    /// </summary>
    private string SetDianQuanLeiChongConfigMiYao(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_DHBC_LC" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }
    /// <summary>
    /// Every decode of table IDs and targets uses this stored salt, which matches the tables only
    /// while no other instance has been constructed since.
    /// </summary>
    public string GetDianQuanLeiChongConfigMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        return SunnyPlayerPrefs.GetString(QiaoGeNiuBi.BoJiBan("K_DHBC_LC" + UnicId));
    }

    // 大区累充库
    private string SetDianQuanLeiChongMiYao(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFMY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }
    /// <summary>
    /// Creates and saves a salt when none is stored, so a caller always gets a usable salt.
    /// </summary>
    public string GetDianQuanLeiChongMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFMY" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            return SetDianQuanLeiChongMiYao();
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }
    /// <summary>
    /// Adds points to the accumulated top-up total using the same read, re-salt and write sequence
    /// as AddQiaoYeBiC: the old total is stripped with the current salt, the salt is replaced, then
    /// the sum is saved. No bindable property is updated here.
    /// </summary>
    public void AddDianQuanLeiChongCount(string QiaoYeJiFC, string LM, string FM)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jiFen = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(QiaoYeJiFC).Replace(UnicId, ""));
        string key = QiaoGeNiuBi.BoJiBan("K_RM_DHBJF" + UnicId);
        int CurNum = 0;
        if (SunnyPlayerPrefs.HasKey(key))
        {
            var temp = QiaoGeNiuBi.LianHuaQingWenstr(SunnyPlayerPrefs.GetString(key));
            // Must run before SetDianQuanLeiChongMiYao below, which overwrites the salt this old
            // total was saved with.
            var mxMi = GetDianQuanLeiChongMiYao();
            CurNum = IntTool.Parse(temp.Replace(mxMi, ""));
        }
        string mx = SetDianQuanLeiChongMiYao(true);
        var Total = CurNum + jiFen;
        string tmpc = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mx, Total));
        FlurryStatisticsGame.DianQuan_ZengJiaLeiChong(LM, FM, CurNum, jiFen, Total); ;//打点            

        SetDianQuanLeiChongC(tmpc, true);
    }
    private void SetDianQuanLeiChongC(string QiaoYEbC, bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(QiaoGeNiuBi.BoJiBan("K_RM_DHBJF" + UnicId), QiaoYEbC, needFresh);
    }

    /// <summary>
    /// Returns the encoded accumulated total and, on first use, saves a zero record with the
    /// existing or newly created salt and logs an analytics event.
    /// </summary>
    public string GetDianQuanLeiChongC()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_DHBJF" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            var mxMi = GetDianQuanLeiChongMiYao();
            var mxStr = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mxMi, 0));
            FlurryStatisticsGame.DianQuan_ZengJiaLeiChong("QiaoYeBiManager", "ChuShiSet0", 0, 0, 0); ;//打点            

            SetDianQuanLeiChongC(mxStr);
            return mxStr;
        }
        return SunnyPlayerPrefs.GetString(key);
    }


    // 大区累充用于勋章等级累充
    private string SetJiSuanRewardDianQuanLeiChongMiYao(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFFMY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }
    public string GetJiSuanRewardDianQuanLeiChongMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFFMY" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            return SetJiSuanRewardDianQuanLeiChongMiYao();
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }
    /// <summary>
    /// Same accumulation as AddDianQuanLeiChongCount but under the K_RM_DHBJFF key and without
    /// analytics; the old total is decoded before the salt is replaced.
    /// </summary>
    public void AddJiSuanRewardDianQuanLeiChongCount(string QiaoYeJiFC, string LM, string FM)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jiFen = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(QiaoYeJiFC).Replace(UnicId, ""));
        string key = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFF" + UnicId);
        int CurNum = 0;
        if (SunnyPlayerPrefs.HasKey(key))
        {
            var temp = QiaoGeNiuBi.LianHuaQingWenstr(SunnyPlayerPrefs.GetString(key));
            var mxMi = GetJiSuanRewardDianQuanLeiChongMiYao();
            CurNum = IntTool.Parse(temp.Replace(mxMi, ""));
        }
        string mx = SetJiSuanRewardDianQuanLeiChongMiYao(true);
        string tmp = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mx, CurNum + jiFen));
        SetJiSuanRewardDianQuanLeiChongC(tmp, true);
    }
    private void SetJiSuanRewardDianQuanLeiChongC(string QiaoYEbC, bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(QiaoGeNiuBi.BoJiBan("K_RM_DHBJFF" + UnicId), QiaoYEbC, needFresh);
    }

    /// <summary>
    /// When nothing is stored, it saves and returns a zero record so later additions find a valid
    /// entry.
    /// </summary>
    public string GetJiSuanRewardDianQuanLeiChongC()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFF" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {

            var mxMi = GetJiSuanRewardDianQuanLeiChongMiYao();
            var mxStr = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mxMi, 0));
            SetJiSuanRewardDianQuanLeiChongC(mxStr);
            return mxStr;
        }
        return SunnyPlayerPrefs.GetString(key);
    }

    /// <summary>
    /// Returns the encoded last claimed cumulative target; its layout is digits followed by salt.
    /// With no record, it returns "0" plus the claimed salt unsaved, which decodes to 0 in
    /// InitQiaoYeLeiChongData.
    /// </summary>
    public string GetLeiChongYiLingQuTarget()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFIG" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            string mxmi = GetLeiChongIsGotMiYao();
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", 0, mxmi)); ;
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }

    /// <summary>
    /// Marks the current tier claimed: strips the config salt from its encoded target, saves target
    /// digits plus a new claimed salt, then moves the cursor to the next tier. The cursor must not
    /// be null, because its Value is read.
    /// </summary>
    public void SetLeiChongYiLingQu()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFIG" + UnicId);
        // The claimed salt is replaced before the value is written, so the stored value and
        // GetLeiChongIsGotMiYao stay matched.
        string miya = SetLeiChongIsGotMiYao();
        string miyaoriginal = GetDianQuanLeiChongConfigMiYao();
        string LeiChongTarget = QiaoGeNiuBi.LianHuaQingWenstr(curQiaoYeLeiChongData.Value.TargetJinDu).Replace(miyaoriginal, "");
        SunnyPlayerPrefs.SetString(key, QiaoGeNiuBi.BoJiBan( LeiChongTarget + miya));
        // Advancing in memory mirrors the rule InitQiaoYeLeiChongData uses on the next load, where
        // tiers up to the saved target are passed over.
        curQiaoYeLeiChongData = curQiaoYeLeiChongData.Next;
    }
    public string GetLeiChongIsGotMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFIGMY" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            return SetLeiChongIsGotMiYao();
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }

    /// <summary>
    /// Unlike most salt setters here, it passes false as the last argument of
    /// SunnyPlayerPrefs.SetString instead of a needFresh parameter.
    /// </summary>
    private string SetLeiChongIsGotMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFIGMY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, false);
        return mxvalue;
    }
    /// <summary>
    /// Same as GetLeiChongYiLingQuTarget but for the fixed tiers, with a shared record: with no
    /// record it gives "0" plus the fixed-tier claimed salt, unsaved.
    /// </summary>
    public string GetJinLiLeiChongYiLingQuTarget()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFJLIG" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            string mxmi = GetJinLiLeiChongIsGotMiYao();
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", 0, mxmi)); 
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }
    /// <summary>
    /// Records the given fixed tier's target as claimed, using the tier's own TargetJinDu and not
    /// the cursor. Both fixed tiers write the same key, so the last claim replaces the earlier one.
    /// </summary>
    public void SetJinLiLeiChongYiLingQu(QiaoYeLeiChongData leiChongData)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFJLIG" + UnicId);
        string miya = SetJinLiLeiChongIsGotMiYao();
        string miyaoriginal = GetDianQuanLeiChongConfigMiYao();
        string LeiChongTarget = QiaoGeNiuBi.LianHuaQingWenstr(leiChongData.TargetJinDu).Replace(miyaoriginal, "");
        SunnyPlayerPrefs.SetString(key, QiaoGeNiuBi.BoJiBan(LeiChongTarget + miya));
    }
    public string GetJinLiLeiChongIsGotMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFJLIGMY" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            return SetJinLiLeiChongIsGotMiYao();
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }
    private string SetJinLiLeiChongIsGotMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_RM_DHBJFJLIGMY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, false);
        return mxvalue;
    }

    /// <summary>
    /// Marks one timed tier claimed. The key holds the tier's plain ID, found by stripping the
    /// config salt, so each tier has its own record, and the value is the target digits plus a
    /// fresh salt for that tier.
    /// </summary>
    public void SetXianShiLeiChongYiLingQu(QiaoYeLeiChongData data)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string miyaKey = GetDianQuanLeiChongConfigMiYao();
        string leichongIdJiemi = QiaoGeNiuBi.LianHuaQingWenstr( data.LeiChongId).Replace(miyaKey, "");
        string leichongKey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFIG" + leichongIdJiemi + UnicId);
        // The encoded ID is passed as given; SetXianShiLeiChongIsGotMiYao strips the config salt
        // itself to build the salt key.
        string miyaValue = SetXianShiLeiChongIsGotMiYao(data.LeiChongId);
        string TargetJinDu = QiaoGeNiuBi.LianHuaQingWenstr(data.TargetJinDu).Replace(miyaKey, "");
        SunnyPlayerPrefs.SetString(leichongKey, QiaoGeNiuBi.BoJiBan(TargetJinDu + miyaValue));
    }

    /// <summary>
    /// Resets one timed tier's claimed target to 0; the int 0 joined to the salt string gives "0"
    /// followed by the salt.
    /// </summary>
    private void ClearXianShiLeiChongYiLingQu(QiaoYeLeiChongData data)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string miyaKey = GetDianQuanLeiChongConfigMiYao();
        string leichongIdJiemi = QiaoGeNiuBi.LianHuaQingWenstr(data.LeiChongId).Replace(miyaKey, "");
        string leichongKey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFIG" + leichongIdJiemi + UnicId);
        string miyaValue = SetXianShiLeiChongIsGotMiYao(data.LeiChongId);
        SunnyPlayerPrefs.SetString(leichongKey, QiaoGeNiuBi.BoJiBan(0 + miyaValue));
    }

    /// <summary>
    /// Returns a timed tier's encoded claimed target. With no record, it gives "0" plus that tier's
    /// salt, creating the salt if missing but saving no record.
    /// </summary>
    public string GetXianShiLeiChongYiLingQuTarget(string leiChongIdMi)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string miyaKey = GetDianQuanLeiChongConfigMiYao();
        string leichongIdJiemi = QiaoGeNiuBi.LianHuaQingWenstr(leiChongIdMi).Replace(miyaKey, "");
        string leichongKey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFIG" + leichongIdJiemi + UnicId);
        if (!SunnyPlayerPrefs.HasKey(leichongKey))
        {
            string miyaValue = GetXianShiLeiChongIsGotMiYao(leiChongIdMi);
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", 0, miyaValue)); 
        }
        return SunnyPlayerPrefs.GetString(leichongKey);
    }
    private string SetXianShiLeiChongIsGotMiYao(string leiChongIdMi)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string miyaKey = GetDianQuanLeiChongConfigMiYao();
        string leichongIdJiemi = QiaoGeNiuBi.LianHuaQingWenstr(leiChongIdMi).Replace(miyaKey, "");
        string leichongKey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFIGMY" + leichongIdJiemi + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(leichongKey, mxvalue, false);
        return mxvalue;
    }
    /// <summary>
    /// Same key and value scheme as SetXianShiLeiChongIsGotMiYao, but it only makes a salt when
    /// none is stored, so an existing one is kept.
    /// </summary>
    public string GetXianShiLeiChongIsGotMiYao(string leiChongIdMi)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string miyaKey = GetDianQuanLeiChongConfigMiYao();
        string leichongIdJiemi = QiaoGeNiuBi.LianHuaQingWenstr(leiChongIdMi).Replace(miyaKey, "");
        string leichongKey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFIGMY" + leichongIdJiemi + UnicId);
        if (!SunnyPlayerPrefs.HasKey(leichongKey))
        {
            int rdint = UnityEngine.Random.Range(0, 65535);
            string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
            SunnyPlayerPrefs.SetString(leichongKey, mxvalue, false);
            return mxvalue;
        }
        return SunnyPlayerPrefs.GetString(leichongKey);
    }

    //累充进度库
    private string SetXianShiLeiChongJinDuMiYao(bool needFresh = true)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxkey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFFMY" + UnicId);
        int rdint = UnityEngine.Random.Range(0, 65535);
        string mxvalue = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, rdint));
        SunnyPlayerPrefs.SetString(mxkey, mxvalue, needFresh);
        return mxvalue;
    }
    public string GetXianShiLeiChongJinDuMiYao()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string mxKey = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFFMY" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(mxKey))
        {
            return SetXianShiLeiChongJinDuMiYao();
        }
        return SunnyPlayerPrefs.GetString(mxKey);
    }

    //添加一个限时累冲计数(需要加上目前的)
    public void AddXianShiLeiChongJinDu(string QiaoYeJiFC, string LM, string FM,bool needFresh = true)
    {
        // XianShiLeiChongBaseData is created in the constructor, so this check works from the
        // first call; after the end time nothing is added.
        if (XianShiLeiChongBaseData.EndTime.Ticks <= FaLaoHuHang.JieFaLaoChang(JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime()))
        {
            //已结束的，无需处理
            return;
        }
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        var jiFen = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(QiaoYeJiFC).Replace(UnicId, ""));
        string key = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFF" + UnicId);
        int CurNum = 0;
        if (SunnyPlayerPrefs.HasKey(key))
        {
            var temp = QiaoGeNiuBi.LianHuaQingWenstr(SunnyPlayerPrefs.GetString(key));
            // The old progress is stripped with this salt before SetXianShiLeiChongJinDuMiYao
            // replaces it two lines below.
            var mxMi = GetXianShiLeiChongJinDuMiYao();
            CurNum = IntTool.Parse(temp.Replace(mxMi, ""));
        }

        string mx = SetXianShiLeiChongJinDuMiYao(true);
        string tmpc = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mx, CurNum + jiFen));
        SunnyPlayerPrefs.SetString(key, tmpc, needFresh);

        mCurXianShiLeiChongJinDu.Value = CurNum + jiFen;
    }
    
    //清空所有限时累冲奖励
    public void ClearXianShiLeiChongData()
    {
        ClearXianShiLeiChongJinDu();
        List<QiaoYeLeiChongData> dataList = GetXianShiLeiChongDatas();
        for (int i = 0; i < dataList.Count; i++)
        {
            ClearXianShiLeiChongYiLingQu(dataList[i]);
        }
    }
    //只清理领取进度
    private void ClearXianShiLeiChongJinDu()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFF" + UnicId);
        SunnyPlayerPrefs.DeleteKey(key, true);
        mCurXianShiLeiChongJinDu.Value = 0;
    }

    /// <summary>
    /// Returns encoded progress and, when absent, saves a zero record with the existing or new
    /// progress salt and resets the bindable to 0.
    /// </summary>
    public string GetXianShiLeiChongJinDu()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", UnicId, 0));
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_XSDHBJFF" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            //set and get
            var mxMi = GetXianShiLeiChongJinDuMiYao();
            string tmpc = QiaoGeNiuBi.BoJiBan(string.Format("{0}{1}", mxMi, 0));
            SunnyPlayerPrefs.SetString(key, tmpc);
            mCurXianShiLeiChongJinDu.Value = 0;
            return tmpc;
        }
        
        return SunnyPlayerPrefs.GetString(key);
    }

    //当前限时冲值的活动名
    public string GetCurXianShiLeiChongEventName()
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = QiaoGeNiuBi.BoJiBan("K_RM_CXSLCN" + UnicId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return "";
        }
        return SunnyPlayerPrefs.GetString(key);
    }

    //设置当前限时冲值的活动名
    public void SetCurXianShiLeiChongEventName(string EventName, long endTime)
    {
        string UnicId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(UnicId) || UnicId == "-1")
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(QiaoGeNiuBi.BoJiBan("K_RM_CXSLCN" + UnicId), $"{EventName};{endTime}");
    }

    public QiaoYeXianShiLeiChongBaseData GetCurXianShiLeiChongBaseData()
    {
        return XianShiLeiChongBaseData;
    }
    #endregion

    #region 玩家余额数据绑定
    //缓存余额
    private static BindableProperty<int> mDianQuanCount = new BindableProperty<int>(true, 0);
    /// <summary>
    /// Both counts are static, so every instance and every subscriber shares them, and each new
    /// instance overwrites them with what it loads.
    /// </summary>
    private static BindableProperty<int> mCurXianShiLeiChongJinDu = new BindableProperty<int>(true, 0);

    /// <summary>
    /// GetQiaoYeBiC must run before GetCurMiYAO, because on first use it creates a new salt
    /// together with the zero record. Reading the salt first would strip the wrong salt.
    /// </summary>
    private void InitDianJuanCountData()
    {
        string tmp = QiaoGeNiuBi.LianHuaQingWenstr(GetQiaoYeBiC());
        string daojishiMi = GetCurMiYAO();
        int currentDianQua = IntTool.Parse(tmp.Replace(daojishiMi, ""));
        mDianQuanCount.Value = currentDianQua;
    }

    /// <summary>
    /// UI subscription to the balance; AddQiaoYeBiC and InitDianJuanCountData assign the values
    /// that subscribers receive.
    /// </summary>
    public static void RegisterUI2DianJuanCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack, bool defalutCall = true)
    {
        mDianQuanCount.AddEvent(callBack,-1,defalutCall);
    }
    public static void UnregisterUI2DianJuanCount(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mDianQuanCount.RemoveEvent(callBack);
    }

    /// <summary>
    /// Reading the salt first works here because GetXianShiLeiChongJinDuMiYao only creates a salt
    /// when none exists, and GetXianShiLeiChongJinDu reuses that same salt for a new zero record.
    /// </summary>
    private void InitCurXianShiLeiChongJinDuData()
    {
        string daoJiShiMi = GetXianShiLeiChongJinDuMiYao();
        int currentDianQua = IntTool.Parse(QiaoGeNiuBi.LianHuaQingWenstr(GetXianShiLeiChongJinDu()).Replace(daoJiShiMi, ""));
        mCurXianShiLeiChongJinDu.Value = currentDianQua;
    }

    /// <summary>
    /// UI subscription to timed-event progress, which changes through AddXianShiLeiChongJinDu,
    /// ClearXianShiLeiChongJinDu, GetXianShiLeiChongJinDu and InitCurXianShiLeiChongJinDuData.
    /// </summary>
    public static void RegisterCurXianShiLeiChongJinDuEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack, bool invokeOnAdded = true)
    {
        mCurXianShiLeiChongJinDu.AddEvent(callBack, -1, invokeOnAdded);
    }

    public static void UnregisterCurXianShiLeiChongJinDuEvent(BindablePropertyValueChangeDelegate<int>.CallBack callBack)
    {
        mCurXianShiLeiChongJinDu.RemoveEvent(callBack);
    }
    #endregion


}
