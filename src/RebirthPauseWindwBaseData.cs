/*
 * Data-only classes for pause and rebirth windows: each level of inheritance adds fields,
 * CurRebirthTimes is held as a string, and both deeper subclasses add their own HuoBiICONName.
 */
using DG.Tweening;
using UnityEngine;

public class RebirthPauseWindwBaseData
{
    public string CurPlayModelName;
    public int CurLevelNumab;
    public float LevelJinDU;
    public string JinDuEndICONName;
    public AtlasTypes JinDuEndICONTujiName;
    public int JinDuEndHuoBiCount ;
}

public class RebirthWindwBaseData : RebirthPauseWindwBaseData
{
    public string CurRebirthTimes;
}

public class RebirthDaBaWindwBaseData : RebirthWindwBaseData
{
    public string HuoBiICONName;
}

public class RebirthDaoJiShiModeWindwBaseData : RebirthWindwBaseData
{
    public string HuoBiICONName;

}
