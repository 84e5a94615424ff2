/*
 * Contract for a goods-info view: fill it from a reward asynchronously, and react to the detail
 * button.
 */
using System.Threading.Tasks;
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

public interface IGoodsInfoUIViewModel
{
    Task SetRewardInfo(JinxReward reward);
    void OnClickDetailBtn();

}
