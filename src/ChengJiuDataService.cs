/*
 * Answers an achievement progress query for each task target type, returning every value as a
 * string. Most counts are read live from the role, weapon, equipment, currency, statistics and
 * box-opening services, which are re-resolved from the shared service factory on every access.
 * Some service results are returned as given, while integer results pass through
 * FaLaoHuHang.JiaFaLao first. Any type without a dedicated case is read from a stored counter in
 * ChengJiuCunDataService, which is also the only place the accumulate and max-refresh calls write
 * to.
 */
using System;
using UnityEngine;

public class ChengJiuDataService
{
    /// <summary>
    /// Holds the persisted counters, and is the only state this class owns; the service properties
    /// below hold nothing between calls.
    /// </summary>
    private ChengJiuCunDataService curChengJiuCunDataService = new ChengJiuCunDataService();
    /// <summary>
    /// Expression-bodied, so each read asks the factory again instead of caching the service.
    /// </summary>
    GameStatisticsService gameStatisticsService => JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService();
    ZuoLuoManager zuoLuoService => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    ShanZhiManager shanZhiService => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
    HuoBiDataService HuoBiDataService => JinxServiceFactory.SharedJinxServiceFactory().GetHuoBiDataService();
    GameLevelModeStatisticsService levelModeService => GameLevelModeStatisticsServiceImpl.SharedGameStatisticsService();
    RoleService roleService => JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
    /// <summary>
    /// The result format depends on the branch: service methods that already return strings are
    /// passed straight back, and integer values are wrapped by FaLaoHuHang.JiaFaLao.
    /// </summary>
    public string GetAllChengJiuCount(RenWuTargetType targetType)
    {
        switch (targetType)
        {
            case RenWuTargetType.RoleLevel:
                return FaLaoHuHang.JiaFaLao(roleService.GetMaxLevel());
            case RenWuTargetType.OwnWeapon:
                return zuoLuoService.GetOwnAllWeaponCount();
            case RenWuTargetType.OwerCWeapon:
                return zuoLuoService.GetOwnWeaponCount(ItemPinJie.C);
            case RenWuTargetType.OwerBWeapon:
                return zuoLuoService.GetOwnWeaponCount(ItemPinJie.B);
            case RenWuTargetType.OwerAWeapon:
                return zuoLuoService.GetOwnWeaponCount(ItemPinJie.A);
            case RenWuTargetType.OwerSWeapon:
                return zuoLuoService.GetOwnWeaponCount(ItemPinJie.S);
            case RenWuTargetType.OwerSSWeapon:
                return zuoLuoService.GetOwnWeaponCount(ItemPinJie.SS);
            case RenWuTargetType.OwnEquipment:
                return shanZhiService.OwnZBPartCount;
            case RenWuTargetType.OwnEquipmentSet:
                return shanZhiService.OwnSetCoun;
            case RenWuTargetType.OwnHair:
                return shanZhiService.OwnFXCount;
            case RenWuTargetType.LeiJiGetCoin:
                return FaLaoHuHang.JiaFaLao(HuoBiDataService.GetUserTotalGetCoin());
            case RenWuTargetType.LeiJiCostCoin:
                return FaLaoHuHang.JiaFaLao(HuoBiDataService.GetUserTotalCostCoin());
            case RenWuTargetType.LeiJiGetDiamond:
                return FaLaoHuHang.JiaFaLao(HuoBiDataService.GetUserTotalGetDiamond());
            case RenWuTargetType.LeiJiCostDiamond:
                return FaLaoHuHang.JiaFaLao(HuoBiDataService.GetUserTotalCostDiamond());
            case RenWuTargetType.OwerWeaponBorkenCount:
                return FaLaoHuHang.JiaFaLao(zuoLuoService.SuoLongCount);
            case RenWuTargetType.ScoreMultiplier:
                // The multiplier is scaled to an integer percentage, and Convert.ToInt32 rounds
                // rather than truncates, so 1.5 becomes 150 and 1.234 becomes 123.
                return FaLaoHuHang.JiaFaLao(Convert.ToInt32(gameStatisticsService.GetScoreMultiplierWithGameStart() * 100));
            case RenWuTargetType.OwnSkin:
                // Counts the skins owned for the default character only, not across all
                // characters.
                return FaLaoHuHang.JiaFaLao(roleService.GetUIOwnLuFeiCount(roleService.GetdefaultCharacterId()));
            case RenWuTargetType.OpenCBox:
                return FaLaoHuHang.JiaFaLao(FlurryStatisticsGame.GetUserTotalOpenBoxCount(BlindBoxLevel.C));
            case RenWuTargetType.OpenBBox:
                return FaLaoHuHang.JiaFaLao(FlurryStatisticsGame.GetUserTotalOpenBoxCount(BlindBoxLevel.B));
            case RenWuTargetType.OpenABox:
                return FaLaoHuHang.JiaFaLao(FlurryStatisticsGame.GetUserTotalOpenBoxCount(BlindBoxLevel.A));
            case RenWuTargetType.OpenSBox:
                return FaLaoHuHang.JiaFaLao(FlurryStatisticsGame.GetUserTotalOpenBoxCount(BlindBoxLevel.S));
            case RenWuTargetType.AllWeaponTotalATK:
                return zuoLuoService.GetZuoLuoTotalAtkWithoutSuoLong();
            case RenWuTargetType.WeaponMaxAtk:
                return FaLaoHuHang.JiaFaLao(zuoLuoService.GetOwnMaxLevelZuoLuoMeiLi());
            
            default:
                // Any target type not listed above falls back to the stored counter, so a new type
                // added here must be recorded through AddLeiJiCount or RefreshMaxValue.
                return curChengJiuCunDataService.GetChengJiuJiShuCount(targetType);
        }
    }

    /// <summary>
    /// Only CompleteDarkLevel is evaluated, and every other target type returns false regardless of
    /// DataPargrm.
    /// </summary>
    public bool GetisCompleteOrOwern(RenWuTargetType targetType, string DataPargrm)
    {
        bool isOwen = false;
        if (targetType == RenWuTargetType.CompleteDarkLevel)
        {
            // DataPargrm is turned into the dark-mode level index with FaLaoHuHang.JieFaLaoZheng
            // before the lookup.
            int levelMode = FaLaoHuHang.JieFaLaoZheng(DataPargrm);
            isOwen = levelModeService.GetDarkModeLevelisCompelet(levelMode);
        }

        return isOwen;
    }
    /// <summary>
    /// Delegates to the stored counters, and is the write path for the values read back in the
    /// default branch above.
    /// </summary>
    public void AddLeiJiCount(RenWuTargetType targetType, string AddValue)
    {
        curChengJiuCunDataService.AddLeiJiCount(targetType, AddValue);
    }

    /// <summary>
    /// Also writes to the stored counters, which hold a maximum value rather than a running total.
    /// </summary>
    public void RefreshMaxValue(RenWuTargetType targetType, string maxValue)
    {
        curChengJiuCunDataService.RefreshMaxValue(targetType, maxValue);
    }
}
