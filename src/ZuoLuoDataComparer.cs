/*
 * Orders ZuoLuoData so owned entries come before unowned ones. Each group is then sorted by
 * PinJie, in opposite directions, with SortIndex as the final ascending tie-break.
 */
using System.Collections;
using System.Collections.Generic;

public class ZuoLuoDataComparer : IComparer<ZuoLuoData>
{
    public int Compare(ZuoLuoData x, ZuoLuoData y)
    {
        if (x.IsOwnForSort && !y.IsOwnForSort)
        {
            return -1;
        }
        else if (!x.IsOwnForSort && y.IsOwnForSort)
        {
            return 1;
        }
        else if (x.IsOwnForSort && y.IsOwnForSort)
        {
            return BothOwn(x, y);
        }
        else
        {
            return BothNotOwn(x, y);
        }
    }

    /// <summary>
    /// Higher PinJie first, then higher UIGuiChe, then lower SortIndex; for example, owned PinJie 3
    /// precedes owned PinJie 2.
    /// </summary>
    private int BothOwn(ZuoLuoData x, ZuoLuoData y)//都拥有了
    {
        if (x.PinJie > y.PinJie) //品阶先排序
        {
            return -1;
        }
        else if (x.PinJie < y.PinJie)
        {
            return 1;
        }
        else
        {
            if (x.UIGuiChe > y.UIGuiChe)
            {
                return -1;
            }
            else if (x.UIGuiChe < y.UIGuiChe) //根据归车价值排序
            {
                return 1;
            }
            else
            {
                return x.SortIndex.CompareTo(y.SortIndex);
            }
        }
    }

    /// <summary>
    /// Unlike owned entries, lower PinJie comes first here and UIGuiChe is ignored.
    /// </summary>
    private int BothNotOwn(ZuoLuoData x, ZuoLuoData y)//都不拥有
    {
        if (x.PinJie > y.PinJie) //品阶先排序
        {
            return 1;
        }
        else if (x.PinJie < y.PinJie)
        {
            return -1;
        }
        else
        {
            return x.SortIndex.CompareTo(y.SortIndex);
        }
    }
}
