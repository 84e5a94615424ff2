// Stand-in for the game's servers, part 2: the gate server's commands (form field cmd, answered the way GameGate,
// JinxHttpClien, HttpClient, JinxCheckCDKEY and MainSvService parse them) and the game server's account servlets.
// Accounts get an id when the gate first sees them (cmd 2), eight digits as the game's own ids have (the game strips the
// id from the amounts it keeps beside it by text, so an id must not look like an amount); their cloud save is the text uploaded by
// InsertUserData / UpdateUserData, returned by the gate (cmd 4) and by SelectUserId. No maintenance and no notice;
// the server config (GameGate._svCfg) only names the released version; no timed event is on.
// A CDKEY, a config content (cmd 17), a mail or an event is unknown unless a test registers it.

namespace JinxServer
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public static partial class JinxServerStandIn
    {
        class Account
        {
            public string id, user_name = "", pass_word = "", nick_name = "", pic_string = "";
            public string third_id = "", third_id_01 = "", third_auth_type = "", user_data = "";
            public int status = 1, apply_deleted;
        }

        const int FirstId = 10000000;
        static Dictionary<string, Account> accounts;
        static int nextId;
        static string dataFile;
        static Dictionary<string, string> cdKeys, configContents;
        static HashSet<string> redeemed;

        const string ReleasedVersion = "3.3.3";   // the version of this build (TrackedBundleVersion): no newer app, CDKEY open
        internal static JObject Config;            // the gate's server config (GameGate._svCfg)
        internal static TimeSpan ClockOffset;      // this machine's time, unless a test runs the server's clock ahead

        internal static void RegisterCdKey(string code, string content) { lock (state) { cdKeys[code] = content; } }
        internal static void SetConfigContent(string ckey, string cval) { lock (state) { configContents[ckey] = cval; } }

        static readonly HashSet<string> SignedCommands = new HashSet<string> { "1", "2", "4", "9", "10", "12", "13" };
        static readonly HashSet<string> Signed = new HashSet<string>
        {
            "/Jinx/servlet/InsertUserDataServlet", "/Jinx/servlet/UpdateUserDataServlet", "/Jinx/servlet/SelectUserIdServlet",
            "/Jinx/servlet/CheckUserServlet", "/Jinx/servlet/UpdateUserInfoServlet", "/Jinx/servlet/UpdateUserPicServlet",
            "/Jinx/servlet/QuaviRia", "/Jinx/servlet/wxAuthAccessToken", "/Jinx/servlet/getUserPayInfoServlet",
        };

        static readonly Dictionary<string, Func<Dictionary<string, string>, string>> Routes = new Dictionary<string, Func<Dictionary<string, string>, string>>
        {
            ["/Jinx/gateSv"] = Gate,
            ["/Jinx/servlet/InsertUserDataServlet"] = f => SaveData(f, Field(f, "userData"), "-1"),
            ["/Jinx/servlet/UpdateUserDataServlet"] = f => SaveData(f, Field(f, "userData"), "0"),
            ["/Jinx/servlet/SelectUserIdServlet"] = SelectUser,
            ["/Jinx/servlet/CheckUserServlet"] = CheckUser,
            ["/Jinx/servlet/UpdateUserInfoServlet"] = UpdateUserInfo,
            ["/Jinx/servlet/UpdateUserPicServlet"] = UpdateUserPic,
            ["/Jinx/servlet/wxAuthAccessToken"] = f => "{\"status\":0}",   // no WeChat account behind the code
            ["/Jinx/servlet/GetNowTimeServlet"] = f => new JObject { ["now"] = NowMs().ToString(), ["next_normal"] = NextRankRefreshMs().ToString() }.ToString(Formatting.None),
            ["/Jinx/servlet/GetAllMsgInfoServlet"] = f => MessageList().ToString(Formatting.None),
            ["/Jinx/servlet/QuaviRia"] = QuaviRia,
            ["/Jinx/servlet/getUserPayInfoServlet"] = PayInfo,
            ["/Jinx/servlet/addUserPromoRecord"] = f => "",
            ["/Jinx/servlet/addUserLotteryRecord"] = f => "",
            ["/Jinx/statistics"] = Statistics,
            ["/Jinx/EventServlet/GetAllEventInfoServlet"] = f => EventList().ToString(Formatting.None),
            ["/Jinx/EventServlet/SaveEventResultServlet"] = SaveEventResult,
            ["/Jinx/EventServlet/GetEventResult"] = f => Success(ResultOf(int.Parse(Field(f, "event_id")), Field(f, "user_id")) != null),
            ["/Jinx/EventServlet/GetUserEventRankServlet"] = f => EventRank(int.Parse(Field(f, "event_id"))).ToString(Formatting.None),
            ["/Jinx/EventServlet/UpdateScore"] = UpdateScore,
            ["/Jinx/EventServlet/GetRankList"] = f => new JObject { ["user_rank_info_list"] = RankResult((string)JObject.Parse(Field(f, "getRankList"))["play_id"]) }.ToString(Formatting.None),
            ["/Jinx/EventServlet/GetCurrentEventReward"] = f => "{\"reward_string\":{}}",   // no rank rewards set up
        };

        static void Reset(string dataFolder)
        {
            accounts = new Dictionary<string, Account>();
            cdKeys = new Dictionary<string, string>();
            configContents = new Dictionary<string, string>();
            redeemed = new HashSet<string>();
            countries = new Dictionary<string, string>();
            Config = new JObject { ["app_ver"] = ReleasedVersion, ["OpenCDKeyVersion"] = ReleasedVersion };
            ClockOffset = TimeSpan.Zero;
            ResetGame();
            nextId = FirstId;
            dataFile = dataFolder == null ? null : System.IO.Path.Combine(dataFolder, "accounts.json");
            if (dataFile != null && File.Exists(dataFile))
            {
                foreach (Account account in JsonConvert.DeserializeObject<List<Account>>(File.ReadAllText(dataFile)))
                {
                    accounts[account.id] = account;
                    nextId = Math.Max(nextId, int.Parse(account.id) + 1);
                }
            }
        }

        static void Persist()
        {
            if (dataFile != null) File.WriteAllText(dataFile, JsonConvert.SerializeObject(accounts.Values));
        }

        static string Gate(Dictionary<string, string> form)
        {
            string userId = Field(form, "user_id");
            Account account = Find(userId);
            switch (Field(form, "cmd"))
            {
                case "0": return "";   // no maintenance, no notice
                case "1": return SvInfo(Field(form, "chnid")).ToString(Formatting.None);
                case "2": return Login(form);
                case "3": case "5": return "";   // login and ad statistics: accepted
                case "4": return account == null ? "" : Public(account).ToString(Formatting.None);
                case "9": return BindThird(account, Field(form, "third_id"), Field(form, "third_auth_type"));
                case "10":
                    if (account == null) return "0";
                    account.third_id = account.third_id_01 = account.third_auth_type = "";
                    Persist();
                    return "1";
                case "12": return RedeemCdKey(account, Field(form, "cdkey_no"));
                case "13": return ServerState(Field(form, "chnid")).ToString(Formatting.None);
                case "17":
                    string ckey = Field(form, "ckey");
                    return configContents.ContainsKey(ckey)
                        ? new JObject { ["status"] = 1, ["payload"] = new JObject { ["ckey"] = ckey, ["ctype"] = "string", ["cval"] = configContents[ckey] } }.ToString(Formatting.None)
                        : "{\"status\":0}";
                case "18":
                    if (account == null) return "{\"status\":0}";
                    account.apply_deleted = 1;
                    Persist();
                    return "{\"status\":1}";
                default: return null;
            }
        }

        static JObject SvInfo(string chnid)
        {
            // game server = this listener; pay on (feeand/feeios), ads everywhere (adsinstl 0) from the default network only
            return new JObject
            {
                ["chnid"] = chnid, ["host"] = "localhost", ["port"] = port.ToString(), ["feeios"] = 1, ["feeand"] = 1,
                ["adsinstl"] = 0, ["adsrwdvideo"] = 1, ["adsrwdorder"] = "", ["adsinstlorder"] = "", ["datatime"] = "",
            };
        }

        static JObject ServerState(string chnid)
        {
            DateTime now = ServerNow;
            return new JObject
            {
                ["sv_info"] = SvInfo(chnid),
                ["sv_time"] = now.ToString("yyyy-MM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                ["sv_zth"] = (int)TimeZoneInfo.Local.GetUtcOffset(DateTime.Now).TotalHours,
                ["next_normal"] = NextRankRefreshMs().ToString(),
                ["config"] = Config.DeepClone(),
            };
        }

        static string Login(Dictionary<string, string> form)
        {
            JObject user = JObject.Parse(DesDecode(Field(form, "user")));
            Account account = Find(Field(form, "user_id")) ?? FindByThird(Text(user, "third_id"));
            if (account == null)
            {
                account = new Account
                {
                    id = (nextId++).ToString(), nick_name = Text(user, "nickName"), pic_string = Text(user, "picString"),
                    user_name = Text(user, "userName"), pass_word = Text(user, "passWord"), third_id = Text(user, "third_id"),
                    third_id_01 = Text(user, "third_id_01"), third_auth_type = Text(user, "third_auth_type"),
                };
                accounts[account.id] = account;
                Persist();
            }
            JObject answer = ServerState(Field(form, "chnid"));
            answer["user"] = DesEncode(Public(account).ToString(Formatting.None));
            answer["emails"] = DesEncode(MessageList().ToString(Formatting.None));
            answer["allEvt"] = DesEncode(EventList().ToString(Formatting.None));
            answer["joinedEvt"] = DesEncode(JoinedResults(account.id).ToString(Formatting.None));
            answer["isSync"] = false;
            return answer.ToString(Formatting.None);
        }

        // InsertUserData and UpdateUserData: userData = DES(JinxUser JSON {userId, userData, userLanguage})
        static string SaveData(Dictionary<string, string> form, string userData, string refused)
        {
            JObject user = JObject.Parse(DesDecode(userData));
            Account account = Find(Text(user, "userId"));
            if (account == null) return DesEncode(refused);
            account.user_data = Text(user, "userData");
            Persist();
            return DesEncode("1");
        }

        static string SelectUser(Dictionary<string, string> form)
        {
            JObject user = JObject.Parse(DesDecode(Field(form, "user")));
            string name = Text(user, "userName"), password = Text(user, "passWord");
            Account account = name != "" && password != ""
                ? accounts.Values.FirstOrDefault(a => a.user_name == name && a.pass_word == password)
                : FindByThird(Text(user, "third_id")) ?? FindByThird(Text(user, "third_id_01"));
            return account == null ? "{\"code\":\"fails\"}"
                : DesEncode(new JObject { ["user"] = Public(account) }.ToString(Formatting.None));
        }

        // "1": the user name or third-party id is another account's; "0": free
        static string CheckUser(Dictionary<string, string> form)
        {
            JObject user = JObject.Parse(DesDecode(Field(form, "user")));
            string id = Text(user, "id"), name = Text(user, "userName");
            Account owner = (name == "" ? null : accounts.Values.FirstOrDefault(a => a.user_name == name))
                ?? FindByThird(Text(user, "third_id")) ?? FindByThird(Text(user, "third_id_01"));
            return DesEncode(owner != null && owner.id != id ? "1" : "0");
        }

        static string UpdateUserInfo(Dictionary<string, string> form)
        {
            JObject user = JObject.Parse(DesDecode(Field(form, "user")));
            Account account = Find(Text(user, "id"));
            if (account == null) return DesEncode("0");
            if (Text(user, "userName") != "")
            {
                account.user_name = Text(user, "userName");
                account.pass_word = Text(user, "passWord");
            }
            if (Text(user, "third_id") != "") account.third_id = Text(user, "third_id");
            if (Text(user, "third_id_01") != "") account.third_id_01 = Text(user, "third_id_01");
            if (Text(user, "third_auth_type") != "") account.third_auth_type = Text(user, "third_auth_type");
            if (Text(user, "nickName") != "") account.nick_name = Text(user, "nickName");
            if (Text(user, "picString") != "") account.pic_string = Text(user, "picString");
            Persist();
            return DesEncode("1");
        }

        // 1: changed; 2: the nickname is another account's
        static string UpdateUserPic(Dictionary<string, string> form)
        {
            JObject user = JObject.Parse(DesDecode(Field(form, "user")));
            Account account = Find(Text(user, "id"));
            if (account == null) return DesEncode("0");
            string nick = Text(user, "nickName");
            if (nick != "" && accounts.Values.Any(a => a != account && a.nick_name == nick)) return DesEncode("2");
            if (nick != "") account.nick_name = nick;
            if (Text(user, "picString") != "") account.pic_string = Text(user, "picString");
            Persist();
            return DesEncode("1");
        }

        // HttpRCode: 0 already bound to it, 1 bound, 2 no such user, 3 the id is another user's, 5 bound to another id
        static string BindThird(Account account, string thirdId, string authType)
        {
            if (account == null) return "2";
            if (accounts.Values.Any(a => a != account && (a.third_id == thirdId || a.third_id_01 == thirdId))) return "3";
            if (account.third_id == thirdId || account.third_id_01 == thirdId) return "0";
            if (account.third_id != "") return "5";
            account.third_id = thirdId;
            account.third_auth_type = authType;
            Persist();
            return "1";
        }

        // status 1: payload.cdkey_content "Name,count;..."; 2: no such user; 3: already redeemed by this user; 0: unknown code
        static string RedeemCdKey(Account account, string code)
        {
            if (account == null) return "{\"status\":2}";
            string content;
            if (!cdKeys.TryGetValue(code, out content)) return "{\"status\":0}";
            if (!redeemed.Add(code + "\n" + account.id)) return "{\"status\":3}";
            return new JObject { ["status"] = 1, ["payload"] = new JObject { ["cdkey_content"] = content } }.ToString(Formatting.None);
        }

        static Account Find(string id)
        {
            Account account;
            return id != null && accounts.TryGetValue(id, out account) ? account : null;
        }

        static Account FindByThird(string thirdId)
        {
            return string.IsNullOrEmpty(thirdId) ? null : accounts.Values.FirstOrDefault(a => a.third_id == thirdId || a.third_id_01 == thirdId);
        }

        static JObject Public(Account account)
        {
            JObject row = JObject.FromObject(account);
            row.Remove("pass_word");
            return row;
        }

        static string Text(JObject o, string name)
        {
            JToken token = o[name];
            return token == null || token.Type == JTokenType.Null ? "" : token.ToString();
        }
    }
}
