/*
 * Stores per-user sale counters in SunnyPlayerPrefs. Keys and values are wrapped by
 * MileZaNiuBi.BoJiBan or FaLaoHuHang.JiaFaLao and mixed with the userId or a random MiYao string,
 * which readers strip before parsing. Every method first fetches the userId and stops with a
 * logged error when it is empty or "-1". Panda and Bunny each have a remaining limit-sale count
 * that resets through the time service, a points value whose MiYao is replaced on each add, and
 * per-song gift flags. The limit-sale buy counts and start time exist once per user, under K_PS_
 * keys only. Values are read on each call, so the class holds no fields of its own.
 */
using UnityEngine;
using PreviewLabs;
using System;
using BrireRel;

public class PandaSaleDataService:SingleTon<PandaSaleDataService> 
{
	#region 服务单例
	/// <summary>
	/// Fetched from the factory on every access rather than cached.
	/// </summary>
	private ITimeService timeService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetTimeService();
        }
    }
	#endregion


   
    #region 大师笑很猛限时特惠-Panda
	public string GetPandaLimitSaleLessTimes()
	{
        string userId= JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
		// On an invalid userId this returns a wrapped 0 in the same userId-plus-number form; a
		// null userId concatenates as an empty string.
		if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return MileZaNiuBi.BoJiBan( userId + "0" );
        }

        string lastKey=MileZaNiuBi.BoJiBan( "K_PS_LSLT" + userId );
        // When the time service reports that the last recorded time has passed, a new round
        // starts. Here userId + 2 is string concatenation, so userId "1001" gives "10012", and
        // callers strip the userId to get 2. The new time is recorded before the value is saved.
        if (timeService.IsAfterLastTime(lastKey))
        {
            //结束后开启新一轮
            string result=MileZaNiuBi.BoJiBan(userId + 2);
            timeService.SetLastDateTime(lastKey);
            SunnyPlayerPrefs.SetString(lastKey, result);
            return result;
        }
        else
        {
            // Within the current round the stored value is returned still wrapped.
            return SunnyPlayerPrefs.GetString(lastKey);
        }
	}

	/// <summary>
	/// Decrements the stored remaining count, for example userId+"2" becomes userId+"1". It leaves
	/// the time-service record alone, so the round end does not move, and it has no lower bound;
	/// the purchase callbacks treat any value at or below 0 as used up.
	/// </summary>
	public void JianPandaXianGouTimes()
	{
		string userId= JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
		if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return ;
        }
		string key=MileZaNiuBi.BoJiBan( "K_PS_LSLT" + userId );
        string lTimes = SunnyPlayerPrefs.GetString(key);

        // An empty stored string skips the unwrap step and goes straight to IntTool.Parse.
        if (!string.IsNullOrEmpty(lTimes))
        {
            lTimes = MileZaNiuBi.LianHuaQingWenstr(lTimes).Replace(userId, "");
        }
        SunnyPlayerPrefs.SetString(key,  MileZaNiuBi.BoJiBan(string.Format("{0}{1}", userId, IntTool.Parse(lTimes) - 1)));
	}
    /// <summary>
    /// Removes both the stored count and the time-service record for the same key, so the next
    /// read's outcome rests on how the time service treats a missing record.
    /// </summary>
    public void DelectPandaXianGouTimes()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = MileZaNiuBi.BoJiBan("K_PS_LSLT" + userId);
        SunnyPlayerPrefs.DeleteKey(key);
        timeService.DeletLastTimeKEY(key);
    }

    /// <summary>
    /// Same round logic as the Panda version under the K_BS_LSLT key, so the two counts reset
    /// independently.
    /// </summary>
    public string GetBunnyLimitSaleLessTimes()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return MileZaNiuBi.BoJiBan(userId + "0");
        }

        string lastKey = MileZaNiuBi.BoJiBan("K_BS_LSLT" + userId);
        if (timeService.IsAfterLastTime(lastKey))
        {
            //结束后开启新一轮
            string result = MileZaNiuBi.BoJiBan(userId + 2);
            timeService.SetLastDateTime(lastKey);
            SunnyPlayerPrefs.SetString(lastKey, result);
            return result;
        }
        else
        {
            return SunnyPlayerPrefs.GetString(lastKey);
        }
    }

    /// <summary>
    /// Bunny counterpart of JianPandaXianGouTimes, with the same decrement and no lower bound.
    /// </summary>
    public void JianBunnyXianGouTimes()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = MileZaNiuBi.BoJiBan("K_BS_LSLT" + userId);
        string lTimes = SunnyPlayerPrefs.GetString(key);

        if (!string.IsNullOrEmpty(lTimes))
        {
            lTimes = MileZaNiuBi.LianHuaQingWenstr(lTimes).Replace(userId, "");
        }
        SunnyPlayerPrefs.SetString(key, MileZaNiuBi.BoJiBan(string.Format("{0}{1}", userId, IntTool.Parse(lTimes) - 1)));
    }
    /// <summary>
    /// Clears the Bunny count and its time-service record together.
    /// </summary>
    public void DelectBunnyXianGouTimes()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = MileZaNiuBi.BoJiBan("K_BS_LSLT" + userId);
        SunnyPlayerPrefs.DeleteKey(key);
        timeService.DeletLastTimeKEY(key);
    }
    #endregion
    #region 积分+密钥
    #region Panda
    /// <summary>
    /// The MiYao is the random string mixed into the stored points value; it is kept under its own
    /// key so the points can be unwrapped with it.
    /// </summary>
    public string GetCurPandaJiFenMiYao()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        return SunnyPlayerPrefs.GetString(MileZaNiuBi.BoJiBan("K_PS_JFMY" + userId));
    }

    /// <summary>
    /// Each call draws a new number, and Random.Range with int arguments excludes the upper bound,
    /// so it is 0 to 65534. It is stored as BoJiBan(userId + number) and returned in that wrapped
    /// form.
    /// </summary>
    private string SetCurPandaJiFenMiYao()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = MileZaNiuBi.BoJiBan("K_PS_JFMY" + userId);
        int Cai = UnityEngine.Random.Range(0, 65535);
        string result = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", userId, Cai));

        SunnyPlayerPrefs.SetString(key, result);
        return result;
    }
    public void DelectPandaJiFenMiYao()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return ;
        }
        SunnyPlayerPrefs.DeleteKey(MileZaNiuBi.BoJiBan("K_PS_JFMY" + userId));
    }
    #endregion

    #region Bunny
    public string GetCurBunnyJiFenMiYao()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        return SunnyPlayerPrefs.GetString(MileZaNiuBi.BoJiBan("K_BS_JFMY" + userId));
    }

    private string SetCurBunnyJiFenMiYao()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = MileZaNiuBi.BoJiBan("K_BS_JFMY" + userId);
        int Cai = UnityEngine.Random.Range(0, 65535);
        string result = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", userId, Cai));

        SunnyPlayerPrefs.SetString(key, result);
        return result;
    }
    public void DelectBunnyJiFenMiYao()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.DeleteKey(MileZaNiuBi.BoJiBan("K_BS_JFMY" + userId));
    }
    #endregion
    #region Panda积分
    public string GetCurPandaJiFen()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key= MileZaNiuBi.BoJiBan("K_PS_JF" + userId);
        // A missing MiYao means the points were never set up, so a MiYao is created and the points
        // start as BoJiBan(miYao + "0"). Once a MiYao exists, the stored points value is returned
        // as it is.
        string miYao = GetCurPandaJiFenMiYao();
        if (string.IsNullOrEmpty(miYao))
        {
            miYao = SetCurPandaJiFenMiYao();

            string defalut = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", miYao, 0));
            SunnyPlayerPrefs.SetString(key, defalut);
            return defalut;
        }

        return SunnyPlayerPrefs.GetString(key);
    }

    /// <summary>
    /// jiaMiAdd must be in userId-plus-number form, because the userId is stripped before parsing.
    /// </summary>
    public void AddPandaJiFen(string jiaMiAdd)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = MileZaNiuBi.BoJiBan("K_PS_JF" + userId);
        try
        {
            int add = IntTool.Parse(MileZaNiuBi.LianHuaQingWenstr(jiaMiAdd).Replace(userId, ""));
            // Current points are unwrapped with the MiYao still stored, so this must run before
            // SetCurPandaJiFenMiYao replaces it. For example, 30 stored plus 10 added saves
            // BoJiBan(newMiYao + "40").
            int my = IntTool.Parse(MileZaNiuBi.LianHuaQingWenstr(SunnyPlayerPrefs.GetString(key)).Replace(GetCurPandaJiFenMiYao(),""));
            //创建新密钥
            string myMiYaoNew=SetCurPandaJiFenMiYao();

            string result = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", myMiYaoNew, (my + add)));
            SunnyPlayerPrefs.SetString(key, result);
        }
        catch (Exception)
        {
            string myMiYaoNew = SetCurPandaJiFenMiYao();

            string result = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", myMiYaoNew, (0)));
            SunnyPlayerPrefs.SetString(key, result);
        }
	}
    /// <summary>
    /// Only the points entry is removed; the MiYao entry stays until DelectPandaJiFenMiYao is
    /// called.
    /// </summary>
    public void DelectPandaJiFen()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.DeleteKey(MileZaNiuBi.BoJiBan("K_PS_JF" + userId));
    }
    #endregion
    #region Bunny积分
    /// <summary>
    /// Mirrors GetCurPandaJiFen with K_BS_ keys and the Bunny MiYao.
    /// </summary>
    public string GetCurBunnyJiFen()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = MileZaNiuBi.BoJiBan("K_BS_JF" + userId);
        string miYao = GetCurBunnyJiFenMiYao();
        if (string.IsNullOrEmpty(miYao))
        {
            miYao = SetCurBunnyJiFenMiYao();

            string defalut = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", miYao, 0));
            SunnyPlayerPrefs.SetString(key, defalut);
            return defalut;
        }

        return SunnyPlayerPrefs.GetString(key);
    }

    public void AddBunnyJiFen(string jiaMiAdd)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string key = MileZaNiuBi.BoJiBan("K_BS_JF" + userId);
        try
        {
            int add = IntTool.Parse(MileZaNiuBi.LianHuaQingWenstr(jiaMiAdd).Replace(userId, ""));
            // As in the Panda version, unwrapping uses the old Bunny MiYao, so it must come before
            // SetCurBunnyJiFenMiYao.
            int my = IntTool.Parse(MileZaNiuBi.LianHuaQingWenstr(SunnyPlayerPrefs.GetString(key)).Replace(GetCurBunnyJiFenMiYao(), ""));
            //创建新密钥
            string myMiYaoNew = SetCurBunnyJiFenMiYao();

            string result = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", myMiYaoNew, (my + add)));
            SunnyPlayerPrefs.SetString(key, result);
        }
        catch (Exception)
        {
            string myMiYaoNew = SetCurBunnyJiFenMiYao();

            string result = MileZaNiuBi.BoJiBan(string.Format("{0}{1}", myMiYaoNew, (0)));
            SunnyPlayerPrefs.SetString(key, result);
        }
    }
    public void DelectBunnyJiFen()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return ;
        }
        SunnyPlayerPrefs.DeleteKey(MileZaNiuBi.BoJiBan("K_BS_JF" + userId));
    }
    #endregion
    #endregion
    #region 殿堂歌单强化赠送
    public string GetPandaSongIsGot(PandaSongData data)
    {
        string userId= JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        // Returns an empty string for an invalid userId, unlike the limit-sale getters, which
        // return a wrapped 0.
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        // The song id is unwrapped with FaLaoHuHang.JieFaLaoZi and has the userId removed; that
        // result plus the userId forms the key, giving one flag per song and user.
        string userTittle =FaLaoHuHang.JieFaLaoZi(data.Id).Replace(userId, "");
        string key=MileZaNiuBi.BoJiBan("K_PS_ZS" + userTittle + userId);
        // Without a stored flag, the result is the song's MuBiaoJiFen wrapped with the userId
        // after it. After SetPandaSongIsGot it is the stored marker, so the unwrapped number is
        // the target before the gift is taken and -1 after.
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return MileZaNiuBi.BoJiBan(FaLaoHuHang.JieFaLaoZi(data.MuBiaoJiFen).Replace(userId, "") + userId);
        }
        else 
        {
            return SunnyPlayerPrefs.GetString( key);
        }
    }
    /// <summary>
    /// Writes -1 followed by the userId. The number comes first here, unlike the limit-sale counts,
    /// but stripping the userId works either way.
    /// </summary>
    public void SetPandaSongIsGot(PandaSongData data)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return ;
        }
        string userTittle= FaLaoHuHang.JieFaLaoZi(data.Id).Replace(userId, "");
        SunnyPlayerPrefs.SetString(MileZaNiuBi.BoJiBan("K_PS_ZS" + userTittle + userId)
            ,MileZaNiuBi.BoJiBan(string.Format("{0}{1}",-1, userId)));
    }
    /// <summary>
    /// Deleting the key returns GetPandaSongIsGot to its MuBiaoJiFen default.
    /// </summary>
    public void DelectPandaSongIsGot(PandaSongData data)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string userTittle = FaLaoHuHang.JieFaLaoZi(data.Id).Replace(userId, "");
        SunnyPlayerPrefs.DeleteKey(MileZaNiuBi.BoJiBan("K_PS_ZS" + userTittle + userId));
    }

    #region
    /// <summary>
    /// Same as the Panda song flag, under K_BS_ZS keys.
    /// </summary>
    public string GetBunnySongIsGot(PandaSongData data)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string userTittle = FaLaoHuHang.JieFaLaoZi(data.Id).Replace(userId, "");
        string key = MileZaNiuBi.BoJiBan("K_BS_ZS" + userTittle + userId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            return MileZaNiuBi.BoJiBan(FaLaoHuHang.JieFaLaoZi(data.MuBiaoJiFen).Replace(userId, "") + userId);
        }
        else
        {
            return SunnyPlayerPrefs.GetString(key);
        }
    }
    public void SetBunnySongIsGot(PandaSongData data)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string userTittle = FaLaoHuHang.JieFaLaoZi(data.Id).Replace(userId, "");
        SunnyPlayerPrefs.SetString(MileZaNiuBi.BoJiBan("K_BS_ZS" + userTittle + userId)
            , MileZaNiuBi.BoJiBan(string.Format("{0}{1}", -1, userId)));
    }
    public void DelectBunnySongIsGot(PandaSongData data)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        string userTittle = FaLaoHuHang.JieFaLaoZi(data.Id).Replace(userId, "");
        SunnyPlayerPrefs.DeleteKey(MileZaNiuBi.BoJiBan("K_BS_ZS" + userTittle + userId));
    }
    #endregion
    #endregion
    #region 大师笑很猛 限时期间礼包促销
    /// <summary>
    /// The buy count for one limit-sale item is kept per saleId and user, with the key wrapped by
    /// FaLaoHuHang.JiaFaLao rather than MileZaNiuBi.BoJiBan.
    /// </summary>
    public string GetBagLimitSaleBuyTimes(int saleId)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = FaLaoHuHang.JiaFaLao(string.Format("K_PS_LSB{0}{1}", saleId, userId));
        // The first read seeds the entry with FaLaoHuHang.JiaFaLao(0), passing false as the save
        // flag, and returns that value.
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            string defalut = FaLaoHuHang.JiaFaLao(0);
            SunnyPlayerPrefs.SetString(key, defalut,false);
            return defalut;
        }
        else
        {
            return SunnyPlayerPrefs.GetString(key);
        }
    }
    /// <summary>
    /// timesMi is stored as given, so callers must pass an already wrapped value; needSave is
    /// handed straight to SunnyPlayerPrefs.SetString.
    /// </summary>
    public void SetBagLimitSaleBuyTimes(int saleId,string timesMi,bool needSave)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao(string.Format("K_PS_LSB{0}{1}", saleId, userId))
            , timesMi, needSave);
    }
    #endregion


    #region 限时促销精彩结束
    /// <summary>
    /// Like the buy counts, the first read seeds this entry with the wrapped 0 and false as the
    /// save flag.
    /// </summary>
    public string GetLimitSaleStartTime()
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return "";
        }
        string key = FaLaoHuHang.JiaFaLao("K_PS_ET" + userId);
        if (!SunnyPlayerPrefs.HasKey(key))
        {
            string defalut = FaLaoHuHang.JiaFaLao(0);
            SunnyPlayerPrefs.SetString(key, defalut, false);
            return defalut;
        }
        else
        {
            return SunnyPlayerPrefs.GetString(key);
        }
    }
    /// <summary>
    /// tickMi is expected to be already wrapped and is stored without change.
    /// </summary>
    public void SetLimitSaleStartTime(string tickMi, bool needSave)
    {
        string userId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
        if (string.IsNullOrEmpty(userId) || "-1".Equals(userId))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return;
        }
        SunnyPlayerPrefs.SetString(FaLaoHuHang.JiaFaLao("K_PS_ET" + userId)
            , tickMi, needSave);
    }
    #endregion
    /// <summary>
    /// 当游戏加载完成
    /// </summary>
    public override void OnInitService()
    {

    }
}
