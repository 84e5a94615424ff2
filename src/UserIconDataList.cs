/*
 * Sorts user icons into three SortedLists keyed by SortIndex: owned (including default-owned),
 * unowned but shown, and unowned and hidden. Count and the indexer cover only the first two, owned
 * first. Indexes 0 to OwnCount-1 are owned icons in SortIndex order, and the rest are visible
 * unowned ones. OwnItem moves an icon between the lists when its ownership changes.
 */
using System.Collections.Generic;
using UnityEngine;

public class UserIconDataList
{
    private SortedList<int, UserIcon> mOwnList;
    private SortedList<int, UserIcon> mNotOwnCanShowList;          //未拥有但可以显示
    private SortedList<int, UserIcon> mNotOwnNeedHideList;         //未拥有且需要隐藏

    UserICONCompare UserIconCompare = new UserICONCompare();
    public UserIconDataList()
    {
        mOwnList = new SortedList<int, UserIcon>();
        mNotOwnCanShowList = new SortedList<int, UserIcon>();
        mNotOwnNeedHideList = new SortedList<int, UserIcon>();
    }

    /// <summary>
    /// 可以展示的活动总数
    /// </summary>
    public int Count
    {
        get { return mOwnList.Count + mNotOwnCanShowList.Count; }
    }

    public int OwnCount => mOwnList.Count;

    public void Add(UserIcon userIcon)
    {
        if (userIcon.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn || JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(userIcon.UniqueId))
        {
            // SortedList.Add throws on a duplicate key, so SortIndex must be unique among icons in
            // the same list.
            mOwnList.Add(userIcon.SortIndex, userIcon);
        }
        else
        {
            // Because && binds tighter than ||, the holiday part reads as: unlock type
            // ObsoleteHoliday, or LastHoliday with the event really ended.
            if (userIcon.OnlyShowInOwn ||
                (userIcon.HideInGreen && GameGate.LockByPower) ||
                (userIcon.UnlockConfig.UnlockType == ItemUnlockType.ObsoleteHoliday || userIcon.UnlockConfig.UnlockType == ItemUnlockType.LastHoliday &&
                JinxServiceFactory.SharedJinxServiceFactory().GetHuoDongService().IsRealEnd()))
            {
                mNotOwnNeedHideList.Add(userIcon.SortIndex, userIcon);
            }
            else
            {
                mNotOwnCanShowList.Add(userIcon.SortIndex, userIcon);
            }
        }
    }

    public void OwnItem(UserIcon userIcon, bool isOwn)
    {
        if (isOwn)
        {
            OwnItem(userIcon);
        }
        else
        {
            NotOwnItem(userIcon);
        }
    }

    private void OwnItem(UserIcon userIcon)
    {
        if (mNotOwnCanShowList.ContainsKey(userIcon.SortIndex))
            mNotOwnCanShowList.Remove(userIcon.SortIndex);
        if (mNotOwnNeedHideList.ContainsKey(userIcon.SortIndex))
            mNotOwnNeedHideList.Remove(userIcon.SortIndex);
        // TryAdd leaves an already owned icon in place, so owning it again changes nothing.
        mOwnList.TryAdd(userIcon.SortIndex, userIcon);
    }

    private void NotOwnItem(UserIcon userIcon)
    {
        if (mOwnList.ContainsKey(userIcon.SortIndex))
            mOwnList.Remove(userIcon.SortIndex);
        // Only OnlyShowInOwn and the green lock choose the list here; the holiday checks in Add
        // are not repeated.
        if (userIcon.OnlyShowInOwn || (userIcon.HideInGreen && GameGate.LockByPower))
        {
            mNotOwnNeedHideList.TryAdd(userIcon.SortIndex, userIcon);
        }
        else
        {
            mNotOwnCanShowList.TryAdd(userIcon.SortIndex, userIcon);
        }
    }

    public UserIcon this[int index]
    {
        get
        {
            // With 3 owned and 4 shown-unowned icons, Count is 7 and index 5 maps to
            // mNotOwnCanShowList.Values[2]. Index 7 or -1 throws IndexOutOfRangeException.
            if (index >= 0 && index < Count)
            {
                int ownCount = mOwnList.Count;
                if (index < ownCount)
                {
                    return mOwnList.Values[index];
                }
                index -= ownCount;
                if (index < mNotOwnCanShowList.Count)
                {
                    return mNotOwnCanShowList.Values[index];
                }
            }
            throw new System.IndexOutOfRangeException();
        }
    }

    public UserIcon GetRandomItem()
    {
        // Draws only from owned and visible unowned icons; hidden ones are never returned.
        return this[RandomEx.ForLoopNext(0, Count)];
    }
}
