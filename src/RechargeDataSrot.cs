/*
 * Orders tiers by decoded totalAmount, largest first.
 */
using System.Collections.Generic;

public class RechargeDataSrot : IComparer<RechargeData>
{
    public int Compare(RechargeData x, RechargeData y)
    {
        int a = BrireRel.GanSiNiGeSB.DecrypToInt(x.totalAmount);
        int b = BrireRel.GanSiNiGeSB.DecrypToInt(y.totalAmount);
        // Negating the ascending comparison gives descending order.
        return -a.CompareTo(b);
    }
}
