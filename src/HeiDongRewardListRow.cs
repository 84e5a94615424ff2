/*
 * Fills a row's item cells from a config array. Every cell is reset first, then cell i is
 * refreshed with configs[i] when it exists, so a null or short array or a null entry leaves cells
 * reset.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class HeiDongRewardListRow : HeiDongRewardListRowBase<HeiDongRewardListItemUIViewModel>
{
    public async Task ResetRewardRow(HeiDongRewardConfig[] configs)
    {
        for (int i = 0; i < itemList.Count; i++)
        {
            HeiDongRewardListItemUIViewModel item = itemList[i];
            item.Reset(false);
            if (configs != null && i < configs.Length)
            {
                if (configs[i] != null)
                {
                    // Refreshes are awaited one at a time, in cell order.
                    await item.RefreshRewardConfig(configs[i]);
                }
            }
        }
    }


}
