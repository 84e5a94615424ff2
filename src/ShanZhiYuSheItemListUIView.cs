/*
 * Shows one preset row: a two-digit index label and five model slots. Each setter passes its part
 * id to its slot together with the value of the layer field.
 */
using BrireRel;
using UnityEngine;

public class ShanZhiYuSheItemListUIView : ViewBase
{
    [SerializeField]
    private UILabel labIndex;

    [SerializeField]
    private ShanZhiYuSheItem mFaXingItem;

    [SerializeField]
    private ShanZhiYuSheItem mYiFuItem;

    [SerializeField]
    private ShanZhiYuSheItem mShouTaoItem;

    [SerializeField]
    private ShanZhiYuSheItem mKuZiItem;

    [SerializeField]
    private ShanZhiYuSheItem mXieZiItem;

    /// <summary>
    /// The cast to int is non-negative in practice, so SetShanZhiModel changes each loaded model to
    /// this layer.
    /// </summary>
    LayerEnum layer = LayerEnum.NGUI;
    
    public void SetLabIndex(int index)
    {
        // D2 pads to two digits. For example, 3 shows as "03" and 12 stays "12".
        labIndex.SetTextEx(index.ToString("D2"));
    }

    public void SetFaXingModel(string partId)
    {
        mFaXingItem.SetShanZhiModel(partId, (int)layer);
    }

    public void SetYiFuModel(string partId)
    {
        mYiFuItem.SetShanZhiModel(partId, (int)layer);
    }

    public void SetShouTaoModel(string partId)
    {
        mShouTaoItem.SetShanZhiModel(partId, (int)layer);
    }

    public void SetKuZiModel(string partId)
    {
        mKuZiItem.SetShanZhiModel(partId, (int)layer);
    }

    public void SetXieZiModel(string partId)
    {
        mXieZiItem.SetShanZhiModel(partId, (int)layer);
    }
}
