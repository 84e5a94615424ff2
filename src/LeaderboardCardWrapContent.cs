/*
 * Declares a wrap-content list typed for leaderboard card view models, adding nothing to its
 * generic base.
 */
using BrireRel;
using UnityEngine;

public  class LeaderboardCardWrapContent : ListWrapContentBase<LeaderboardCardItemUIViewModel>
{
}
