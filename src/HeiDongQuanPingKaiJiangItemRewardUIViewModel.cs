/*
 * Shows a single draw reward as either a 3D model or a sprite. SetRewardItem first returns any
 * model from the previous reward, then looks up the goods info for rewardType and branches on its
 * item type. Weapon rewards use mount data, equipment and hair rewards use part data, and avatar
 * rewards use the icon prefab. Each of these fetches its model from HeiDongObjectPool, places it
 * under its own parent node and records its previous layer. Any other item type shows only the
 * goods sprite. At most one model is held at a time in partModel, and ReturnToPool restores that
 * model's layer and hands it back to the pool.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;


public class HeiDongQuanPingKaiJiangItemRewardUIView : HeiDongKaiJiangItemRewardUIViewBase
{

}

public class HeiDongQuanPingKaiJiangItemRewardUIViewModel : ViewModeBase<HeiDongQuanPingKaiJiangItemRewardUIView>, IHeiDongKaiJiangItemRewardUIViewModel
{
    /// <summary>
    /// Despite its label, this node is the parent for Weapon-type rewards, which are resolved
    /// through mount data.
    /// </summary>
    [SerializeField][CustomLabel("武器节点")] Transform ZuoLuoModelParent;
    [SerializeField][CustomLabel("发型节点")] Transform HairModelParent;

    /// <summary>
    /// 上衣
    /// </summary>
    [SerializeField][CustomLabel("上衣")] Transform ShanZhiModelParent;

    [SerializeField][CustomLabel("头像")] Transform TouXiangModelParent;

    [SerializeField][CustomLabel("道具")] UISprite sprGoods;

    /// <summary>
    /// Applied to weapon, equipment and hair models. Avatar prefabs keep their own layer.
    /// </summary>
    LayerEnum modelLayer = LayerEnum.UIplayer;
    /// <summary>
    /// Layer the current partModel had before it was moved; ReturnToPool restores it.
    /// </summary>
    int beforeLayer;

    GameObject partModel;

    ZuoLuoManager mZuoLuoManager => JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService();
    ShanZhiManager mShanZhiManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    protected override void OnInite()
    {
        base.OnInite();
        // All four parents are switched on once. Which one shows anything depends only on which
        // one currently holds a model.
        ZuoLuoModelParent.gameObject.SetActive(true);
        HairModelParent.gameObject.SetActive(true);
        ShanZhiModelParent.gameObject.SetActive(true);
        TouXiangModelParent.gameObject.SetActive(true);
    }
    public async Task SetRewardItem(HeiDongKaiJiangRewardData rewardData)
    {
        // Clears the previous reward first, so switching rewards never leaves two models on
        // screen.
        ReturnToPool();
        var goodInfo = SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(rewardData.rewardType);
        // The sprite is hidden up front, and only the fallback branch turns it back on.
        sprGoods.SetActiveEx(false);
        if (goodInfo.itemType == ItemTag.Weapon)
        {
            // Drops the first character and parses the rest as an integer, so "A105" gives 105. A
            // rest that is not numeric makes int.Parse throw.
            var zuoluoId = int.Parse(rewardData.rewardType.Substring(1));
            var zuoLuo = mZuoLuoManager.GetZuoLuoData(zuoluoId);
            partModel = await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetWeaponFromPool(zuoLuo.PartPrefabPath);
            partModel.transform.parent = ZuoLuoModelParent;
            // Only x and y come from the config. z is forced to 0 so the model stays flat against
            // the UI plane.
            partModel.transform.localPosition = new Vector3(zuoLuo.Locate.IconPocation.x, zuoLuo.Locate.IconPocation.y, 0);
            partModel.transform.localEulerAngles = zuoLuo.Locate.IconAngles;
            partModel.transform.localScale = zuoLuo.Locate.IconScale;
            beforeLayer = partModel.layer;
            NGUITools.SetLayer(partModel, (int)modelLayer);
        }
        else if (goodInfo.itemType == ItemTag.Equipment)
        {
            // Part ids are looked up in lower case, whatever the case of rewardType.
            var partData = mShanZhiManager.GetPartDataByPartId(rewardData.rewardType.ToLower());
            partModel = await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetObjectFromPool(partData.PartPrefabPath);
            partModel.transform.parent = ShanZhiModelParent;
            partModel.transform.localPosition = new Vector3(partData.Locate.IconPocation.x, partData.Locate.IconPocation.y, 0);
            partModel.transform.localEulerAngles = partData.Locate.IconAngles;
            partModel.transform.localScale = partData.Locate.IconScale;
            beforeLayer = partModel.layer;
            NGUITools.SetLayer(partModel, (int)modelLayer);
        }
        else if (goodInfo.itemType == ItemTag.Hair)
        {
            var partData = mShanZhiManager.GetPartDataByPartId(rewardData.rewardType.ToLower());
            partModel = await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetObjectFromPool(partData.PartPrefabPath);
            partModel.transform.parent = HairModelParent;
            // Hair ignores per-part placement and always uses position (-4.8, -8.2, 0), a 30
            // degree yaw and a uniform scale of 3.2.
            partModel.transform.localPosition = new Vector3(-4.8f, -8.2f, 0);
            partModel.transform.localEulerAngles = new Vector3(0, 30, 0);
            partModel.transform.localScale = Vector3.one * 3.2f;
            beforeLayer = partModel.layer;
            NGUITools.SetLayer(partModel, (int)modelLayer);
        }
        else if (goodInfo.itemType == ItemTag.Avatar)
        {
            var icon = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetUserIconBySpriteName(rewardData.rewardType);
            partModel = await MonoSingleton<HeiDongObjectPool>.ShareSingleTon.GetObjectFromPool(icon.PrePath);
            // Kept inactive while it is reparented and reset, and re-enabled only once it is in
            // place.
            partModel.SetActive(false);
            partModel.transform.parent = TouXiangModelParent;
            partModel.transform.localPosition = Vector3.zero;
            partModel.transform.localEulerAngles = Vector3.zero;
            partModel.transform.localScale = Vector3.one;
            partModel.SetActive(true);
            // The avatar layer is never changed, so restoring beforeLayer later leaves it as it
            // was.
            beforeLayer = partModel.layer;
        }
        else
        {
            // No model is created here; partModel stays null, so ReturnToPool has nothing to do
            // for this reward.
            sprGoods.spriteName_UIAtlas(goodInfo);
            sprGoods.SetActiveEx(true);
        }
    }

    public void ReturnToPool()
    {
        if (partModel != null)
        {
            // The original layer is restored before pooling so the object leaves without the UI
            // model layer.
            partModel.SetLayerEx(beforeLayer, true);
            MonoSingleton<HeiDongObjectPool>.ShareSingleTon.returnObjectToPool(partModel);
            partModel = null;
        }
    }

}
