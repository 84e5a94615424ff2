/*
 * Supplies the platform call for AbsLocalScore: DoReport sends currentScore.Value to the boards in
 * boardIds via Social.ReportScore and passes the result to callback.
 */
using System;
using UnityEngine;

namespace BrireRel.GameCenter
{
    /// <summary>
    /// 排行榜上报器：把设定的分数报给平台的排行榜（UnityEngine.Social）
    /// </summary>
    public class SocialLocalScore : AbsLocalScore
    {
        public SocialLocalScore(string id, LocalScoreType localScoreType)
            : base(id, localScoreType)
        {
        }

        protected override void DoReport(Action<bool> callback)
        {
            Social.ReportScore(this.currentScore.Value, this.boardIds, callback);
        }
    }
}
