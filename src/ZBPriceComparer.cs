/*
 * Orders parts from lowest to highest by the value FaLaoHuHang.JieFaLaoZheng returns for each
 * part's unlock cost; equal values compare as zero.
 */
using System.Collections.Generic;

public class ZBPriceComparer : IComparer<IPartData>
{
    public int Compare(IPartData x, IPartData y)
    {
        ItemUnlockConfig transiteUnlockConfig = x.UnlockConfig;
        int xPrice = FaLaoHuHang.JieFaLaoZheng(transiteUnlockConfig.UnlockCost);

        ItemUnlockConfig transiteUnlockConfigNext = y.UnlockConfig;
        int yPrice = FaLaoHuHang.JieFaLaoZheng(transiteUnlockConfigNext.UnlockCost);

        return xPrice.CompareTo(yPrice);
    }
}
