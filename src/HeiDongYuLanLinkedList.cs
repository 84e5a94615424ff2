/*
 * Keeps display configs in a circular doubly linked list in insertion order and remembers the
 * first node added for each PinJie grade. The lookups read the current server time once and walk
 * forward around the ring from a starting node. They skip nodes whose show window does not contain
 * that time, and give null after one full loop finds nothing. Nodes are never removed, so the ring
 * and the per-grade starting points only grow.
 */
using System;

public class HeiDongYuLanLinkedList<T> where T : IHeiDongYuLanConfig
{
    /// <summary>
    /// Counts every node ever added, since nothing removes nodes.
    /// </summary>
    int count;
    public int Count => count;
    /// <summary>
    /// First and Last close the ring: Last.Next is First and First.Previous is Last.
    /// </summary>
    private HeiDongYuLanLinkedListNode<T> First;
    private HeiDongYuLanLinkedListNode<T> Last;
    /// <summary>
    /// Earliest-added node of each grade, set once and never moved, used as the start for per-grade
    /// searches.
    /// </summary>
    private HeiDongYuLanLinkedListNode<T> SSFirst;
    private HeiDongYuLanLinkedListNode<T> SFirst;
    private HeiDongYuLanLinkedListNode<T> AFirst;
    private HeiDongYuLanLinkedListNode<T> BFirst;
    private HeiDongYuLanLinkedListNode<T> CFirst;


    public void Add(T item)
    {
        var newNode = new HeiDongYuLanLinkedListNode<T>(item);
        if (First == null)
        {
            First = newNode;
            Last = newNode;
            // A single node links to itself both ways, so the ring walks stop when they come back
            // to it.
            newNode.Next = newNode;
            newNode.Previous = newNode;
        }
        else
        {
            First.Previous = newNode;

            Last.Next = newNode;
            newNode.Previous = Last;

            newNode.Next = First;

            Last = newNode;
        }

        count++;

        // Only the first node of each grade is recorded; later nodes of that grade are reached by
        // walking the ring.
        SetPinJieFirst(newNode);
    }

    private void SetPinJieFirst(HeiDongYuLanLinkedListNode<T> newNode)
    {
        switch (newNode.PinJie)
        {
            case ItemPinJie.C:
                if (CFirst == null)
                {
                    CFirst = newNode;
                }
                break;
            case ItemPinJie.B:
                if (BFirst == null)
                {
                    BFirst = newNode;
                }
                break;
            case ItemPinJie.A:
                if (AFirst == null)
                {
                    AFirst = newNode;
                }
                break;
            case ItemPinJie.S:
                if (SFirst == null)
                {
                    SFirst = newNode;
                }
                break;
            case ItemPinJie.SS:
                if (SSFirst == null)
                {
                    SSFirst = newNode;
                }
                break;
        }
    }

    /// <summary>
    /// Starts at the grade's earliest node and steps past nodes that are hidden now or belong to
    /// another grade. Nodes reached after wrapping came before the grade's first node, so they are
    /// all skipped. The result is null if the grade has no node or none is visible.
    /// </summary>
    public HeiDongYuLanLinkedListNode<T> GetFirst(ItemPinJie pinJie)
    {
        HeiDongYuLanLinkedListNode<T> node;
        switch (pinJie)
        {
            case ItemPinJie.C:
                node = CFirst;
                break;
            case ItemPinJie.B:
                node = BFirst;
                break;
            case ItemPinJie.A:
                node = AFirst;
                break;
            case ItemPinJie.S:
                node = SFirst;
                break;
            case ItemPinJie.SS:
                node = SSFirst;
                break;
            default:
                node = null;
                break;

        }
        if (node != null)
        {
            var curTick = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2().Ticks;
            var start = node;
            while (!node.CheckCanShow(curTick) || node.PinJie != pinJie)
            {
                node = node.Next;
                if (node == start)
                {
                    node = null;
                    break;
                }
            }
        }
        return node;
    }

    /// <summary>
    /// Returns the earliest-added node that is visible now, or null if the ring is empty or nothing
    /// is visible.
    /// </summary>
    public HeiDongYuLanLinkedListNode<T> GetFirst()
    {
        var node = First;

        if (node != null)
        {
            var curTick = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2().Ticks;
            var start = node;
            while (!node.CheckCanShow(curTick))
            {
                node = node.Next;
                if (node == start)
                {
                    node = null;
                    break;
                }
            }
        }

        return node;
    }

    /// <summary>
    /// Repeats the GetFirst() walk and then compares with Equals. HeiDongYuLanLinkedListNode does
    /// not override Equals, so this is reference identity. It returns false when no node is
    /// visible.
    /// </summary>
    public bool IsFirst(HeiDongYuLanLinkedListNode<T> node)
    {
        var first = First;

        if (first != null)
        {
            var curTick = JinxServerTimeServiceImpl.SharedJinxServerTimeService.GetCurSvDateTime2().Ticks;
            var start = first;
            while (!first.CheckCanShow(curTick))
            {
                first = first.Next;
                if (first == start)
                {
                    first = null;
                    break;
                }
            }
        }

        if (first == null)
        {
            return false;
        }

        return first.Equals(node);

    }
}

/// <summary>
/// One ring node wrapping a config; its grade is read live from Value, and its links are set by
/// HeiDongYuLanLinkedList.Add.
/// </summary>
public class HeiDongYuLanLinkedListNode<T> where T : IHeiDongYuLanConfig
{
    public HeiDongYuLanLinkedListNode<T> Next;
    public HeiDongYuLanLinkedListNode<T> Previous;
    public T Value;
    public ItemPinJie PinJie => Value.PinJie;

    public HeiDongYuLanLinkedListNode(T value)
    {
        Value = value;
        Next = null;
        Previous = null;
    }

    /// <summary>
    /// The show window is half-open, [StartShowTime, EndShowTime), compared in ticks, and a null
    /// bound leaves that side open. A tick equal to EndShowTime is hidden, while one equal to
    /// StartShowTime is shown.
    /// </summary>
    public bool CheckCanShow(long curTick)
    {
        if (Value.StartShowTime != null)
        {
            if (curTick < Value.StartShowTime.Value.Ticks)
            {
                return false;
            }
        }

        if (Value.EndShowTime != null)
        {
            if (curTick >= Value.EndShowTime.Value.Ticks)
            {
                return false;
            }
        }

        return true;
    }
}
