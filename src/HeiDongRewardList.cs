/*
 * Sorts reward configs by their PinJie grade into pages of five and lets callers read those pages
 * either per grade or as one sequence ordered SS, S, A, B, C. Add sends each item to the appender
 * for its grade. Each appender fills the grade's current five-slot array and starts a new one when
 * that array is full. Each grade keeps two counters: Index, the last page in use (-1 while empty),
 * and ArrayIndex, the next free slot in that page. Every page count comes from Index, so GetCount
 * and both indexers count pages, not items.
 */
using System;
using System.Collections.Generic;
public class HeiDongRewardList
{
    private List<HeiDongRewardConfig[]> SSConfigs;
    private List<HeiDongRewardConfig[]> SConfigs;
    private List<HeiDongRewardConfig[]> AConfigs;
    private List<HeiDongRewardConfig[]> BConfigs;
    private List<HeiDongRewardConfig[]> CConfigs;
    /// <summary>
    /// Index of the SS page being filled; -1 means no SS item has been added yet, so SSCount is 0.
    /// </summary>
    private int SSIndex = -1;
    private int SIndex = -1;
    private int AIndex = -1;
    private int BIndex = -1;
    private int CIndex = -1;
    /// <summary>
    /// Next free slot (0 to 5) in the current SS page; 5 means that page is full. For example,
    /// after seven SS adds, SSIndex is 1 and SSArrayIndex is 2.
    /// </summary>
    private int SSArrayIndex;
    private int SArrayIndex;
    private int AArrayIndex;
    private int BArrayIndex;
    private int CArrayIndex;
    private int SSCount => SSIndex + 1;
    private int SCount => SIndex + 1;
    private int ACount => AIndex + 1;
    private int BCount => BIndex + 1;
    private int CCount => CIndex + 1;
    /// <summary>
    /// Total pages across all grades, which sets the range of the flattened indexer.
    /// </summary>
    private int Count => SSCount + SCount + ACount + BCount + CCount;

    public HeiDongRewardList()
    {
        SSConfigs = new List<HeiDongRewardConfig[]>();
        SConfigs = new List<HeiDongRewardConfig[]>();
        AConfigs = new List<HeiDongRewardConfig[]>();
        BConfigs = new List<HeiDongRewardConfig[]>();
        CConfigs = new List<HeiDongRewardConfig[]>();
    }

    public void Add(HeiDongRewardConfig item)
    {
        // A PinJie value outside the five listed grades matches no case, so the item is silently
        // not stored.
        switch (item.PinJie)
        {
            case ItemPinJie.C:
                AddC(item);
                break;
            case ItemPinJie.B:
                AddB(item);
                break;
            case ItemPinJie.A:
                AddA(item);
                break;
            case ItemPinJie.S:
                AddS(item);
                break;
            case ItemPinJie.SS:
                AddSS(item);
                break;
        }
    }

    /// <summary>
    /// Maps one flat page index across all grades in SS, S, A, B, C order by subtracting each
    /// grade's page count in turn. For example, with 2 SS pages and 1 S page, index 2 becomes 0
    /// after the SS step and returns SConfigs[0].
    /// </summary>
    private HeiDongRewardConfig[] this[int index]
    {
        get
        {
            // A negative index throws, but an index past the end returns null instead.
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (index >= Count)
            {
                return null;
            }

            if (index < SSCount)
            {
                return SSConfigs[index];
            }

            index -= SSCount;

            if (index < SCount)
            {
                return SConfigs[index];
            }

            index -= SCount;
            if (index < ACount)
            {
                return AConfigs[index];
            }

            index -= ACount;
            if (index < BCount)
            {
                return BConfigs[index];
            }

            index -= BCount;
            if (index < CCount)
            {
                return CConfigs[index];
            }

            return null;
        }
    }
    /// <summary>
    /// With a null grade this reads the flattened sequence, where an index past the end gives null.
    /// With a grade it indexes that grade's list directly, and List throws
    /// ArgumentOutOfRangeException for an index out of range.
    /// </summary>
    public HeiDongRewardConfig[] this[ItemPinJie? pinJie, int index]
    {
        get
        {
            if (pinJie == null)
            {
                return this[index];
            }

            List<HeiDongRewardConfig[]> list;

            switch (pinJie.Value)
            {
                case ItemPinJie.C:
                    list = CConfigs;
                    break;
                case ItemPinJie.B:
                    list = BConfigs;
                    break;
                case ItemPinJie.A:
                    list = AConfigs;
                    break;
                case ItemPinJie.S:
                    list = SConfigs;
                    break;
                case ItemPinJie.SS:
                    list = SSConfigs;
                    break;
                default:
                    list = null;
                    break;
            }

            // A grade value outside the five known ones throws instead of returning null.
            if (list == null)
            {
                throw new ArgumentOutOfRangeException();
            }

            return list[index];
        }
    }

    /// <summary>
    /// Returns page counts: the total over all grades for null, and 0 for an unrecognised grade.
    /// </summary>
    public int GetCount(ItemPinJie? pinJie)
    {
        if (pinJie == null)
        {
            return Count;
        }

        int result;

        switch (pinJie.Value)
        {
            case ItemPinJie.C:
                result = CCount;
                break;
            case ItemPinJie.B:
                result = BCount;
                break;
            case ItemPinJie.A:
                result = ACount;
                break;
            case ItemPinJie.S:
                result = SCount;
                break;
            case ItemPinJie.SS:
                result = SSCount;
                break;
            default:
                result = 0;
                break;
        }

        return result;
    }
    /// <summary>
    /// The first call moves SSIndex from -1 to 0. When the current page reaches 5 slots, the next
    /// page is selected, and a new five-slot array is allocated once SSIndex equals the number of
    /// allocated pages. On the sixth SS add, SSArrayIndex is 5, so SSIndex becomes 1 and equals
    /// SSConfigs.Count, and a second array is allocated. Unused slots in the last page stay null.
    /// </summary>
    private void AddSS(HeiDongRewardConfig item)
    {
        if (SSIndex < 0)
        {
            SSIndex = 0;
        }

        if (SSArrayIndex == 5)
        {
            SSIndex++;
            SSArrayIndex = 0;
        }

        if (SSIndex == SSConfigs.Count)
        {
            SSConfigs.Add(new HeiDongRewardConfig[5]);
            SSArrayIndex = 0;
        }

        SSConfigs[SSIndex][SSArrayIndex] = item;
        SSArrayIndex++;
    }

    /// <summary>
    /// Same paging scheme as AddSS, applied to the S grade.
    /// </summary>
    private void AddS(HeiDongRewardConfig item)
    {
        if (SIndex < 0)
        {
            SIndex = 0;
        }

        if (SArrayIndex == 5)
        {
            SIndex++;
            SArrayIndex = 0;
        }

        if (SIndex == SConfigs.Count)
        {
            SConfigs.Add(new HeiDongRewardConfig[5]);
            SArrayIndex = 0;
        }

        SConfigs[SIndex][SArrayIndex] = item;
        SArrayIndex++;
    }

    /// <summary>
    /// Same paging scheme as AddSS, applied to the A grade.
    /// </summary>
    private void AddA(HeiDongRewardConfig item)
    {
        if (AIndex < 0)
        {
            AIndex = 0;
        }

        if (AArrayIndex == 5)
        {
            AIndex++;
            AArrayIndex = 0;
        }

        if (AIndex == AConfigs.Count)
        {
            AConfigs.Add(new HeiDongRewardConfig[5]);
            AArrayIndex = 0;
        }

        AConfigs[AIndex][AArrayIndex] = item;
        AArrayIndex++;
    }

    /// <summary>
    /// Same paging scheme as AddSS, applied to the B grade.
    /// </summary>
    private void AddB(HeiDongRewardConfig item)
    {
        if (BIndex < 0)
        {
            BIndex = 0;
        }

        if (BArrayIndex == 5)
        {
            BIndex++;
            BArrayIndex = 0;
        }

        if (BIndex == BConfigs.Count)
        {
            BConfigs.Add(new HeiDongRewardConfig[5]);
            BArrayIndex = 0;
        }

        BConfigs[BIndex][BArrayIndex] = item;
        BArrayIndex++;
    }

    /// <summary>
    /// Same paging scheme as AddSS, applied to the C grade.
    /// </summary>
    private void AddC(HeiDongRewardConfig item)
    {
        if (CIndex < 0)
        {
            CIndex = 0;
        }

        if (CArrayIndex == 5)
        {
            CIndex++;
            CArrayIndex = 0;
        }

        if (CIndex == CConfigs.Count)
        {
            CConfigs.Add(new HeiDongRewardConfig[5]);
            CArrayIndex = 0;
        }

        CConfigs[CIndex][CArrayIndex] = item;
        CArrayIndex++;
    }

}
