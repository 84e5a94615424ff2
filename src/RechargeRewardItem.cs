/*
 * A reward slot view: InitItem fills it from a JinxReward and switches it to the filled state,
 * ResetItem returns it to the empty state, and RefreshBg marks whether it is the current slot.
 */
using BrireRel ;
using System.Threading.Tasks;
using UnityEngine;

public  sealed class RechargeRewardItem : ViewBase
{
    [SerializeField] private GameObject BgNow;
    [SerializeField] private GameObject BgNotNow;


    [SerializeField] private GameObject IsChange;


    [SerializeField] private GameObject gobjNone;
    [SerializeField] private GameObject gobjHave;
    [SerializeField] private GameObject gobjNone2;

    [SerializeField] private GoodsInfoItemManager rewardUI;
    [SerializeField] private MyButton _myButton;




    public async Task InitItem(JinxReward data,bool isChangeReward)
    {
        // Toggles wait until the reward info is set, so the filled state appears only after that.
        await rewardUI.SetRewardInfo(data);


        IsChange.SetActiveEx(false);

        
        gobjNone.SetActive(false);
        gobjNone2.SetActive(false);
        gobjHave.SetActive(true);

        // The button is enabled only when rewardType starts with lowercase "w", "e" or "h"; any
        // other type leaves it disabled.
        _myButton.EnableButton(data.rewardType.StartsWith("w")||data.rewardType.StartsWith("e")||data.rewardType.StartsWith("h"));
    }

    
    public void RefreshBg(bool isNow)
    {
        BgNow.SetActive(isNow);
        BgNotNow.SetActive(!isNow);
    }

    /// <summary>
    /// Reverses InitItem's toggles but keeps the last reward info in rewardUI.
    /// </summary>
    public void ResetItem()
    {
        IsChange.SetActiveEx(false);

        gobjNone.SetActive(true);
        gobjNone2.SetActive(true);
        gobjHave.SetActive(false);
    }

    void OnClickItem()
    {
        // Passes the click on to rewardUI's detail view.
        rewardUI.OnClickDetailBtn();
    }
}
