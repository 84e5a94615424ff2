/*
 * Empty view base that the reward view-model base requires as its view type.
 */
using BrireRel;

public class HeiDongKaiJiangItemRewardUIViewBase : ViewBase
{
}
