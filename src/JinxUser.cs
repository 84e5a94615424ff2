/*
 * Keeps the local account record as one JSON string held by the user info service.
 * GetJinxUserByJson parses that string with LitJson, and each mutator that changes a field calls
 * Save, which serializes the whole object back. Two slots, third_id and third_id_01, hold prefixed
 * third-party ids built by ReThridId. IsBindThirdIdBy looks for a prefix in either slot, and
 * SetThirdId fills the first empty slot. Changes persist only through Save, so direct edits to the
 * public fields need a Save afterwards.
 */
using LitJson;
using UnityEngine;

public class JinxUser
{
    
    public string id;
    public string third_id = "";
    public string third_id_01 = "";
    public string third_auth_type = "";
    public string userName;
    public string passWord;
    public string nickName;
    public string picString;
    public string isSign;
    public string userId;
    public string userData;
    public string userLanguage;

    /// <summary>
    /// Copies field by field. Every field is a string, and strings are immutable, so later edits to
    /// the copy do not reach this instance.
    /// </summary>
    public JinxUser Clone() {
        return new JinxUser() {

                     id = this.id,
                     third_id = this.third_id,
                     third_id_01 = this.third_id_01,
                     third_auth_type = this.third_auth_type,
                     userName = this.userName,
                     passWord = this.passWord,
                     nickName = this.nickName,
                     picString = this.picString,
                     isSign = this.isSign,
                     userId = this.userId,
                     userData = this.userData,
                     userLanguage = this.userLanguage
                 };
    }
    
    
    
    /// <summary>
    /// Uses a substring match, not equality: with third_id "ab_123", a head of "ab_" returns true.
    /// The second slot is checked only when the first one did not match.
    /// </summary>
    public bool IsBindThirdIdBy(string thirdHead) {
        bool bThirdIdBind = false;
        if (string.IsNullOrEmpty(thirdHead)) return bThirdIdBind;

        bool bThirdIdNotEmpty = !string.IsNullOrEmpty(this.third_id);
        bool bThird01IdNotEmpty = !string.IsNullOrEmpty(this.third_id_01);
        if (!bThirdIdNotEmpty && !bThird01IdNotEmpty) { return false; }

        if (bThirdIdNotEmpty) {
            bThirdIdBind = this.third_id.Contains(thirdHead);
        }
        if (bThird01IdNotEmpty&&!bThirdIdBind) {
            bThirdIdBind = this.third_id_01.Contains(thirdHead);
        }

        return bThirdIdBind;
    }

    /// <summary>
    /// Returns false without saving when thirdId already sits in either slot. isFirst forces a
    /// write into third_id, replacing what is there. Otherwise an empty third_id is filled first,
    /// then an empty third_id_01. When both slots are filled, the call changes nothing and returns
    /// false.
    /// </summary>
    public bool SetThirdId(string thirdId, bool isFirst = false) {
        if (!string.IsNullOrEmpty(this.third_id) && this.third_id == thirdId) {
            return false;
        }
        if (!string.IsNullOrEmpty(this.third_id_01) && this.third_id_01 == thirdId) {
            return false;
        }

        isFirst = isFirst || string.IsNullOrEmpty(this.third_id);
        bool isNew = false;
        if (isFirst) {
            this.third_id = thirdId;
            isNew = true;
        }
        else if (string.IsNullOrEmpty(this.third_id_01)) {
            this.third_id_01 = thirdId;
            isNew = true;
        }
        if (isNew) { this.Save(); }

        return isNew;
    }
    /// <summary>
    /// Writes and saves whenever the value differs, and also when both the stored and the new
    /// values are empty.
    /// </summary>
    public bool SetThirdAuthType(string thirdAuthType) {
        if (!string.IsNullOrEmpty(this.third_auth_type) && this.third_auth_type == thirdAuthType) {
            return false;
        }
        this.third_auth_type = thirdAuthType;
        this.Save();
        return true;
    }

    public void Save() {
        JinxUser.SaveJinxUser(this);
    }

    protected static JinxUserInfoServiceImpl _jusv { get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService() as JinxUserInfoServiceImpl; } }
    /// <summary>
    /// An empty head yields "" whatever the id, and an empty id is returned as it came, null
    /// included, so a head is never stored alone. For example, "ab_" with "123" gives "ab_123".
    /// </summary>
    public static string ReThridId(string thirdId, string thirdHead) {
        if (string.IsNullOrEmpty(thirdHead)) return "";
        if (string.IsNullOrEmpty(thirdId)) return thirdId;
        return thirdHead + thirdId;
    }

    /// <summary>
    /// A missing or unparsable record is logged and yields null. It is replaced by a fresh empty
    /// JinxUser only when isNew is true.
    /// </summary>
    public static JinxUser GetJinxUserByJson(bool isNew = true) {
        string jsonStr = _jusv.GetJinxUserInfo();
        JinxUser user = null;
        if (!string.IsNullOrEmpty(jsonStr))
        {
            try
            {
                user = JsonMapper.ToObject<JinxUser>(jsonStr);
            }
            catch (System.Exception ex) {
                UnityEngine.Debug.LogError("===============beg error");
                UnityEngine.Debug.LogError(ex);
                UnityEngine.Debug.LogError("===============end error");
            }
        }
        if (isNew && user == null)
            user = new JinxUser();
        return user;
    }

    private static void SaveJinxUser(JinxUser user)
    {
        if (user == null) return;
        string jsonStr = JsonMapper.ToJson(user);
        _jusv.SetJinxUserInfo(jsonStr);
    }
    public static void SaveJinxUserPassWord(string userName, string passWord)
    {
        if (string.IsNullOrEmpty(userName))
        {
            Debug.LogError("======= error , userName is null");
            return;
        }

        if (string.IsNullOrEmpty(passWord))
        {
            Debug.LogError("======= error , passWord is null");
            return;
        }

        // Passing false means a password is written only into an existing stored record, never
        // into a new blank one.
        JinxUser user = JinxUser.GetJinxUserByJson(false);
        if (user == null)
        {
            Debug.LogError("======= error , user is null");
            return;
        }
        // Single quotes are stripped before storing, so "a'b" is saved as "ab".
        user.userName = userName.Replace("'", "");
        user.passWord = passWord.Replace("'", "");
        user.isSign = "true";

        user.Save();
    }
}
