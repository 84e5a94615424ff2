/*
 * Base for milestone reward progress managers. It holds the reward item list, the score slider and
 * label, the current milestone node, its target and the final target. Subclasses implement
 * InitJinDuManager and RefreshJinDu, and both return whether every reward is finished.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public abstract class AbsSongJinDuManager : MonoBehaviour
{
    [SerializeField]
    protected Transform jinDuSongList;
    [SerializeField]
    protected UISlider jiFenSliderJinDu;
    [SerializeField]
    protected UILabel curSongJinDuTips;

    protected LinkedListNode<PandaSongData> curSongData;
    protected PandaSaleDataManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetPandaSaleDataManager();
    protected int uiMuBiaoJiFen = 999999;
    protected int uiMuBiaoJiFenLast = 999999;
    public abstract bool InitJinDuManager(Action onLingQuCallback);
    public abstract bool RefreshJinDu();
}
