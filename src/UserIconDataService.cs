/*
 * Persists user icon flags through SunnyPlayerPrefs, building per-icon keys as a GMKeys prefix
 * plus the icon id. A missing key reads as false. Only SetEntryChangeUseIcon flushes after
 * writing.
 */
using PreviewLabs;

public static class UserIconDataService
{
	private static string JINX_USER_ICON_KEY => GMKeys.KI_;

	private static string JINX_USER_ICON_ISENTRYCHANGERUSERICON_KEY => GMKeys.K_UICON_IC;

	private static string JINX_USER_ICON_ISNEW_KEY => GMKeys.KI_IN_;

	public static void SetEntryChangeUseIcon(bool value)
	{
		SunnyPlayerPrefs.SetBool(JINX_USER_ICON_ISENTRYCHANGERUSERICON_KEY, value);
		SunnyPlayerPrefs.Flush();
	}

	public static bool GetEntryChangeUseIcon()
	{
		if (!SunnyPlayerPrefs.HasKey(JINX_USER_ICON_ISENTRYCHANGERUSERICON_KEY))
		{
			return false;
		}
		return SunnyPlayerPrefs.GetBool(JINX_USER_ICON_ISENTRYCHANGERUSERICON_KEY);
	}

	public static bool GetUserIconIsOwn(string id)
	{
		string key = JINX_USER_ICON_KEY + id;
		// Checking HasKey first makes an absent entry read as false without relying on GetBool's
		// default.
		return SunnyPlayerPrefs.HasKey(key) && SunnyPlayerPrefs.GetBool(key);
	}

	public static void SetUserIconIsOwn(string id, bool _isOwn, bool _canFlash = true)
	{
		// _canFlash is forwarded to SunnyPlayerPrefs. No Flush is called here, unlike
		// SetEntryChangeUseIcon.
		SunnyPlayerPrefs.SetBool(JINX_USER_ICON_KEY + id, _isOwn, _canFlash);
	}

	public static bool GetUserIconisNew(string id)
	{
		string key = JINX_USER_ICON_ISNEW_KEY + id;
		return SunnyPlayerPrefs.HasKey(key) && SunnyPlayerPrefs.GetBool(key);
	}

	public static void SetUserIconisNew(string id, bool value, bool _canFlash = true)
	{
		SunnyPlayerPrefs.SetBool(JINX_USER_ICON_ISNEW_KEY + id, value, _canFlash);
	}
}
