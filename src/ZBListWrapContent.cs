/*
 * Routes each recycled wrap-content row to the list's ResetSingleRow, passing the row object and
 * its negated real index.
 */
using UnityEngine;

public class ZBListWrapContent : UIWrapContent
{
    private IZBListBase list;

    public void InitWrapContent(IZBListBase _list)
    {
        list = _list;
        onInitializeItem = OnRefreshItem;
    }

    private void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
        list?.ResetSingleRow(-realIndex, go);
    }
}
