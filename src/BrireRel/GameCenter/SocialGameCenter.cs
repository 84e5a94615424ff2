/*
 * Adapts a kenel.third.GameCenter sign-in object to IGameCenter. The sign-in state and sign-in go
 * through the wrapped object, while the achievement and leaderboard pages open through
 * UnityEngine.Social. The two factory overrides make AbsGameCenter build Social-based reporters,
 * so every configured achievement and score reports through Social.
 */
using System;
using UnityEngine;

namespace BrireRel.GameCenter
{
    /// <summary>
    /// 平台成就与排行榜（安卓 Google Play 游戏，iOS Game Center）：经平台账号登录（kenel.third.GameCenter）和 UnityEngine.Social 上报、打开页面
    /// </summary>
    public class SocialGameCenter : AbsGameCenter, IGameCenter
    {
        private global::kenel.third.GameCenter mCenter;

        public SocialGameCenter(global::kenel.third.GameCenter center)
        {
            this.mCenter = center;
        }

        public bool authenticated
        {
            get
            {
                return this.mCenter.IsSignIn;
            }
        }

        // 登录成功时回调平台账号 id
        public void Authenticate(Action<bool, string> callback)
        {
            // callback may be null. On failure it gets a null id; on success it gets mCenter.m_uid
            // as read at that moment.
            this.mCenter.SignIn(success => callback?.Invoke(success, success ? this.mCenter.m_uid : null));
        }

        public void ShowAchievementsUI()
        {
            Social.ShowAchievementsUI();
        }

        public void ShowLeaderboardUI()
        {
            Social.ShowLeaderboardUI();
        }

        protected override AbsAchievement CreateAchievement(string id, AchievementType achievementType, string targetCount)
        {
            return new SocialAchievement(id, achievementType, targetCount);
        }

        protected override AbsLocalScore CreateLocalScore(string id, LocalScoreType localScoreType)
        {
            return new SocialLocalScore(id, localScoreType);
        }
    }
}
