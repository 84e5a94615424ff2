/*
 * Shows a weapon reward in the blind-box list: a pooled 3D model under an anchor, stat labels, an
 * owned tick and a speaker icon. The model arrives through a pool callback, so placement, stats
 * and audio fields are set only once it loads, while the base runs RefreshButton at once.
 */
using UnityEngine;
using BrireRel;

public class JinxBlindBoxShopRewardListWeaponItem : JinxBlindBoxShopRewardItemBase
{
    [SerializeField] GameObject gobjWeapon;
    [SerializeField] Transform transWeaponModelPiont;
    [SerializeField] GameObject gobjGou;
    [SerializeField] UILabel labWeaponAtk;
    [SerializeField] UILabel labWeaponMultiplier;
    [SerializeField] UILabel labPinJie;
    [SerializeField] GameObject gobjEffectLab;
    [SerializeField] GameObject gobjLaBa;
    GameObject objRewardModel;
    string UIAudiaName = "";
    float UIAudioVolume;

    public override void IntiItem(BlindBoxRewardData reward)
    {
        base.IntiItem(reward);
        if (gobjWeapon!=null)
        {
            // The loaded model and its children get the same layer 30 in the pool callback.
            gobjWeapon.layer = 30;
        }
    }

    protected override void RefreshButton()
    {
        gobjGou.SetActiveEx(CurRewardIsOwn(CurReward.reward));
    }
    protected override void SetRewardItem(BlindBoxRewardData reward)
    {
        // Returns the previous model to the pool before requesting another, so reusing this item
        // does not keep stale models.
        if (objRewardModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(objRewardModel);
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(reward.RewardModelName, (gobj) =>
        {
            objRewardModel = gobj;
            SetRewardModelPOS(reward);
            objRewardModel.layer = 30;
            // GetComponentsInChildren includes the root's own Transform as well as active
            // descendants.
            foreach (Transform item in objRewardModel.GetComponentsInChildren<Transform>())
            {
                item.gameObject.layer = 30;
            }
        });
    }

    void SetRewardModelPOS(BlindBoxRewardData reward)
    {
        if (objRewardModel != null)
        {
            objRewardModel.transform.parent = transWeaponModelPiont;
            objRewardModel.transform.localPosition = reward.ModelPosition;
            objRewardModel.transform.localEulerAngles = reward.ModelAngles;
            objRewardModel.transform.localScale = reward.ModelScale;
            // The weapon id is the reward type minus its first character, e.g. "W12" gives 12; a
            // non-numeric remainder makes int.Parse throw.
            SetWeaponInfo(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(reward.reward.rewardType.Substring(1))));
        }
    }

    void SetWeaponInfo(ZuoLuoData CurWeapon)
    {
        labWeaponAtk.SetTextEx(string.Format("{0} / {1}", CurWeapon.UIChuShiMeiLi, CurWeapon.UITopMeiLi));
        // The bonus is a fraction shown as a rounded percentage, e.g. 0.124 becomes "+12%".
        labWeaponMultiplier.SetTextEx("+" + Mathf.RoundToInt(CurWeapon.UITopFenShuJiaCheng * 100).ToString() + "%");
        labPinJie.SetPinJieLabel(CurWeapon.PinJie);
        gobjEffectLab.SetActiveEx(CurWeapon.DaoGuangConfig.IsSpecial);
        // An audio name of "0" means no sound: the speaker icon is hidden and PlayWeaponAudio does
        // nothing.
        gobjLaBa.SetActiveEx(CurWeapon.UIAudio != "0");
        UIAudiaName = CurWeapon.UIAudio;
        UIAudioVolume = CurWeapon.UIAudioVolume;
    }

    void PlayWeaponAudio()
    {
        if (UIAudiaName != "0")
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayAudioDelayResuceBGM(UIAudiaName, UIAudioVolume, JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().GetCurPlayingBgmName());
        }
    }
}
