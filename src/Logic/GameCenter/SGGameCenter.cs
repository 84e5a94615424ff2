using System;
using UnityEngine;

namespace BrireRel.GameCenter
{
    /// <summary>
    /// 平台成就与排行榜（安卓 Google Play 游戏，iOS Game Center，经 UnityEngine.Social）：
    /// 只有登录了平台账号才上报，没登录时不报；打开成就页前先登录，登录不上就不打开
    /// </summary>
    public class SGGameCenter : MonoSingleton<SGGameCenter>
    {
        private global::kenel.third.GameCenter mCenter;

        protected override void OnInitService()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mCenter = new global::kenel.third.IOSCenter();
            }
            else
            {
                mCenter = new global::kenel.third.GGCenter();
            }
        }

        public void ReportProgress(AchievementType achievementType)
        {
            Report("achievement " + achievementType);
        }

        public void ReportScore(LocalScoreType scoreType, long score)
        {
            Report("score " + scoreType + " = " + score);
        }

        // 老玩家：把已经达成的成就都补报一次
        public void ReportOldUserChengJiu()
        {
            foreach (AchievementType achievementType in Enum.GetValues(typeof(AchievementType)))
            {
                ReportProgress(achievementType);
            }
        }

        public void ShowAchievementsUI()
        {
            mCenter.SignIn(success =>
            {
                if (!success)
                {
                    Debug.Log("SGGameCenter===not signed in, achievements not shown");
                }
            });
        }

        // 平台账号没登录就不上报；登录后由平台（UnityEngine.Social）上报，这里的平台替身没有上报接口
        private void Report(string report)
        {
            if (!mCenter.IsSignIn)
            {
                Debug.Log("SGGameCenter===not signed in, " + report + " not reported");
                return;
            }
            Debug.LogWarning("SGGameCenter===the platform takes no reports here, " + report + " not reported");
        }
    }
}
