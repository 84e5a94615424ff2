/*
 * View model for the level-number label that passes the fever flag to its view, which hides in
 * fever.
 */
using BrireRel;

using UnityEngine;
[RequireComponent(typeof(GameLevelJinduLevelNumberInfoView))]//挂载ViewModel自动添加
public class GameLevelJinDuLevelNumberInfoViewModel : LevelNumberViewModel<GameLevelJinduLevelNumberInfoView>
{
    public void SetLevelNumberInfoState(bool isInFever)
    {
        mUIView.SetLevelNumberInfoState(isInFever);
    }
}
