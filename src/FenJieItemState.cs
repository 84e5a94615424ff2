// 分解界面里一个芯片材料的状态（FenJieXinPianItemViewModel 按它显示加、减按钮）
public enum FenJieItemState
{
    /// <summary>
    /// CanChoose has the value 0, so it is the value of an unassigned field.
    /// </summary>
    CanChoose,
    IsChoose,
    ChooseIsFull,
}
