/*
 * Fever backpack view-model: gains are shown divided by 30, while losses and zero are shown as is.
 * Each effect is switched off and then on again so that it replays.
 */
using UnityEngine;
using BrireRel;

[RequireComponent(typeof(XunBaoBeiBaoUIView))]
public class XunBaoFeverBeiBaoUIViewModel : XunBaoBeiBaoUIViewModel
{

    protected override void ShowBeiBaoChangeTeXiao(long addCount)
    {
        if (addCount > 0)
        {
            // Long division truncates, so +90 shows 3 and +20 shows 0.
            mUIView.SetBeiBaoUpValue(addCount / 30);
            mUIView.ShowBeiBaoUpValueTeXiao(false);
            mUIView.ShowBeiBaoUpValueTeXiao(true);
        }
        else
        {
            mUIView.SetBeiBaoDownValue(addCount);
            mUIView.ShowBeiBaoDownValueTeXiao(false);
            mUIView.ShowBeiBaoDownValueTeXiao(true);
        }
    }

}
