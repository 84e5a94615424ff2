/*
 * Fills one row of an event progress list. The background and index tints depend on completion, on
 * whether the row is current, and on a yesterday flag, and the target label shows either the count
 * or the localized COMPLETE text. SetProcessSprRewardICON reads the first character of the reward
 * id to pick a pooled weapon, equipment, head-icon or chest model, which it parents under the icon
 * sprite on layer 29, or an atlas sprite for q, t and a ids and for "yurenbi". Models arrive
 * through ObjectPool callbacks, and CleanObj resets a model's layer before handing it back to the
 * pool. ItemBar supplies SetItemBg, SetMainIntro and LabMainIntro.
 */
using BrireRel;
using UnityEngine;

public class JinxEventProcessRewardItem : ItemBar
{
    
    [SerializeField] private UISprite SprRewardICON;
    [SerializeField] private UISprite SprProcessGotit;
    [SerializeField] private UISprite SprIndexBG;
    [SerializeField] private UILabel LabProcessIndex;
    [SerializeField] private UILabel LabRewardCount;
    
    
    
    public void SetRewardItemBg(bool _isComplete, bool IsYestoday)
    {
        // Two flags give four colours: completed rows use alpha 152 and incomplete rows alpha 76,
        // with reddish tones for yesterday rows and bluish ones otherwise. For example, complete
        // and not yesterday gives (23,21,83,152).
        var ItemColor = _isComplete ? 
            IsYestoday?new Color32(255, 0, 32, 152):new Color32(23, 21, 83, 152):
            IsYestoday?new Color32(234, 110, 125, 76):new Color32(110, 157, 234, 76) ;
        SetItemBg("Player_white_point",ItemColor);

    }

    public void SetRewardIndexBG(bool isCurrent)
    {
        // The float Color is converted to Color32. The current index is orange, about
        // (255,127,0,255), and any other index is a dark tone with alpha about 100.
        Color32 _IndexBgColor = isCurrent?new Color(1f, 0.49803921568627450980392156862745f, 0f,1) : new Color(0.066666666666666666666666666666667f,0.058823529411764705882352941176471f,0.094117647058823529411764705882353f,0.39215686274509803921568627450980f) ;
        SprIndexBG.SetColorEx(_IndexBgColor);
    }
    public void SetTagetCount(int _TargetCount, bool _isComplete, bool IsYestoday)
    {
       
        // Completed rows replace the count with localized text and then apply the localized font;
        // incomplete rows show the number in a colour chosen by the yesterday flag.
        if (_isComplete)
        {
            Color32 _labcolor = new Color32(255,227,0,255);
            SetMainIntro(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("COMPLETE"), _labcolor);
            SetFront(LabMainIntro);
        }
        else
        {
            Color32 _labcolor = IsYestoday?new Color32(255, 157, 166, 255):new Color32(157,234,233,255);
            SetMainIntro(_TargetCount.ToString(), _labcolor);    
        }
        // The got-it mark is shown exactly when the row is complete.
        SprProcessGotit.gameObject.SetActive(_isComplete);
    }

    public void SetProcessIndexText(int _Index)
    {
        this.LabProcessIndex.SetTextEx(_Index);
    }

    public void SetLabRewardCountText(int _RewardCount)
    {
        // Prefixes an x, so 5 shows as "x5".
        this.LabRewardCount.SetTextEx("x"+_RewardCount.ToString());
    }
    
    public void SetProcessSprRewardICON(string _RewardID, UIAtlas UserheadICON, UIAtlas goodsAtlas)
    {
        
        // The flat sprite is shown only for ids that do not start with W, w, e, b, h or H, the
        // prefixes drawn as 3D models. An empty id makes Substring(0, 1) throw.
        SprRewardICON.enabled = (_RewardID.Substring(0, 1) != "W" && _RewardID.Substring(0, 1) != "w" && _RewardID.Substring(0, 1) != "e"&& _RewardID.Substring(0, 1) != "b" && _RewardID.Substring(0, 1) != "h"&& _RewardID.Substring(0, 1) != "H");
        // Children left from an earlier reward are handed back to the pool, always taking child 0,
        // before the new reward is requested.
        if (SprRewardICON.transform.childCount>0)
        {
            //原路退回父节点
            for (int i = 0; i < SprRewardICON.transform.childCount; i++)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(SprRewardICON.transform.GetChild(0).gameObject);
            }
            
        }
        if (_RewardID.Substring(0, 1) == "W"|| _RewardID.Substring(0, 1) == "w")
        {
            // Drops the prefix letter, so "w1203" gives 1203.
            int weaponid = int.Parse(_RewardID.Substring(1, _RewardID.Length - 1));
            ZuoLuoData weapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
                .GetZuoLuoData(weaponid);
            
            // Placement happens inside the pool callback, so it applies whenever the pool delivers
            // the object. Without Locate data the model keeps the transform it came with, and an
            // error is logged.
            ObjectPool.DefaultObjectPool.GetWeaponFromPool(weapon.PartPrefabPath, weaponPart =>
                {
                    weaponPart.transform.parent = SprRewardICON.transform;
                    if (weapon.Locate != null)
                    {
                        // Only x and y come from the configured icon position; z is forced to 0.
                        weaponPart.transform.localPosition = new Vector3(weapon.Locate.IconPocation.x,
                            weapon.Locate.IconPocation.y, 0f);
                        weaponPart.transform.localEulerAngles = weapon.Locate.IconAngles;
                        weaponPart.transform.localScale = weapon.Locate.IconScale;
                    }
                    else
                    {
                        Debug.LogError("没有配置武器ID=={dbWeapon.locUniqueId}的WeaponLocate配置");
                    }

                    // Layer 29 goes onto the whole model after it is parented; ReturnLayer later
                    // moves some prefixes to layer 8.
                    NGUITools.SetLayer(weaponPart, 29);
                    weaponPart.SetActive(true);
                },isShareMater: false);
        }
        
        else if (_RewardID.Substring(0, 1) == "e")
        {
           // Equipment ids are passed whole, including the 'e', unlike weapon ids. Without Locate
           // data the model is centred at 0.65 scale.
           IPartData equip = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_RewardID);
           ObjectPool.DefaultObjectPool.GetObjectFromPool(equip.PartPrefabPath, equipPart =>
           {
               equipPart.transform.parent = SprRewardICON.transform;
               if (equip.Locate!=null)
               {
                   equipPart.transform.localPosition = equip.Locate.IconPocation;
                   equipPart.transform.localEulerAngles = equip.Locate.IconAngles;
                   equipPart.transform.localScale = equip.Locate.IconScale;
               }
               else
               {
                   equipPart.transform.localPosition = Vector3.zero;
                   equipPart.transform.localEulerAngles = Vector3.zero;
                   equipPart.transform.localScale = Vector3.one*0.65f;
               }
               NGUITools.SetLayer(equipPart, 29);
               equipPart.SetActive(true);
           },isNeedIniteNew: true);
        }
        else if (_RewardID.Substring(0, 1) == "h"|| _RewardID.Substring(0, 1) == "H")
        {
            // Head icons ignore any Locate data and use a fixed offset, a 30 degree yaw and double
            // scale.
            IPartData headIcon = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetPartDataByPartId(_RewardID);

            ObjectPool.DefaultObjectPool.GetObjectFromPool(headIcon.PartPrefabPath, gameobject =>
            {
                GameObject Heads = gameobject;
                Heads.transform.parent = SprRewardICON.transform;
                Heads.transform.localPosition = new Vector3(0f,0f,-30);
                Heads.transform.localEulerAngles = new Vector3( 0 , 30, 0);
                Heads.transform.localScale =Vector3.one*2;
                NGUITools.SetLayer(Heads, 29);
                Heads.SetActive(true);
            },isNeedIniteNew: true);
        }
        else if ( _RewardID.Substring(0, 1) == "b")
        {
            // The prefab name is this prefix plus the full id, for example "b2" becomes
            // "InGameChest_b2". The prefab must have at least two children: the first has its
            // Animator restarted at time 0, and the second is hidden.
            ObjectPool.DefaultObjectPool.GetObjectFromPool("InGameChest_" + _RewardID, chest =>
            {
                chest.transform.parent = SprRewardICON.transform;
                chest.transform.localPosition = Vector3.zero;
                chest.transform.localEulerAngles = new Vector3(-90,-180,0);
                chest.transform.localScale =Vector3.one*11;
                NGUITools.SetLayer(chest, 29);
                chest.transform.GetChild(0).GetComponent<Animator>().Play("baoxiang_UI",0,0f);  
                chest.transform.GetChild(1).gameObject.SetActive(false);
                chest.SetActive(true);
            });
        }
        else if (_RewardID.Substring(0, 1) == "q" || _RewardID.Substring(0, 1) == "t")
        {
            // q, t and "yurenbi" ids use goodsAtlas and a ids use UserheadICON, each with a sprite
            // name taken from the reward service; any other prefix leaves the atlas and sprite
            // unchanged.
            SprRewardICON.atlas = goodsAtlas;
            SprRewardICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(_RewardID).spriteName;
        }
        else if (_RewardID.Substring(0, 1) == "a")
        {
            SprRewardICON.atlas = UserheadICON;
            SprRewardICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(_RewardID).spriteName;
        }
        else if(_RewardID=="yurenbi")
        {
          
            SprRewardICON.atlas = goodsAtlas;
            SprRewardICON.spriteName = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRewardService().GetGoodsInfo(_RewardID).spriteName;
   
        }

    }
    
   /// <summary>
   /// Only the first child is handled: its layer is reset, then it goes back to the pool.
   /// </summary>
   public void CleanObj()
    {
        if (SprRewardICON.transform.childCount>0)
        {
           
                ReturnLayer(SprRewardICON.transform.GetChild(0).gameObject);
                ObjectPool.DefaultObjectPool.returnObjectToPool(SprRewardICON.transform.GetChild(0).gameObject);
        }
    }

    private void ReturnLayer(GameObject gobj)
    {
        
        if (gobj!=null)
        {
            int WeaponLayer = 8;
            switch (gobj.name.Substring(0,1))
            {
                case "W":
                    NGUITools.SetLayer(gobj,WeaponLayer);
                    break;
                    case "I":
                        NGUITools.SetLayer(gobj,WeaponLayer);
                        break;
                        case "b":
                            NGUITools.SetLayer(gobj,WeaponLayer);
                            break;
            }
         
        }
    }
    
    private void SetFront(UILabel _lab)
    {
        // Applies the localized font to the label; only the COMPLETE text path uses it.
        JinxLocalizationUIShow.SetFrontName(_lab);
    }
}
