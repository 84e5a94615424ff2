/*
 * Extends ILeiLiRenWuItemUIViewModel with finish state, a sort index, an int callback for
 * LingQuRenWu, and a jump callback taking JumpWay and Hashtable.
 */
using System;
using System.Collections;

public interface ILeiLiHomeRenWuItemUIViewModel : ILeiLiRenWuItemUIViewModel
{
    bool IsFinish { get; }
    int SortIndex { get; }
    void SetOnLingQuRenWuCallback(Action<int> onLingQuRenWu);
    void SetJumpCallback(Action<JumpWay,Hashtable> onTryJump);
}
