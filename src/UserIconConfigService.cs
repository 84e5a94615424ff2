/*
 * Loads the user icon table once and parses each row into a UserIcon. It indexes the results in
 * file order, as the subset with a buff, by icon name, and as id lists split by default-owned
 * versus needs-unlock. OnInitService builds everything. Each getter also builds lazily when its
 * collection is still null, and a rebuild replaces all five collections together.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class UserIconConfigService : SingleTon<UserIconConfigService>
{
    IList<UserIcon> UserIconList;
    IList<UserIcon> BuffUserIconList;
    IDictionary<string, UserIcon> DicSprNameUserICONList;

    /// <summary>
    /// 无法购买，默认拥有的id
    /// </summary>
    List<string> _MorenUserIconList;
    /// <summary>
    /// 需要购买可以解锁的id
    /// </summary>
    List<string> _NeedBuyUserIconList;

    public override void OnInitService()
    {
        InitUserICON();
    }

    public IList<UserIcon> GetUserIconList()
    {
        if (UserIconList == null)
        {
            InitUserICON();
        }
        return UserIconList;
    }
    public IList<UserIcon> GetBuffUserIconList()
    {
        if (BuffUserIconList == null)
        {
            InitUserICON();
        }
        return BuffUserIconList;
    }

    public List<string> GetMorenUserIconList()
    {
        if (_MorenUserIconList == null)
        {
            InitUserICON();
        }
        return _MorenUserIconList;
    }

    public List<string> GetNeedBuyUserIconList()
    {
        if (_NeedBuyUserIconList == null)
        {
            InitUserICON();
        }
        return _NeedBuyUserIconList;
    }

    public UserIcon GetUserIconBySpriteName(string SprName)
    {
        if (DicSprNameUserICONList == null)
        {
            InitUserICON();
        }
        // An unknown sprite name returns null instead of throwing.
        if (DicSprNameUserICONList.TryGetValue(SprName, out var conf))
        {
            return conf;
        }
        return null;
    }

    public List<UserIcon> GetAllUserIconList()
    {
        if (DicSprNameUserICONList == null)
        {
            InitUserICON();
        }
        return DicSprNameUserICONList.ToList(x => x.Value);
    }

    private void InitUserICON()
    {
        // Every collection is recreated before parsing, so a second call discards earlier results
        // instead of appending to them.
        UserIconList = new List<UserIcon>();
        BuffUserIconList = new List<UserIcon>();
        DicSprNameUserICONList = new Dictionary<string, UserIcon>();

        _MorenUserIconList = new List<string>();
        _NeedBuyUserIconList = new List<string>();
        UserIcon _UserIcon;
        string tempTextContent = JinxServiceFactory.SharedJinxServiceFactory().GetDownLoadServer().Load("UserICONNeiGou");
        string[] line = tempTextContent.Split('\n');
        // Starts at 1 to skip the header row.
        for (int i = 1; i < line.Length; ++i)
        {
            // The first blank line ends parsing; any rows after it are ignored.
            if (line[i].Trim().Length == 0) break;
            int index = 0;
            // Spaces split columns as well as tabs, so a value containing a space would shift
            // every later column.
            string[] otherStr = line[i].Split('\t', ' ');
            otherStr = DeleteStringBlank.DeleteBlank(otherStr);
            // Columns are read strictly in order through index. The sequence is id, icon name,
            // buff type, buff count, reward type, reward count, returned coins, sort index, two
            // display flags, unlock type, unlock cost, and five more unlock fields.
            var UniqueId = otherStr[index++];

            _UserIcon = new UserIcon();
            _UserIcon.UniqueId = UniqueId;
            _UserIcon.IconName = otherStr[index++];
            // NOTYPE is passed as the fallback for the buff type.
            _UserIcon.UseIconBuffType = EnumGetter<NewBuffType>.GetEnum(otherStr[index++], NewBuffType.NOTYPE);
            _UserIcon.BuffAddCount = FaLaoHuHang.JiaFaLao(otherStr[index++]);
            _UserIcon.ReturnReward = new()
            {
                rewardType = otherStr[index++],
                rewardCount = IntTool.Parse(otherStr[index++]),
            };
            //返还的钱币数
            _UserIcon.ReturnYuBi = FaLaoHuHang.JiaFaLao(otherStr[index++]);
            // int.Parse throws on malformed text, which aborts the whole load. bool.Parse accepts
            // only True or False, in any letter case.
            _UserIcon.SortIndex = int.Parse(otherStr[index++]);
            _UserIcon.OnlyShowInOwn = bool.Parse(otherStr[index++]);
            _UserIcon.HideInGreen = bool.Parse(otherStr[index++]);

            var unlockType = EnumGetter<ItemUnlockType>.GetEnum(otherStr[index++], ItemUnlockType.MoRenOwn);
            var tempUnlockCost = otherStr[index++];
            // The unlock cost is kept twice: once passed through FaLaoHuHang.JiaFaLao, and once as
            // raw text for the UI. The last column, JumpWay, reads otherStr[index] without
            // advancing it, for 17 columns in all.
            _UserIcon.UnlockConfig = new()
            {
                UnlockType = unlockType,
                UnlockCost = FaLaoHuHang.JiaFaLao(tempUnlockCost),
                UIUnlockCost = tempUnlockCost,
                Desc = otherStr[index++],
                JumpButtonName = otherStr[index++],
                TypeSpriteName = otherStr[index++],
                AtlasType = EnumGetter<AtlasTypes>.GetEnum(otherStr[index++], AtlasTypes.Common),
                JumpWay = EnumGetter<JumpWay>.GetEnum(otherStr[index], JumpWay.None),
            };
            _UserIcon.PrePath = GoodsConfigService.ShareSingleTon.GetRealResLuJin(UniqueId, true);

            UserIconList.Add(_UserIcon);
            // Dictionary.Add throws ArgumentException on a repeated key, so icon names must be
            // unique in the table.
            DicSprNameUserICONList.Add(_UserIcon.IconName, _UserIcon);

            if (_UserIcon.UseIconBuffType != NewBuffType.NOTYPE)
            {
                BuffUserIconList.Add(_UserIcon);
            }

            // Each icon goes into exactly one of the two id lists.
            if (_UserIcon.UnlockConfig.UnlockType == ItemUnlockType.MoRenOwn)
            {
                _MorenUserIconList.Add(_UserIcon.UniqueId);
            }
            else
            {
                _NeedBuyUserIconList.Add(_UserIcon.UniqueId);
            }
        }
    }
}
