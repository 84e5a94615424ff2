/*
 * Recycling list for the dark-mode page. Each reused row is refilled by the page controller handed
 * in through IniteListWrapContent, and child rows are laid out from a fixed offset.
 */
using UnityEngine;

public class DarkModeListWrapContent : UIWrapContent
{
	private JinxDarkPageContral JinxDarkPageUiController;

    public void IniteListWrapContent(JinxDarkPageContral curJinxDarkPageUiController)
    {
        JinxDarkPageUiController = curJinxDarkPageUiController;
    }

	protected override void Start()
	{
		base.Start ();
        this.onInitializeItem = this.OnRefreshItem;
	}

    void OnRefreshItem(GameObject go,int wrapIndex,int realIndex)
    {
        // If the controller was never injected, a row refresh only logs and leaves the row as it
        // was.
        if (JinxDarkPageUiController != null) 
        {
			JinxDarkPageUiController.ResetDarkListById (realIndex, go);
		} 
        else
        {
			Debug.Log ("初始化有问题===JinxDarkPageUiController为空====");
		}
    }

	private int itemSpecialHeigh = -169;

	public override void ResetChildPositions ()
	{
		base.ResetChildPositions ();

		for (int i = 0; i < transform.childCount; i++) 
		{
			// Row 0 sits at -169 and row i at i * itemSize - 169. For example, an itemSize of 100
			// puts row 2 at 200 - 169 = 31.
			if (i == 0) 
				transform.GetChild (i).localPosition = new Vector3 (0,itemSpecialHeigh,0);
			else
				transform.GetChild (i).localPosition = new Vector3 (0,i * itemSize + itemSpecialHeigh,0);
		}
	}
}
