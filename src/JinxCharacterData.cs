/*
 * Plain data for one character. The currency type and the buy cost are guarded values. Each setter
 * stores an MD5Ex digest next to the value, and each getter recomputes the digest and throws if it
 * no longer matches. For this reason the two private value fields must only be written through
 * their properties; a direct write would make the next read throw.
 */
using System.Collections.Generic;
using Core;
using Core.Kernel;
using Core.Kernel.Cipher;
using UnityEngine;

public class JinxCharacterData
{
    public string characterId; //角色id
    public string characterName; //角色名
    public bool isOpen = false; //是否已解锁
    public string characterPrefabName; //角色预设
    public string characterNamePic; //角色名字图片
    public string characterIconName; //角色头像
    public string characterBtnIconName; //角色图标

    private string _characterCurrencyType; //角色购买价格货币类型: coin=金币，gold=美分
    private string _md5_characterCurrencyType = ""; //角色购买价格货币类型: coin=金币，gold=美分

    public string characterCurrencyType
    {
        get
        {
            // The check runs on every read, so it costs one digest computation each time.
            if (!_md5_characterCurrencyType.Equals(MD5Ex.encrypt(_characterCurrencyType)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _characterCurrencyType;
        }
        set
        {
            _characterCurrencyType = value;
            // The digest is refreshed in the same setter, keeping the value and its digest in
            // step.
            _md5_characterCurrencyType = MD5Ex.encrypt(_characterCurrencyType);
        }
    }

    private int _characterBuyCostCount = 0; //角色购买价格金额
    private string _md5_characterBuyCostCount = ""; //角色购买价格金额

    public int characterBuyCostCount
    {
        get
        {
            if (!_md5_characterBuyCostCount.Equals(MD5Ex.encrypt(_characterBuyCostCount)))
                throw new System.Exception("== memory is changed,内存被修改了 ==");
            return _characterBuyCostCount;
        }
        set
        {
            _characterBuyCostCount = value;
            _md5_characterBuyCostCount = MD5Ex.encrypt(_characterBuyCostCount);
        }
    }

    public int topLevel = 0; //角色天花板（最高等级）

    public float climpOriginTime = 0.0f; //原始爬升时间
    public float shieldOriginTime = 0.0f; //角色护盾原始可持续天湖
    public float doubleEnergyOriginTime = 0.0f; //角色双倍能量原始可持续时间
    public float kniefOriginTime = 0.0f; //角色切割刀飞行时间
    public float guiedMissleOriginTime = 0.0f; //角色导弹飞行时间
    public string selectedPicName; // 选择选角色界面  点击展开后显示的角色头像

    public List<CharacterUnlockHair> unlockHairList; //角色解锁发型列表
}
