/*
 * Builds achievement and local-score lookup tables from two text configs that are loaded through
 * the download server and split on tabs and spaces. Each parser skips the first line, stops at the
 * first blank line, and hands each row's fields to an abstract factory method, so a subclass
 * decides which concrete achievement or score object is built. Achievements are grouped by channel
 * and then by type; local scores are grouped by type alone.
 */
using System;
using System.Collections.Generic;
using BrireRel;

namespace BrireRel.GameCenter
{
    public abstract class AbsGameCenter
    {
        protected abstract AbsAchievement CreateAchievement(string id, AchievementType achievementType, string targetCount);

        public IDictionary<SunnyChannel, IDictionary<AchievementType, IList<AbsAchievement>>> InitSGAchievementConfig()
        {
            IDictionary<SunnyChannel, IDictionary<AchievementType, IList<AbsAchievement>>> result =
                new Dictionary<SunnyChannel, IDictionary<AchievementType, IList<AbsAchievement>>>();
            string localPath = "SGAchievementConfig";
            string[] sGAchievementStrings =

                 JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(localPath,
                 true).Split('\n');
            // Starting at 1 skips the first line; the first blank line ends parsing, so any rows
            // after it are ignored.
            for (int i = 1; i < sGAchievementStrings.Length; ++i)
            {
                if (sGAchievementStrings[i].Trim().Length == 0)
                {
                    break;
                }

                // Columns are read in the order channel, id, type and target count by the
                // advancing index; a row that yields fewer than four fields throws
                // IndexOutOfRangeException.
                string[] fields = DeleteStringBlank.DeleteBlank(
                    sGAchievementStrings[i].Split('\t', ' '));
                int index = 0;
                SunnyChannel sunnyChannel = EnumGetter<SunnyChannel>.GetEnum(fields[index++], 0);
                IDictionary<AchievementType, IList<AbsAchievement>> achievementTypeMap;
                if (!result.TryGetValue(sunnyChannel, out achievementTypeMap))
                {
                    achievementTypeMap = new Dictionary<AchievementType, IList<AbsAchievement>>();
                    result.Add(sunnyChannel, achievementTypeMap);
                }
                var id = fields[index++];
                var achievementType = EnumGetter<AchievementType>.GetEnum(fields[index++], 0);
                  var targetCount = FaLaoHuHang.JiaFaLao(fields[index++]);
                AbsAchievement achievement = this.CreateAchievement(id, achievementType, targetCount);
                IList<AbsAchievement> achievements;
                // Grouped by the type the created object reports, not by the parsed value, so the
                // factory's result decides the bucket.
                if (!achievementTypeMap.TryGetValue(achievement.AchievementType, out achievements))
                {
                    achievements = new List<AbsAchievement>();
                    achievementTypeMap.Add(achievement.AchievementType, achievements);
                }
                // Ids are not checked for duplicates; a repeated row adds a second entry.
                achievements.Add(achievement);
            }
            return result;
        }

        protected abstract AbsLocalScore CreateLocalScore(string id, LocalScoreType localScoreType);

        public IDictionary<LocalScoreType, IList<AbsLocalScore>> InitSGLocalScoreConfig()
        {

            IDictionary<LocalScoreType, IList<AbsLocalScore>> result =
               new Dictionary<LocalScoreType, IList<AbsLocalScore>>();
            string localPath = "SGLocalScoreConfig";
            string[] sGLocalScoreConfigStrings =
                 JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load(localPath,
                 true).Split('\n');
            // Same layout rules as the achievement config: the first line is skipped and the first
            // blank line ends reading.
            for (int i = 1; i < sGLocalScoreConfigStrings.Length; ++i)
            {
                if (sGLocalScoreConfigStrings[i].Trim().Length == 0)
                {
                    break;
                }

                string[] fields = DeleteStringBlank.DeleteBlank(
                    sGLocalScoreConfigStrings[i].Split('\t', ' '));
                int index = 0;
                // Columns here are id then type; a row that yields fewer than two fields throws.
                var id = fields[index++];

                var localScoreType = EnumGetter<LocalScoreType>.GetEnum(fields[index++], 0);
                AbsLocalScore localScore = CreateLocalScore(id, localScoreType);
                IList<AbsLocalScore> localScoreTypeList;
                if (!result.TryGetValue(localScore.LocalScoreType, out localScoreTypeList))
                {
                    localScoreTypeList = new List<AbsLocalScore>();
                    result.Add(localScore.LocalScoreType, localScoreTypeList);
                }
                localScoreTypeList.Add(localScore);
            }
            return result;
        }
    }
}
