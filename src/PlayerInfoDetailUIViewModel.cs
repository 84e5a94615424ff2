/*
 * Fills the player detail card from a PlayerInfoDetail record: labels, decoded nickname, icon,
 * gender, weapon model, badge and YueKa status. SetPlayerInfoDetail does all of this in one pass,
 * and SetWeaponModel swaps the pooled weapon model. The YueKa state is looked up from config and
 * passed to both the nickname and icon view models, and then the YueKa button is enabled or
 * disabled.
 */
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(PlayerInfoDetailUIView))]
public class PlayerInfoDetailUIViewModel : ViewModeBase<PlayerInfoDetailUIView>
{
    [SerializeField] HuiZhangUIViewModel huiZhangVM;
    [SerializeField] UserIconUIViewModel UserIconUi;
    [SerializeField] private NickNameItemUIViewModel NickNameVM;
    [SerializeField] BoxCollider yueKaBtn;
    private YueKaDataManager yueKaManager
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetYueKaDataManager(); }
    }
    /// <summary>
    /// The weapon instance currently shown, kept so it can be returned to the pool before the next
    /// one is requested.
    /// </summary>
    GameObject weaponModel;
    /// <summary>
    /// WhereShare defaults to 1, and only the value 2 hides the high score label.
    /// </summary>
    public void SetPlayerInfoDetail(PlayerInfoDetail playerinfo, int WhereShare = 1)
    {
        mUIView.SetLabPlayerLevel(playerinfo.PlayerLevel);
        mUIView.SetLabHighScore(playerinfo.PlayerHighScore, WhereShare != 2);
        // The multiplier is shown as a percentage, so 150 becomes "150%".
        mUIView.SetLabMultiplier(playerinfo.PlayerMultiplier + "%");
        mUIView.SetLabTravel(playerinfo.PlayerTravel);
        mUIView.SetLabAttack(playerinfo.WeaponAtk);
        // Nicknames arrive Base64 encoded; line breaks are removed after decoding so the name
        // stays on one label line.
        NickNameVM.SetNickName(Core.Kernel.Cipher.Base64Ex.Decode(playerinfo.NickName).Replace("\n", ""));
        UserIconUi.SetUserIcon(playerinfo.PicString, false, LayerEnum.Default);
        mUIView.SetSprPlayerGender(playerinfo.UserGender);
        SetWeaponModel(JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(playerinfo.WeaponID));
                                                                             
        // The badge is shown only while the LeiLi feature is open, using the config for the
        // player's HuiZhangLevel; otherwise it is hidden.
        if (LeiLiAllDataManager.IsOpenLeiLi)                                                                      
        {    
            LeiLiConfigData leiLiConfigData = JinxServiceFactory.SharedJinxServiceFactory()
                .GetLeiLiDataManager().GetLeiLiConfig(playerinfo.HuiZhangLevel);
            huiZhangVM.RefreshHuiZhangUi(leiLiConfigData);
            huiZhangVM.ShowView(true);
        }                                                                    
        else                                                                 
        {                                                                    
            huiZhangVM.HideView();                                           
        }

        // The config key is the player's YueKaId with this config value appended and passed
        // through BoJiBan; if no config is found, the state is 0.
        var CRC = yueKaManager.GetConfigMiYao();
        YueKaState yueKaState =(YueKaState)(yueKaManager.GetYueKaConfig((playerinfo.YueKaId+CRC).BoJiBan())==null?0:((int)yueKaManager.GetYueKaConfig((playerinfo.YueKaId + CRC).BoJiBan()).State));
        
        NickNameVM.SetYueKaStatus(yueKaState);
        UserIconUi.SetYueKaStatus(yueKaState, false, LayerEnum.NGUI);
        // The button stays disabled when the card is the viewer's own or when the viewed player's
        // state is 0.
        if (playerinfo.IsSelf || yueKaState == 0)
        {
            EnableYueKaBtn(false);
        }
        else
        {
            bool _enable = false;
            // Otherwise the button depends on the local user's purchased card. Its id is converted
            // with LianHuaQingWenstr, stripped of its key and split on "_"; if the last segment
            // parses to 753 the button is disabled, and if there is no purchased id it is enabled.
            var tempYueKaId = yueKaManager.GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(tempYueKaId))
            {
                string miyao = yueKaManager.GetCurYiGouMaiYueKaIdMiYao();
                string[] assetsYK = tempYueKaId.LianHuaQingWenstr().Replace(miyao, "").Split("_");
                if (assetsYK[assetsYK.Length - 1].Parse() == 753)
                {
                    _enable = true;
                }
            }

            EnableYueKaBtn(!_enable);
        }
    }

    public void EnableYueKaBtn(bool _enable)
    {
        yueKaBtn.SetEnabledEx(_enable);
    }

    private void SetWeaponModel(ZuoLuoData data)
    {
        // The previous model goes back to the pool before a new one is requested, so it does not
        // stay under the anchor.
        if (weaponModel != null)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(weaponModel);
            weaponModel = null;
        }

        ObjectPool.DefaultObjectPool.GetWeaponFromPool(data.PartPrefabPath, (gameObject) =>
        {
            weaponModel = gameObject;
            // The model is put on layer 8 and parented under the view's weapon anchor before its
            // local transform is set, so the values below are relative to that anchor.
            weaponModel.SetLayerEx(8);
            weaponModel.transform.parent = mUIView.GetWeaponModelParent();
            // Without Locate data the model uses fixed values: position (0, 0, -30), angles (-73,
            // -180, 33) and uniform scale 300; z is -30 in both cases.
            if (data.Locate != null)
            {
                weaponModel.transform.localPosition = new Vector3(data.Locate.IconPocation.x, data.Locate.IconPocation.y, -30);
                weaponModel.transform.localEulerAngles = (data.Locate.IconAngles);
                weaponModel.transform.localScale = data.Locate.IconScale;
            }
            else
            {
                weaponModel.transform.localPosition = new Vector3(0, 0, -30);
              weaponModel.transform.localEulerAngles =new Vector3(-73,-180,33);
               weaponModel.transform.localScale = Vector3.one * 300;
            }
        });
    }

    public void ShowWeaponModel(bool show)
    {
        mUIView.ShowWeaponPoint(show);
    }
}
