using System.Threading.Tasks;
using DG.Tweening;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Zenject;
using ZhongduankongUi;
using JinxSteal;

public interface IGoodsInfoUIViewModel
{
    Task SetRewardInfo(JinxReward reward);
    void OnClickDetailBtn();

}
