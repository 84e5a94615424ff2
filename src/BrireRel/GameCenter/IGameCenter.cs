/*
 * Abstracts a game-center platform: Authenticate reports success plus a message string through its
 * callback, and the Init methods build the achievement and local-score configuration maps.
 */
using System;
using System.Collections.Generic;

namespace BrireRel.GameCenter
{
	public interface IGameCenter
	{
		bool authenticated { get; }

		void Authenticate(Action<bool, string> callback);

		void ShowAchievementsUI();

		void ShowLeaderboardUI();

		/// <summary>
		/// Nested lookup: channel, then achievement type, then that type's achievements.
		/// </summary>
		IDictionary<SunnyChannel, IDictionary<AchievementType, IList<AbsAchievement>>> InitSGAchievementConfig();

		IDictionary<LocalScoreType, IList<AbsLocalScore>> InitSGLocalScoreConfig();
	}
}
