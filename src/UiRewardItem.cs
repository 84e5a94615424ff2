/*
 * Displays one reward either as a pooled 3D model or as an atlas sprite, plus a category badge and
 * a count label. Init stores the reward, picks model or icon, then sets the badge and count. The
 * rewardType prefix drives every choice: which sprite gets the icon, which model path is loaded,
 * and how the model is placed. Models come from the default object pool through a callback that
 * stores the instance, parents and places it under the model point, and applies the configured
 * layer.
 */
using UnityEngine;
using BrireRel;

public class UiRewardItem : MonoBehaviour
{
    [SerializeField]
    protected GameObject GobjModelPoint;
    [SerializeField]
    protected UISprite ItemType;
    [SerializeField]
    protected UISprite ItemTypeBg;
    [SerializeField]
    protected UISprite SprIcon;
    [SerializeField]
    protected UISprite HairIcon;
    [SerializeField]
    protected UILabel LabRewardCount;

    [SerializeField]
    protected int m_ModelLayer;



    protected JinxReward reward;
    /// <summary>
    /// Current pooled instance; it goes back to the pool before a new one is requested, so repeated
    /// Init calls do not pile up models.
    /// </summary>
    protected GameObject model;


    public void Init(JinxReward reward, bool IsModel, bool NeedShowCountLab, UIAtlas atlas = null)
    {
        this.reward = reward;

        // IsModel picks the 3D path; otherwise a given atlas replaces the target sprite's atlas
        // before the icon name is set.
        if (IsModel)
        {
            SetRewardModel(reward);
        }
        else
        {
            var spr = SprIcon;
            // Rewards whose type starts with h or H use HairIcon when one is assigned; all others
            // use SprIcon.
            if (HairIcon != null)
            {
                if (reward.rewardType.StartsWith("h") || reward.rewardType.StartsWith("H"))
                {
                    spr = HairIcon;
                }
            }
            SetRewardIcon(spr, reward, atlas);
        }
        SetSprItemTpye(reward.rewardType);

        SetLabRewardCount(reward.rewardCount.ToString(), NeedShowCountLab);
    }


    void SetLabRewardCount(string text, bool active)
    {
        LabRewardCount.SetTextEx(text, active);
    }

    void SetRewardModel(JinxReward reward)
    {
        
        if (model != null)
        {
            // model still refers to the returned object until the callback assigns the new one.
            ObjectPool.DefaultObjectPool.returnObjectToPool(model);
        }
        ObjectPool.DefaultObjectPool.GetObjectFromPool(GetRewardModelName(reward), (gobj) =>
        {

            model = gobj;
            // Placement runs inside the callback because model is only set once the pool hands
            // over the object.
            SetRewardModelPOS(reward);
            model.SetLayerEx(m_ModelLayer);
        }
        );

    }

    void SetRewardIcon(UISprite spr, JinxReward reward, UIAtlas atlas)
    {
        string spriteName="";
        // Any exception from the lookup leaves spriteName empty, and the sprite then keeps its
        // current name.
        try
        {
            spriteName = GoodsConfigService.ShareSingleTon.GetGoodsInfo(reward.rewardType).spriteName;
        }
        catch 
        {
            spriteName = "";
        }

        if (atlas!=null&&spr!=null)
        {
            spr.atlas = atlas;
        }
        if (!string.IsNullOrEmpty(spriteName))
        {
            spr.SetSpriteNameEx(spriteName);
        }
    }

    string GetRewardModelName(JinxReward resultReward)
    {
        string modelName = "";
        // Prefixes are checked in order. e or E builds a character part path with the default
        // character ID as two digits, e.g. ID 3 and type e105 give InGameCharacters/c03_e105_UI. w
        // or W gives Weapon/ with every lowercase w turned into W, e.g. w12 gives Weapon/W12. YR,
        // GhostChest and NC map to fixed chest paths. Anything else uses the configured model
        // path.
        if (resultReward.rewardType.Substring(0, 1).Equals("e") || resultReward.rewardType.Substring(0, 1).Equals("E"))
        {
            modelName = "InGameCharacters/c" + JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID().ToString("D2") + "_" + resultReward.rewardType + "_UI";
        }
        else if (resultReward.rewardType.Substring(0, 1).Equals("w") || resultReward.rewardType.Substring(0, 1).Equals("W"))
        {
            modelName = "Weapon/" + resultReward.rewardType.Replace("w", "W");
        }
        else if (resultReward.rewardType.Substring(0, 2) == "YR")
        {
            modelName = "InGameChest_YurenChest";
        }
        else if (resultReward.rewardType.StartsWith("GhostChest"))
        {
            modelName = "BigEvent/HalloweenPre/HalloweenChest";
        }
        else if (resultReward.rewardType.Substring(0, 2) == "NC")
        {
            modelName = "BigEvent/NurseShopPre/HUSHI_CHEST";
        }
        else
            modelName = GoodsConfigService.ShareSingleTon.GetGoodsInfo(resultReward.rewardType).modelResourcePath;
        return modelName;
    }

    void SetRewardModelPOS(JinxReward reward)
    {
        if (model != null)
        {
            // Parenting comes first so the local values below are relative to the model point.
            model.transform.parent = GobjModelPoint.transform;

            if (reward.rewardType.StartsWith("e") || reward.rewardType.StartsWith("E"))
            {
                // Character parts enlarge the model point to 1.2 and take placement from the
                // part's Locate data, or use fixed values when it has none.
                GobjModelPoint.transform.localScale = Vector3.one * 1.2f;
                var partData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(reward.rewardType);

                if (partData.Locate != null)
                {
                    model.transform.localPosition = partData.Locate.IconPocation;
                    model.transform.localEulerAngles = partData.Locate.IconAngles;
                    model.transform.localScale = partData.Locate.IconScale;
                }
                else
                {
                    model.transform.localPosition = new Vector3(0, 0, -30);
                    model.transform.localEulerAngles = new Vector3(-73, -180, 33);
                    model.transform.localScale = Vector3.one * 300;
                }
            }
            else if (reward.rewardType.StartsWith("w") || reward.rewardType.StartsWith("W"))
            {
                GobjModelPoint.transform.localScale = Vector3.one * 1.5f;
                // The weapon ID is everything after the first character, e.g. w12 gives 12; a
                // non-numeric remainder makes int.Parse throw.
                ZuoLuoData zuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(reward.rewardType.Substring(1)));
                if (zuoluoData.Locate != null)
                {
                    model.transform.localPosition = zuoluoData.Locate.IconPocation;
                    model.transform.localScale = zuoluoData.Locate.IconScale;
                    model.transform.localEulerAngles = zuoluoData.Locate.IconAngles;
                }
                else
                {
                    model.transform.localPosition = new Vector3(-9f, -17f, 0);
                    model.transform.localEulerAngles = new Vector3(-67f, 90f, 90f);
                    model.transform.localScale = new Vector3(80f, 80f, 80f);
                }
            }
            else if (reward.rewardType.StartsWith("BlindBox"))
            {
                // BlindBox models leave the model point scale as it is; types matching no branch
                // get only the parenting.
                model.transform.localPosition = Vector3.zero;
                model.transform.localEulerAngles = Vector3.zero;
                model.transform.localScale = new Vector3(0.2f, 0.2f, 0.2f);
            }
        }
    }

    /// <summary>
    /// Picks the badge by prefix: w and h each have one name, and e chooses by its last character 0
    /// to 3, e.g. e102 ends in 2 and gives a1-kuzi. Other prefixes, or an e type ending in another
    /// character, leave the name empty.
    /// </summary>
    void SetSprItemTpye(string ItemName)
    {
        string spriteName = "";

        if (ItemName.StartsWith("w") || ItemName.StartsWith("W"))
        {
            spriteName = "a1-wuqi";
        }
        else if (ItemName.StartsWith("h") || ItemName.StartsWith("H"))
        {
            spriteName = "a1-maozi";
        }
        else if (ItemName.StartsWith("e") || ItemName.StartsWith("E"))
        {
            switch (ItemName.Substring(ItemName.Length - 1))
            {
                case "0":
                    spriteName = "a1-yifu";
                    break;
                case "1":
                    spriteName = "a1-shou";
                    break;
                case "2":
                    spriteName = "a1-kuzi";
                    break;
                case "3":
                    spriteName = "a1-xiezi";
                    break;
            }
        }

        // Both sprites get the same name, and the second argument is false when no name was
        // chosen.
        ItemType.SetSpriteNameEx(spriteName, !string.IsNullOrEmpty(spriteName));
        ItemTypeBg.SetSpriteNameEx(spriteName, !string.IsNullOrEmpty(spriteName));
    }

    /// <summary>
    /// 设置modelpoint点的缩放值
    /// </summary>
    /// <param name="scale"></param>
    public void ResetModelPointScale(Vector3 scale)
    {
        // The model point scale changes only for e and w rewards, so an item reused for another
        // type can be reset here.
        GobjModelPoint.transform.localScale = scale;
    }

}
