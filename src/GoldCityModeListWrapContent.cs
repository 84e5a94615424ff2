/*
 * Recycling list for the gold-city page. Each reused row is refilled by the
 * JinxGoldCityPageContral on the wrapper's grandparent, which is looked up again on every refresh,
 * and rows are stacked from offset 0.
 */
using UnityEngine;

public class GoldCityModeListWrapContent : UIWrapContent
{
	private int itemSpecialHeigh = 0;

    private JinxGoldCityPageContral JinxGoldCityPageUiController
    {
        get{
			return transform.parent.parent.GetComponent<JinxGoldCityPageContral> ();
		}
    }


	protected override void Start()
	{
		base.Start ();
        onInitializeItem = OnRefreshItem;
	}

    public void OnRefreshItem(GameObject go,int wrapIndex,int realIndex)
    {
        JinxGoldCityPageUiController.ResetGoldCitycListById (realIndex, go);
    }

	public override void ResetChildPositions ()
	{
		base.ResetChildPositions ();
		for (int i = 0; i < transform.childCount; i++) 
		{
			// With the offset at 0, child i sits at i * itemSize, so the first branch gives the
			// same result as the general formula.
			if (i == 0) 
				transform.GetChild (i).localPosition = new Vector3 (0,itemSpecialHeigh,0);
			else
				transform.GetChild (i).localPosition = new Vector3 (0,i * itemSize + itemSpecialHeigh,0);
		}
	}
}
