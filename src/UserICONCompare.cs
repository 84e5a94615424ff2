/*
 * Orders icons for display: owned before unowned, then by ascending SortIndex within the same
 * ownership. An owned icon with index 9 therefore sorts before an unowned icon with index 1.
 */
using System.Collections.Generic;

public class UserICONCompare : IComparer<UserIcon>
{
    public int Compare(UserIcon x, UserIcon y)
    {
        var isOwnX = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(x.UniqueId);
        var isOwnY = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconIsOwn(y.UniqueId);
        if (isOwnX && !isOwnY)
        {
            return -1;
        }
        else if (!isOwnX && isOwnY)
        {
            return 1;
        }

        return x.SortIndex.CompareTo(y.SortIndex);
    }
}
