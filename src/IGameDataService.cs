/*
 * Declares lookups for game tuning values: card, tail and pet levels, costs, score multipliers,
 * skill values, purchase probability tables, skill names and tip strings. Every member is a Get
 * call keyed by plain ints, or by nothing for the tables, counts and tips.
 */
using System.Collections.Generic;

public interface IGameDataService
{
    int GetTopLevelForStar(int currentStar);
    int GetStartLevelForStar(int topStar);
    int GetStartStarForStar(int topStar);
    int GetExpOfFeedCard(int topStar, int cardLevel);
    /// <summary>
    /// The parameter is spelled topstar here but topStar elsewhere, so named arguments must match
    /// this lowercase spelling.
    /// </summary>
    float GetCardScoreMultiplier(int topstar, int level, int characterId);
    int GetExpForNextCardLevel(int topStar, int cardLevel);
    int GetCostOfFeedCard(int topStar, int cardLevel);
    float GetCardSkillValue(int cardLevel, int star, int characterId, int skillId);
    float GetCardSkillTopValueMax(int skillId);
    float[] GetBuyCardCoinProbability();
    float[] GetBuyCardFiveCoinProbability();
    float[] GetBuyCardDiamondProbability();
    float[] GetBuyCardFiveDiamondProbability();

    //大角
    float GetTailSkillValue(int tailId, int tailLevel, int skillId);
    float GetTailSkillTopValue(int tailId, int skillId);
    float GetTailSkillTopValueMax(int skillId);
    float GetTailScoreMultiplyValue(int topLevel, int tailLevel);
    int GetCostForNextTailLevel(int topLevel, int tailLevel);
    /// <summary>
    /// Pairs with GetCostForNextTailLevel on the same two arguments: that call gives the amount and
    /// this one gives the cost type as a string.
    /// </summary>
    string GetCostTypeForNextTailLevel(int topLevel, int tailLevel);
    //宠物
    float GetPetScoreMultiplier(int quality, int level);
    int GetPetTopLevelForQuality(int currentQuality);
    int GetCostOfUpgradePet(int quality, int level);
    /// <summary>
    /// Pairs with GetCostOfUpgradePet on the same quality and level, giving the cost type as a
    /// string.
    /// </summary>
    string GetCostTypeOfUpgradePet(int quality, int level);
    float[] GetBuyPetCoinProbability();
    float[] GetBuyPetDiamondProbability();

    //技能数量
    int GetSkillCount();
    string GetSkillName(int skillId);
    //提示数据
    IList<string> GetTipsData();
}
