/*
 * Loads the "YueKaConfig" table when the service initialises, turns each data row into a
 * YueKaConfig and indexes it by its stored id. Ids and most numbers are stored only after
 * configMiYao, a key drawn at random on each load, is appended and the result is passed through
 * BoJiBan. The Ui-prefixed fields keep the plain parsed integers for display. Rows whose State is
 * YueKa or JiKa are also kept as the configs returned by the parameterless getters, and the id
 * lookup returns null for unknown ids.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using BrireRel;

/// <summary>
/// One table row. Each reward or count is held twice: as a BoJiBan string that includes
/// configMiYao, and as a plain Ui integer parsed from the same column.
/// </summary>
public class YueKaConfig
{
    public YueKaState State;
    public string YueKaId;
    public string YueKaZhiFuId;
    public string YueKaFirstZhiFuId;
    public string LingQuCiShu;
    public int UiLingQuCiShu;
    public string JianGeDays;
    public int UiJianGeDays;
    public string LiKeJiangLi;
    public string LiKeHDJiangLi;
    public int UiLiKeJiangLi;
    public int UiLiKeHDJiangLi;
    public string MeiRiJiangLi;
    public string MeiRiHDJiangLi;
    public int UiMeiRiJiangLi;
    public int UiMeiRiHDJiangLi;
    public string Title;
}

public class YueKaConfigService : SingleTon<YueKaConfigService>
{
    /// <summary>
    /// Built from Random.Range(0, 65535), whose int upper bound is exclusive, so the number is 0 to
    /// 65534. It is appended to values before they are stored, so readers must remove it after
    /// reading a value back.
    /// </summary>
    private string configMiYao;

    private string yueKaRefreshDays;
    private YueKaConfig YueKaConfig;
    private YueKaConfig JiKaConfig;
    private Dictionary<string, YueKaConfig> dicYueKaConfigs;

    public override void OnInitService()
    {
        InitYueKaConfig();
    }

    private void InitYueKaConfig()
    {
        configMiYao = UnityEngine.Random.Range(0, 65535).BoJiBan();

        // The 30 is a literal followed by configMiYao. It is not read from the table.
        yueKaRefreshDays = string.Format("{0}{1}", 30, configMiYao).BoJiBan();

        dicYueKaConfigs = new Dictionary<string, YueKaConfig>();
        string _yuekaConfig = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("YueKaConfig", true);
        string[] _yuekaConfigArray = _yuekaConfig.Split('\n');
        // Index 0 is skipped. The first blank line ends parsing, so rows after it are never
        // loaded.
        for (int i = 1; i < _yuekaConfigArray.Length; i++)
        {
            if (_yuekaConfigArray[i].Trim().Length == 0)
            {
                break;
            }
            string[] conf = _yuekaConfigArray[i].Split(new char[] { '\t', ' ' });
            // Columns are then read strictly in order through z: state, id, pay id, first-pay id,
            // six integers, title. A row with fewer than eleven entries throws
            // IndexOutOfRangeException.
            conf = DeleteStringBlank.DeleteBlank(conf);
            int z = 0;
            YueKaConfig _yuekaConfig1 = new YueKaConfig();
            // YueKaState.None is passed as the fallback value for the state column.
            _yuekaConfig1.State = EnumGetter<YueKaState>.GetEnum(conf[z++], YueKaState.None);
            _yuekaConfig1.YueKaId = (conf[z++] + configMiYao).BoJiBan();
            _yuekaConfig1.YueKaZhiFuId = (conf[z++] + configMiYao).BoJiBan();
            _yuekaConfig1.YueKaFirstZhiFuId = (conf[z++] + configMiYao).BoJiBan();
            
            int _temp = IntTool.Parse(conf[z++]);
            _yuekaConfig1.LingQuCiShu = string.Format("{0}{1}", _temp, configMiYao).BoJiBan();
            _yuekaConfig1.UiLingQuCiShu = _temp;

            _temp = IntTool.Parse(conf[z++]);
            _yuekaConfig1.JianGeDays = string.Format("{0}{1}", _temp, configMiYao).BoJiBan();
            _yuekaConfig1.UiJianGeDays = _temp;

            _temp = IntTool.Parse(conf[z++]);
            _yuekaConfig1.LiKeJiangLi = string.Format("{0}{1}", _temp, configMiYao).BoJiBan();
            _yuekaConfig1.UiLiKeJiangLi = _temp;

            _temp = IntTool.Parse(conf[z++]);
            _yuekaConfig1.LiKeHDJiangLi = string.Format("{0}{1}", _temp, configMiYao).BoJiBan();
            _yuekaConfig1.UiLiKeHDJiangLi = _temp;

            _temp = IntTool.Parse(conf[z++]);
            _yuekaConfig1.MeiRiJiangLi = string.Format("{0}{1}", _temp, configMiYao).BoJiBan();
            _yuekaConfig1.UiMeiRiJiangLi = _temp;

            _temp = IntTool.Parse(conf[z++]);
            _yuekaConfig1.MeiRiHDJiangLi = string.Format("{0}{1}", _temp, configMiYao).BoJiBan();
            _yuekaConfig1.UiMeiRiHDJiangLi = _temp;

            _yuekaConfig1.Title = conf[z++];

            // Dictionary.Add throws on a duplicate key. Because the key is the BoJiBan form,
            // callers must build ids the same way with the same configMiYao.
            dicYueKaConfigs.Add(_yuekaConfig1.YueKaId, _yuekaConfig1);
            // When several rows share YueKa or JiKa, the last such row is the one kept.
            switch(_yuekaConfig1.State)
            {
                case YueKaState.YueKa:
                    YueKaConfig = _yuekaConfig1;
                    break;
                case YueKaState.JiKa:
                    JiKaConfig = _yuekaConfig1;
                    break;
                default:
                    break;
            }
        }
    }

    public string GetYueKaRefreshDays()
    {
        return yueKaRefreshDays;
    }

    public string GetConfigMiYao()
    {
        return configMiYao;
    }

    public YueKaConfig GetYueKaConfig()
    {
        return YueKaConfig;
    }

    public YueKaConfig GetJiKaConfig()
    {
        return JiKaConfig;
    }

    /// <summary>
    /// An unknown id returns null. A null id makes TryGetValue throw ArgumentNullException.
    /// </summary>
    public YueKaConfig GetYueKaConfig(string yueKaId)
    {
        if(dicYueKaConfigs.TryGetValue(yueKaId, out YueKaConfig _yueKa))
        {
            return _yueKa;
        }
        return null;
    }
}
