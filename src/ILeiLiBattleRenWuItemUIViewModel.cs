/*
 * Extends ILeiLiRenWuItemUIViewModel with one setter for a parameterless click callback.
 */
using System;

public interface ILeiLiBattleRenWuItemUIViewModel:ILeiLiRenWuItemUIViewModel
{
    void SetClickFun(Action callback);
}
