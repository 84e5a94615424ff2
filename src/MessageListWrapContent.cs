/*
 * Extends the wrap-content list component for message rows, keeping base start-up.
 */
using UnityEngine;

public class MessageListWrapContent : UIWrapContent
{
    
    private JinxMessageBoxUIManager jinxMessageBoxUIManager;

    protected override void Start()
    {
        base.Start();
    }

    public void OnRefreshItem(GameObject go, int wrapIndex, int realIndex)
    {
    }
}
