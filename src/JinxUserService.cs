/*
 * Stores per-device user identifiers and several boolean and timestamp flags in Unity PlayerPrefs,
 * plus one random local ID kept in SunnyPlayerPrefs. Each identifier is created on its first read,
 * saved, and then returned unchanged on later reads until it is deleted. Boolean flags are stored
 * as 0/1 ints, so a flag that was never set reads as false. DeleteAll calls only PlayerPrefs
 * methods.
 */
using System;
using System.Globalization;
using PreviewLabs;
using UnityEngine;

public class JinxUserService : IJinxUserService
{
    private static string JINX_USER_PLAYERPREFS_OPEN_KEY_OLD = "JINX_USER_OPEN_ID";
    private static string JINX_USER_PLAYERPREFS_OPEN_KEY_NEW = "JINX_USER_PLAYERPREFS_OPEN_KEY";
    
    private static string JINX_USER_RANDOM_OPEN_ID = "JINX_USER_RANDOM_OPEN_ID";

    public string GetUserPlayerprefsOpenKey() {
        // While the old key exists, its value is copied over the new key on every call, and the
        // old key is never deleted here. So any ID generated under the new key is replaced by the
        // old value whenever the old key is present.
        if (PlayerPrefs.HasKey(JINX_USER_PLAYERPREFS_OPEN_KEY_OLD)) {
            PlayerPrefs.SetString(JINX_USER_PLAYERPREFS_OPEN_KEY_NEW, PlayerPrefs.GetString(JINX_USER_PLAYERPREFS_OPEN_KEY_OLD));
        }
        // The new key is missing only on first use, or after DeleteUserPlayerprefsOpenKey or
        // DeleteAll. In that case a fresh ID is generated and saved before it is returned, so
        // later calls read back the same string.
        if (!PlayerPrefs.HasKey(JINX_USER_PLAYERPREFS_OPEN_KEY_NEW)) {
            string userOpenID = UnityEngine.Random.Range(0, int.MinValue).ToString();
            PlayerPrefs.SetString(JINX_USER_PLAYERPREFS_OPEN_KEY_NEW, userOpenID);
            PlayerPrefs.Save();
            return userOpenID;
        }
        else
        {
            return PlayerPrefs.GetString(JINX_USER_PLAYERPREFS_OPEN_KEY_NEW);
        }
    }

    public void DeleteUserPlayerprefsOpenKey() {
        PlayerPrefs.DeleteKey(JINX_USER_PLAYERPREFS_OPEN_KEY_NEW);
        PlayerPrefs.Save();
    }


    public string GetUserLocalID()
    {
        if (!SunnyPlayerPrefs.HasKey(JINX_USER_RANDOM_OPEN_ID))
        {
            // The int overload excludes the maximum, so the ID lies between 1 and 1073741823. For
            // example, a draw of 57 is stored and returned as "57".
            string userOpenID = UnityEngine.Random.Range(1, 1073741824).ToString();
            SunnyPlayerPrefs.SetString(JINX_USER_RANDOM_OPEN_ID, userOpenID, true);
            SunnyPlayerPrefs.Flush();
            return userOpenID;
        }
        else
        {
            return SunnyPlayerPrefs.GetString(JINX_USER_RANDOM_OPEN_ID);
        }
    }

    public void DeleteLocalID()
    {
        SunnyPlayerPrefs.DeleteKey(JINX_USER_RANDOM_OPEN_ID, true);
        SunnyPlayerPrefs.Flush();
    }
    
    public static string JINX_PUSH_NOTIFICATION_KEY = "NOTI_KEY";
    public void SetCanSendPushRequist(bool _canSend)
    {
        PlayerPrefs.SetInt(JINX_PUSH_NOTIFICATION_KEY, Convert.ToInt32(_canSend));
        PlayerPrefs.Save();
    }
    public bool GetCanSendPushRequist()
    {
        // An explicit HasKey check returns false when the key is missing. The later getters get
        // the same result because GetInt returns 0 for a missing key.
        if (!PlayerPrefs.HasKey(JINX_PUSH_NOTIFICATION_KEY))
        {
            return false;
        }
        // Convert.ToBoolean treats any nonzero int as true.
        return Convert.ToBoolean(PlayerPrefs.GetInt(JINX_PUSH_NOTIFICATION_KEY));
    }

    public static string JINX_GRADE_IS_PUSH_KEY = "GRADE_IS_KEY";
    public void SetGradeIsPushed(bool _canGrade)
    {
        PlayerPrefs.SetInt(JINX_GRADE_IS_PUSH_KEY, Convert.ToInt32(_canGrade));
        PlayerPrefs.Save();
    }
    public bool GetGradeIsPushed()
    {
        return Convert.ToBoolean(PlayerPrefs.GetInt(JINX_GRADE_IS_PUSH_KEY));
    }

    public static string JINX_GRADE_IS_PUSHED_KEY = "GRADE_PUSHED_KEY";
    public void SetGradeCanPushInHome(bool _canGrade)
    {
        PlayerPrefs.SetInt(JINX_GRADE_IS_PUSHED_KEY, Convert.ToInt32(_canGrade));
        PlayerPrefs.Save();
    }
    public bool GetGradeCanPushInHome()
    {
        return Convert.ToBoolean(PlayerPrefs.GetInt(JINX_GRADE_IS_PUSHED_KEY));
    }

    public static string JINX_GRADE_IS_SHOW_KEY = "GRADE_SHOW_KEY";
    public static string JINX_GRADE_IS_JUMP_KEY = "GRADE_JUMP_KEY";
    public void SetGradeIsJumped(bool _isJumped)
    {
        PlayerPrefs.SetInt(JINX_GRADE_IS_JUMP_KEY, Convert.ToInt32(_isJumped));
        PlayerPrefs.Save();
    }
    public bool GetGradeIsJumped()
    {
        return Convert.ToBoolean(PlayerPrefs.GetInt(JINX_GRADE_IS_JUMP_KEY));
    }

    public long GetLastShowGradeTime()
    {
        // Returns 0 when the key is missing or the stored text does not parse as a signed integer.
        // For example, "abc" yields 0. Use IsSetLastShowGradeTime to tell a stored 0 apart from no
        // value.
        if (PlayerPrefs.HasKey(JINX_GRADE_IS_SHOW_KEY) && long.TryParse(PlayerPrefs.GetString(JINX_GRADE_IS_SHOW_KEY),  NumberStyles.AllowLeadingSign, ScriptsToolConst.cultureInfo,  out var tick))
        {
            return tick;
        }
        return 0;
    }

    public bool IsSetLastShowGradeTime()
    {
        return PlayerPrefs.HasKey(JINX_GRADE_IS_SHOW_KEY);
    }
    
    public void SetLastShowGradeTime(long tick)
    {
        // No Save call follows this write, so the value reaches disk on the next PlayerPrefs.Save,
        // such as the one in any flag setter.
        PlayerPrefs.SetString(JINX_GRADE_IS_SHOW_KEY, tick.ToString());
    }
    
    public static string JINX_YINSI_IS_PUSH_KEY = "IOS_YS_KEY";
    public bool GetYinSiIsPushed()
    {
        return Convert.ToBoolean(PlayerPrefs.GetInt(JINX_YINSI_IS_PUSH_KEY));
    }
    public void SetYINSIIsPushed(bool _canGetYS)
    {
        PlayerPrefs.SetInt(JINX_YINSI_IS_PUSH_KEY, Convert.ToInt32(_canGetYS));
        PlayerPrefs.Save();
    }

    public void DeleteAll()
    {
        // Clears every PlayerPrefs key, including the open key, the grade flags, the grade time
        // and the push flag.
        PlayerPrefs.DeleteAll();
        PlayerPrefs.Save();
    }
}
