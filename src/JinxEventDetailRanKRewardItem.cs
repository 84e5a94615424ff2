/*
 * Fills one bracket row of an event's final ranking rewards: a rank-range label, a divider tint
 * and a row of reward slots. SetRewardList asks the event service to parse the bracket's reward
 * string, then places the parsed entries into the trailing slots of RewardList and passes each one
 * to SetRewardItem. SetRewardItem first returns pooled models left in the slot by an earlier fill,
 * then shows either a pooled 3D model or an atlas sprite, chosen by the first letter of the reward
 * type. Models parented under a slot's icon stay there until the next fill of that slot or
 * CleanObjectFromPool, which also moves them back to layer 8.
 */
using UnityEngine;

public class JinxEventDetailRanKRewardItem : ItemBar
{
    /// <summary>
    /// 奖励的内容
    /// </summary>
    [SerializeField]
    public GameObject RewardList;
    /// <summary>
    /// 排名区间
    /// </summary>
    [SerializeField]
    private UILabel LabRankArea;

    /// <summary>
    /// 货币图集
    /// </summary>
    [SerializeField]
    private UIAtlas goodsAtlas;
    /// <summary>
    /// 装扮图集
    /// </summary>
    [SerializeField]
    private UIAtlas hairicon;

    /// <summary>
    /// 玩家头像图集
    /// </summary>
    [SerializeField]
    private UIAtlas UserheadICON;
    /// <summary>
    /// 排名中间分隔符
    /// </summary>
    [SerializeField]
    private UISprite RankInfoShuXian;

    /// <summary>
    /// Writes the range text and tints the divider sprite: a reddish colour when showing
    /// yesterday's results, a blue one otherwise.
    /// </summary>
    public void SetLabRankAreaText(string _text, bool IsYestoday)
    {
        BrireRel.UIViewEx.SetTextEx(LabRankArea, _text);
        if (IsYestoday)
        {
            RankInfoShuXian.color = new Color32(255, 110, 128, 255);
        }
        else
        {
            RankInfoShuXian.color = new Color32(110, 165, 217, 255);
        }
    }
    public void SetRewardList(EventFinalRankReward _FinRankReward, bool IsYestoday)
    {
        // Every slot is hidden first, so slots left over from a longer reward list stay hidden
        // after a refill with fewer rewards.
        for (int i = 0; i < RewardList.transform.childCount; i++)
        {
            RewardList.transform.GetChild(i).gameObject.SetActive(false);
        }


        // The bracket's reward string is turned into a list of type/count entries by the event
        // service; each entry fills one slot.
        var configlist = JinxServiceFactory.SharedJinxServiceFactory().GetJinxEventService().GetEventFinRankRewardListFromRewardStr(_FinRankReward.rewards);
        bool IsNomberOneReward = false;
        for (int i = 0; i < configlist.Count; i++)
        {
            // The first entry counts as the top reward only when there are at least four entries;
            // with three or fewer, no slot gets the highlight colour.
            IsNomberOneReward = configlist.Count >= 4 && i == 0;
            // Reward i goes to slot childCount - Count + i, so rewards fill the last slots: with 5
            // slots and 3 rewards they land in slots 2, 3 and 4, and slots 0 and 1 stay hidden.
            // RewardList needs at least as many children as parsed rewards.
            SetRewardItem(configlist[i].rewardType, configlist[i].rewardCount, RewardList.transform.GetChild(RewardList.transform.childCount - configlist.Count + i).GetComponent<ItemBar>(), IsYestoday, IsNomberOneReward);
        }

    }


    /// <summary>
    /// 设置奖励排名物品
    /// </summary>
    /// <param name="rewardType">物品类型ID</param>
    /// <param name="rewardCount">物品个数</param>
    /// <param name="_curitembar">奖励ItemBar</param>
    private void SetRewardItem(string rewardType, int rewardCount, ItemBar _curitembar, bool IsYestoday , bool IsNomberOneReward)
    {
        // Models pooled into this slot by an earlier fill are returned before a new one is
        // attached, so a reused slot does not keep the previous reward's model.
        if (_curitembar.SprMainICON.transform.childCount > 0)
        {
            for (int i = 0; i < _curitembar.SprMainICON.transform.childCount; i++)
            {
                GameObject obj = _curitembar.SprMainICON.transform.GetChild(0).gameObject;
                ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
            }
        }
        // A reward type of "-1" hides the slot; any other type shows its count as "x" plus the
        // number, e.g. "x5".
        if (rewardType != "-1")
        {
            _curitembar.SetMainIntro("x" + rewardCount.ToString(), Color.white);
            // The sprite is switched off for types starting with W, w, e, b, h or H, because the
            // branches below show a pooled 3D model under the icon for these.
            _curitembar.SprMainICON.enabled = !(rewardType.Substring(0, 1) == "W" || rewardType.Substring(0, 1) == "w"
                  || rewardType.Substring(0, 1) == "e" || rewardType.Substring(0, 1) == "b"
                  || rewardType.Substring(0, 1) == "h" || rewardType.Substring(0, 1) == "H");
            // The top-reward colour takes precedence over the yesterday/today tints; those two use
            // alpha 76 so the background stays translucent.
            if (IsNomberOneReward)
            {
                _curitembar.ItemBG.color = new Color32(255, 244, 154, 255);
            }
            else if (IsYestoday)
            {
                _curitembar.ItemBG.color = new Color32(255, 110, 127, (76));
            }
            else
            {
                _curitembar.ItemBG.color = new Color32(110, 157, 234, (76));
            }
            if (rewardType.Substring(0, 1) == "w" || rewardType.Substring(0, 1) == "W")
            {

                int recordID;
                // Everything after the first letter is parsed as the record id, e.g. "W12" gives
                // 12; int.Parse throws if that remainder is not a number.
                recordID = int.Parse(rewardType.Substring(1, rewardType.Length - 1));
                var zuoluoData = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(recordID);

                // The model arrives through the pool callback; it is parented under the icon and
                // placed with the record's Locate offset, angles and scale when Locate exists,
                // then moved to layer 29 and activated.
                ObjectPool.DefaultObjectPool.GetWeaponFromPool(zuoluoData.PartPrefabPath, (gameobject) =>
                {
                    GameObject weapobj = gameobject;
                    weapobj.transform.parent = _curitembar.SprMainICON.transform;
                    if (zuoluoData.Locate != null)
                    {
                        weapobj.transform.localPosition = new Vector3(zuoluoData.Locate.IconPocation.x, zuoluoData.Locate.IconPocation.y, 0);
                        weapobj.transform.localEulerAngles = zuoluoData.Locate.IconAngles;
                        weapobj.transform.localScale = zuoluoData.Locate.IconScale;
                    }
                    else
                    {
                        UnityEngine.Debug.LogError("没有配置武器ID=={dbWeapon.locUniqueId}的WeaponLocate配置");
                    }
                    NGUITools.SetLayer(weapobj, 29);
                    weapobj.SetActive(true);

                }, true, false, null, null, true);
            }
            else if (rewardType.StartsWith("e") || rewardType.StartsWith("E"))
            {
                // Equipment-part rewards are looked up by the full type string; the model gets a
                // fixed position and a scale of 223, with only its angles taken from the part's
                // Locate data.
                var equip = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType);
                ObjectPool.DefaultObjectPool.GetObjectFromPool(equip.PartPrefabPath, (gameobject) =>
                {
                    GameObject equipPart = gameobject;
                    equipPart.transform.parent = _curitembar.SprMainICON.transform;
                    equipPart.transform.localPosition = new Vector3(0, 0, -30);
                    equipPart.transform.localEulerAngles = equip.Locate.IconAngles;
                    equipPart.transform.localScale = Vector3.one * 223f;
                    NGUITools.SetLayer(equipPart, 29);
                    equipPart.SetActive(true);

                }, isNeedIniteNew: true);

            }
            else if (rewardType.StartsWith("h") || rewardType.StartsWith("H"))
            {


                // Same part lookup as the e/E branch, but with fixed angles (0, 30, 0) and a scale
                // of 2.
                var equip = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(rewardType);
                ObjectPool.DefaultObjectPool.GetObjectFromPool(equip.PartPrefabPath, (gameobject) =>
                {
                    GameObject equipPart = gameobject;
                    equipPart.transform.parent = _curitembar.SprMainICON.transform;
                    equipPart.transform.localPosition = new Vector3(0, 3, -30);
                    equipPart.transform.localEulerAngles = new Vector3(0, 30, 0);
                    equipPart.transform.localScale = Vector3.one * 2f;
                    NGUITools.SetLayer(equipPart, 29);
                    equipPart.SetActive(true);
                }, isNeedIniteNew: true);
            }
            else if (rewardType.Substring(0, 1) == "b")
            {
                // The chest prefab name is "InGameChest_" plus the full type, e.g. "b3" gives
                // "InGameChest_b3". It stays inactive while being positioned, then its first
                // child's Animator restarts "baoxiang_UI" from time 0 and its second child is
                // hidden.
                ObjectPool.DefaultObjectPool.GetObjectFromPool("InGameChest_" + rewardType, (gameobject) =>
                {
                    GameObject chest = gameobject;
                    chest.transform.parent = _curitembar.SprMainICON.transform;
                    chest.SetActive(false);
                    chest.transform.localPosition = Vector3.zero;
                    NGUITools.SetLayer(chest, 29);
                    chest.transform.localEulerAngles = new Vector3(-90, -180, 0);
                    chest.transform.localScale = Vector3.one * 16.9f;
                    chest.SetActive(true);
                    chest.transform.GetChild(0).GetComponent<Animator>().Play("baoxiang_UI", 0, 0);
                    chest.transform.GetChild(1).gameObject.SetActive(false);
                }, isNeedIniteNew: true);
            }
            else if (rewardType.Substring(0, 1) == "q" || rewardType.Substring(0, 1) == "t")
            {
                // Currency-type rewards show a 58x58 sprite from the goods atlas, with the sprite
                // name taken from the reward service.
                _curitembar.SprMainICON.atlas = goodsAtlas;
                _curitembar.SprMainICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType).spriteName;
                _curitembar.SprMainICON.width = 58;
                _curitembar.SprMainICON.height = 58;
            }
            else if (rewardType.Substring(0, 1) == "A" || rewardType.Substring(0, 1) == "a")
            {
                // Head-type rewards use the player head atlas at 62x62.
                _curitembar.SprMainICON.atlas = UserheadICON;
                _curitembar.SprMainICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType).spriteName;
                _curitembar.SprMainICON.width = 62;
                _curitembar.SprMainICON.height = 62;
            }
            else if (rewardType.StartsWith("k") || rewardType.StartsWith("K"))
            {
                // K-type rewards use the hair icon atlas at 62x62.
                _curitembar.SprMainICON.atlas = hairicon;
                _curitembar.SprMainICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(rewardType).spriteName;
                _curitembar.SprMainICON.width = 62;
                _curitembar.SprMainICON.height = 62;
                _curitembar.gameObject.SetActive(true);
            }


            // Types matching no branch still show the slot, with the count label and whatever
            // sprite settings the slot already held.
            _curitembar.gameObject.SetActive(true);
        }
        else
        {
            _curitembar.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 用来设置分隔符 是否显示 第一个要隐藏
    /// </summary>
    /// <param name="_isShow"></param>
    public void SetFenxianShow(bool _isShow)
    {
        // The row's background object serves as its divider; the caller hides it on the first row.
        ItemBG.gameObject.SetActive(_isShow);
    }

    /// <summary>
    /// 清理对象池对象
    /// </summary>
    public void CleanObjectFromPool()
    {
        // For each slot that holds a pooled model under its icon, the first such child has its
        // layer reset and is returned to the pool.
        for (int i = 0; i < RewardList.transform.childCount; i++)
        {
            ItemBar curItemBar = RewardList.transform.GetChild(i).GetComponent<ItemBar>();
            if (curItemBar.SprMainICON.transform.childCount > 0)
            {
                ReturnLayer(curItemBar.SprMainICON.transform.GetChild(0).gameObject);
                GameObject obj = curItemBar.SprMainICON.transform.GetChild(0).gameObject;
                ObjectPool.DefaultObjectPool.returnObjectToPool(obj);
            }
        }
    }

    private void ReturnLayer(GameObject gobj)
    {
        if (gobj != null)
        {
            int cleanLayer = 8;
            var type = gobj.name.Substring(0, 1);
            switch(type)
            {
                case "W":
                    NGUITools.SetLayer(gobj, cleanLayer);
                    break;
                case "I":
                    NGUITools.SetLayer(gobj, cleanLayer);
                    break;
                case "b":
                    NGUITools.SetLayer(gobj, cleanLayer);
                    break;
            }
        }
    }
}
