/*
 * Base for achievement reporters that turns the player's progress toward a target into a
 * percentage and declines to report when that progress is zero. Progress is computed afresh on
 * every read of percent. It queries shared services from JinxServiceFactory and the game
 * statistics service, and the achievement type given at construction picks the source. StartReport
 * gates the base reporter on that value, so subclasses report only achievements with some
 * progress.
 */
using System;
namespace BrireRel.GameCenter
{

    /// <summary>
    /// 上报器
    /// </summary>
    public abstract class AbsAchievement : AbsReporter
	{
		protected string id;
		/// <summary>
		/// The target is kept as a string and decoded with FaLaoHuHang.JieFaLaoZheng each time
		/// percent is read.
		/// </summary>
		protected string targetCount;
		protected AchievementType achievementType;

		protected AbsAchievement(string id, AchievementType achievementType, string targetCount)
		{
			this.id = id;
			this.achievementType = achievementType;
			this.targetCount = targetCount;
		}


		/// <summary>
		/// Fetched from the shared factory on every access rather than cached, so it always follows
		/// whichever service is current.
		/// </summary>
		protected ChengJiuDataService CurChengJiuDataService
		{
			get
			{
				return JinxServiceFactory.SharedJinxServiceFactory().GetCurChengJiuService();
			}
		}
		public AchievementType AchievementType
		{
			get
			{
				return achievementType;
			}
		}

        /// <summary>
        /// The result runs up to 100. Count-based types divide the decoded count by the target,
        /// clamp at 1 and scale by 100. For example, 3 owned weapons against a target of 4 gives
        /// 0.75 and then 75. Any exception is logged and the result is 0.
        /// </summary>
        protected double percent
        {
            get
            {
                try
                {
                    double percent = 0;
                    var targetint = FaLaoHuHang.JieFaLaoZheng(targetCount);
                    switch(this.AchievementType)
                    {
                        case AchievementType.OwnWeapon:
                            {
                                    percent = (double)(FaLaoHuHang.JieFaLaoZheng(
                                          this.CurChengJiuDataService.GetAllChengJiuCount(RenWuTargetType.OwnWeapon)))
                                  / (double)(targetint);
                            }
                            break;
                        case AchievementType.OwnEquipment:
                            {

                                    percent = (double)(FaLaoHuHang.JieFaLaoZheng(
                                          this.CurChengJiuDataService.GetAllChengJiuCount(RenWuTargetType.OwnEquipmentSet)))
                                  / (double)(targetint);
                            }
                            break;
                        case AchievementType.OwnHair:
                            {

                                    percent = (double)(FaLaoHuHang.JieFaLaoZheng(
                                          this.CurChengJiuDataService.GetAllChengJiuCount(RenWuTargetType.OwnHair)))
                                  / (double)(targetint);
                            }
                            break;
                        case AchievementType.ScoreMultiplier:
                            {

                                    percent = (double)(FaLaoHuHang.JieFaLaoZheng(
                                          this.CurChengJiuDataService.GetAllChengJiuCount(RenWuTargetType.ScoreMultiplier)))
                                  / (double)(targetint);
                            }
                            break;
                        // Badge progress is all or nothing: 1 when the current LeiLi data's Level
                        // has reached the target, otherwise 0. Missing LeiLi data leaves the value
                        // at 0.
                        case AchievementType.CompleteHuiZhang:
                            {
                                LeiLiConfigData leiLiConfigData = JinxServiceFactory.SharedJinxServiceFactory()
                                        .GetLeiLiDataManager().GetCurLeiLiData();
                                if (leiLiConfigData!=null)
                                {
                                    int huizhangnum;
                                    if (targetint > leiLiConfigData.Level)
                                    {
                                        huizhangnum = 0;
                                    }
                                    else
                                    {
                                        huizhangnum = 1;
                                    }
                                    percent =huizhangnum;
                                }
                            }
                            break;
                        // Also all or nothing: 1 only when the dark-mode level numbered by the
                        // target is complete.
                        case AchievementType.CompleteDarkLevel:
                            {
                                if (GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService()
                                       .GetDarkModeLevelisCompelet(targetint))
                                {
                                    percent = 1;
                                }
                            }
                            break;
                    }
                    // The clamp makes counts past the target, such as 6 of 4, report 100 rather
                    // than 150.
                    if (percent > 1)
                    {
                        percent = 1;
                    }
                    percent = percent * 100;
                    return percent;
                }
                catch (Exception ex)
                {
                    UnityEngine.Debug.LogError("error ===" + ex.Message);
                }
                return 0;
            }
        }

        /// <summary>
        /// Returns false without calling the base when progress is exactly 0. This covers types
        /// with no case above, missing LeiLi data and caught exceptions.
        /// </summary>
        public override bool StartReport()
        {
            if (this.percent == 0)
            {
                return false;
            }
            return base.StartReport();
        }
    }
}
