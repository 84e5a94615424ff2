/*
 * Extends IRenWuService with two parallel daily-task lines, QuWei and PingGan. Each line has an
 * int progress value with a getter and setter, a claimed-today reward flag, a today's task getter,
 * its own refresh and an is-refreshed check. RefreshTodayDailyTask and a weapon unlock check sit
 * beside them.
 */
using Newtonsoft.Json.Linq;

public interface JinxDailyTaskService : IRenWuService
{
    void CheskIsUnlockDailyTaskWeapon();

    int GetCurQuWeiJindu();

    void SetCurQuWeiJindu(int jindu);

    int GetCurPingGanJindu();

    void SetCurPingGanJindu(int jindu);

    bool ISGetToadyPingGanReward();

    void SetISGetToadyPingGanReward(bool ISGet);

    bool ISGetToadyQuWeiReward();

    void SetISGetToadyQuWeiReward(bool ISGet);

    JinxDailyTask GetTodayQuWeiTask();

    JinxDailyTask GetTodayPingGanTask();

    void RefreshTodayQuWeiDailyTask();

    void RefreshTodayPingGanDailyTask();

    void RefreshTodayDailyTask();

    bool TodayPingGanDailyTaskIsRefresh();

    bool TodayQuWeiDailyTaskIsRefresh();
}
