// Stand-in for the game's servers, part 3: server time (JinxServerTimeServiceImpl), the system mail (GameGate's login,
// JinxMessageServiceImpl: GetAllMsgInfoServlet) that a test posts, the ranked events
// (JinxEventServiceImpl: /Jinx/EventServlet/*, QuaviRia cmd 30001), the weekly leaderboard (JinXHomePageRankUIManager:
// UpdateScore, GetRankList) that holds the scores submitted this week, the boss-kill counter (QuaviRia 10008/10009),
// the payment records (statistics upload of a paid transaction, getUserPayInfoServlet for repeats) and the statistics
// uploads, which are accepted. The server's clock is this machine's; the weekly ranking refreshes on Monday 00:00.

namespace JinxServer
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using Newtonsoft.Json;
    using Newtonsoft.Json.Linq;

    public static partial class JinxServerStandIn
    {
        static List<JObject> events, messages;
        static List<JObject> eventResults;
        static Dictionary<string, JObject> weekRank;
        static DateTime rankWeekEnd;
        static HashSet<string> paidTransactions;
        static int nextResultId, killBossCount;

        internal static void AddEvent(JObject jinxEventInfo) { lock (state) { events.Add(jinxEventInfo); } }

        // MsgInfo JSON; user_id "0" is mail to everyone, else the ids it goes to ("10000000,10000004")
        internal static void AddMessage(JObject msgInfo) { lock (state) { messages.Add(msgInfo); } }

        static void ResetGame()
        {
            events = new List<JObject>();
            messages = new List<JObject>();
            eventResults = new List<JObject>();
            weekRank = new Dictionary<string, JObject>();
            paidTransactions = new HashSet<string>();
            nextResultId = 1;
            killBossCount = 0;
        }

        static DateTime ServerNow { get { return DateTime.Now + ClockOffset; } }

        static long NowMs() { return DateTimeOffset.UtcNow.Add(ClockOffset).ToUnixTimeMilliseconds(); }

        static DateTime NextRankRefresh()
        {
            DateTime now = ServerNow;
            int days = ((int)DayOfWeek.Monday - (int)now.DayOfWeek + 7) % 7;
            return now.Date.AddDays(days == 0 ? 7 : days);
        }

        // milliseconds from 1970 in local time, as UnbiasedTime.ToSvTime reads them back
        static long NextRankRefreshMs()
        {
            return (NextRankRefresh().Ticks - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).ToLocalTime().Ticks) / TimeSpan.TicksPerMillisecond;
        }

        static string Success(bool done) { return done ? "{\"isSucesse\":\"true\"}" : "{\"isSucesse\":\"false\"}"; }

        static JObject Indexed(string prefix, IEnumerable<JObject> rows)
        {
            var list = new JObject();
            int index = 0;
            foreach (JObject row in rows) list[prefix + index++] = row.DeepClone();
            list["index"] = index;
            return list;
        }

        static JObject EventList() { return Indexed("event", events); }

        static JObject MessageList() { return Indexed("msg", messages); }

        static JObject JoinedResults(string userId) { return Indexed("eventResult", eventResults.Where(r => (string)r["user_id"] == userId)); }

        static JObject ResultOf(int eventId, string userId)
        {
            return eventResults.FirstOrDefault(r => (int)r["event_id"] == eventId && (string)r["user_id"] == userId);
        }

        static JObject EventRank(int eventId)
        {
            return Indexed("eventResult", eventResults.Where(r => (int)r["event_id"] == eventId).OrderByDescending(r => (int)r["result"]));
        }

        // EventResult JSON: the best result of each player in each event is kept
        static string SaveEventResult(Dictionary<string, string> form)
        {
            JObject result = JObject.Parse(Field(form, "EventResult"));
            int eventId = (int)result["event_id"];
            string userId = (string)result["user_id"];
            if (Find(userId) == null || !events.Any(e => (int)e["id"] == eventId)) return Success(false);
            JObject old = ResultOf(eventId, userId);
            result["id"] = old == null ? nextResultId++ : (int)old["id"];
            result["upscore_times"] = old == null ? 1 : (int)old["upscore_times"] + 1;
            if (old != null)
            {
                result["result"] = Math.Max((int)result["result"], (int)old["result"]);
                eventResults.Remove(old);
            }
            eventResults.Add(result);
            return Success(true);
        }

        static string UpdateScore(Dictionary<string, string> form)
        {
            JObject score = JObject.Parse(Field(form, "updateScore"));
            Account account = Find((string)score["id"]);
            if (account == null) return "{\"code\":\"fails\"}";
            JObject entry = RankEntry(account.id);
            entry["highest_score"] = Math.Max((int)entry["highest_score"], (int)score["currenScore"]);
            entry["exts"] = Text(score, "exts");
            weekRank[account.id] = entry;
            return new JObject { ["update_score_result"] = RankResult(account.id) }.ToString(Formatting.None);
        }

        static JObject RankEntry(string userId)
        {
            if (ServerNow >= rankWeekEnd)
            {
                weekRank.Clear();
                rankWeekEnd = NextRankRefresh();
            }
            JObject entry;
            if (!weekRank.TryGetValue(userId, out entry)) entry = new JObject { ["player_id"] = userId, ["highest_score"] = 0, ["exts"] = "" };
            Account account = Find(userId);
            entry["nick_name"] = account == null ? "" : account.nick_name;
            entry["pic_string"] = account == null ? "" : account.pic_string;
            return entry;
        }

        static JObject RankResult(string userId)
        {
            JObject own = RankEntry(userId);
            List<JObject> ranked = weekRank.Values.OrderByDescending(e => (int)e["highest_score"]).ToList();
            return new JObject
            {
                ["jinxRankItemInfoList"] = new JArray(ranked.Select(e => e.DeepClone())),
                ["playerCurrentRank"] = weekRank.ContainsKey(userId) ? ranked.FindIndex(e => (string)e["player_id"] == userId) + 1 : -1,
                ["jinxCurrentUserInfo"] = own.DeepClone(),
                ["cur_top_index"] = 0,
            };
        }

        static string QuaviRia(Dictionary<string, string> form)
        {
            switch (Field(form, "cmd"))
            {
                case "10008": killBossCount++; return "{\"code\":\"true\"}";
                case "10009": return new JObject { ["val"] = killBossCount }.ToString(Formatting.None);
                case "30001": return JoinedResults(Field(form, "user_id")).ToString(Formatting.None);
                default: return null;
            }
        }

        internal static bool Paid(string transactionId) { lock (state) { return paidTransactions.Contains(transactionId); } }

        // a paid transaction's record (TransId = DES(transaction id)); other uploads (cmd=log) are accepted
        static string Statistics(Dictionary<string, string> form)
        {
            if (form.ContainsKey("TransId")) paidTransactions.Add(DesDecode(Field(form, "TransId")));
            return "";
        }

        // trans_id empty: the transaction was not paid out before
        static string PayInfo(Dictionary<string, string> form)
        {
            string transaction = Field(form, "tran_id");
            return new JObject { ["trans_id"] = paidTransactions.Contains(transaction) ? transaction : "" }.ToString(Formatting.None);
        }
    }
}
