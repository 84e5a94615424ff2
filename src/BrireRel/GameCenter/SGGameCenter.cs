/*
 * Facade over one IGameCenter, chosen by platform in OnInitService: IOSCenter on iPhone and
 * GGCenter on every other platform. Each report first passes CanReport (signed in). The matching
 * config is then loaded once, and every reporter bound to the type goes through Report.
 * Achievement configs are picked by AppConstant.SunnyChannel, while score configs are used as
 * returned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace BrireRel.GameCenter
{
    /// <summary>
    /// 平台成就与排行榜（安卓 Google Play 游戏，iOS Game Center，经 UnityEngine.Social）：
    /// 只有登录了平台账号才上报，没登录时不报；打开成就页前先登录，登录不上就不打开。
    /// 本渠道的成就（SGAchievementConfig）和排行榜（SGLocalScoreConfig）第一次上报时读表
    /// </summary>
    public class SGGameCenter : MonoSingleton<SGGameCenter>
    {
        private IGameCenter mCenter;
        private IDictionary<AchievementType, IList<AbsAchievement>> mAchievements;
        private IDictionary<LocalScoreType, IList<AbsLocalScore>> mLocalScores;

        /// <summary>
        /// mCenter is set only here. MonoSingleton runs this hook from Awake or before
        /// ShareSingleTon returns, so reach this class through ShareSingleTon.
        /// </summary>
        protected override void OnInitService()
        {
            if (Application.platform == RuntimePlatform.IPhonePlayer)
            {
                mCenter = new SocialGameCenter(new global::kenel.third.IOSCenter());
            }
            else
            {
                mCenter = new SocialGameCenter(new global::kenel.third.GGCenter());
            }
        }

        public void ReportProgress(AchievementType achievementType)
        {
            if (!CanReport("achievement " + achievementType))
            {
                return;
            }
            if (mAchievements == null)
            {
                // A channel missing from the config leaves null. It is replaced with an empty map,
                // so the load is not repeated and reports for that type do nothing.
                mCenter.InitSGAchievementConfig().TryGetValue(AppConstant.SunnyChannel, out mAchievements);
                mAchievements = mAchievements ?? new Dictionary<AchievementType, IList<AbsAchievement>>();
            }
            if (mAchievements.TryGetValue(achievementType, out var achievements))
            {
                foreach (AbsAchievement achievement in achievements)
                {
                    Report(achievement);
                }
            }
        }

        public void ReportScore(LocalScoreType scoreType, long score)
        {
            if (!CanReport("score " + scoreType + " = " + score))
            {
                return;
            }
            if (mLocalScores == null)
            {
                mLocalScores = mCenter.InitSGLocalScoreConfig();
            }
            if (mLocalScores.TryGetValue(scoreType, out var localScores))
            {
                foreach (AbsLocalScore localScore in localScores)
                {
                    // Every board bound to this score type gets the same value before it reports.
                    localScore.SetScore(score);
                    Report(localScore);
                }
            }
        }

        // 老玩家：把已经达成的成就都补报一次
        public void ReportOldUserChengJiu()
        {
            // Each call repeats the sign-in check, so while signed out one log line is written per
            // achievement type.
            foreach (AchievementType achievementType in Enum.GetValues(typeof(AchievementType)))
            {
                ReportProgress(achievementType);
            }
        }

        public void ShowAchievementsUI()
        {
            mCenter.Authenticate((success, userId) =>
            {
                if (success)
                {
                    mCenter.ShowAchievementsUI();
                }
                else
                {
                    Debug.Log("SGGameCenter===not signed in, achievements not shown");
                }
            });
        }

        // 平台账号登录，成功时回调平台账号 id
        public void Authenticate(Action<bool, string> callback)
        {
            mCenter.Authenticate(callback);
        }

        // 平台账号没登录就不上报
        private bool CanReport(string report)
        {
            if (!mCenter.authenticated)
            {
                Debug.Log("SGGameCenter===not signed in, " + report + " not reported");
                return false;
            }
            return true;
        }

        // 上报器正在上报时不重复上报；没有进度的成就不上报
        private void Report(IReporter reporter)
        {
            if (reporter.StartReport())
            {
                reporter.Report();
            }
        }
    }
}
