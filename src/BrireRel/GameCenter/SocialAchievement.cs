/*
 * Supplies the platform call for AbsAchievement: DoReport sends this achievement's id and percent
 * through Social.ReportProgress and passes the result to callback.
 */
using System;
using UnityEngine;

namespace BrireRel.GameCenter
{
    /// <summary>
    /// 成就上报器：把成就的完成百分比报给平台（UnityEngine.Social）
    /// </summary>
    public class SocialAchievement : AbsAchievement
    {
        public SocialAchievement(string id, AchievementType achievementType, string targetCount)
            : base(id, achievementType, targetCount)
        {
        }

        protected override void DoReport(Action<bool> callback)
        {
            Social.ReportProgress(this.id, this.percent, callback);
        }
    }
}
