/*
 * Fills one reward row of an event's addition-item list: the bonus amount and icon, an optional
 * power range, a preview that is either a sprite or a pooled 3D model, and an action button whose
 * look depends on how the item is obtained. A caller sets up a row by calling SetClickUnlockFun,
 * SetAddtionInfo, SetATKinfo, SetSprModelICON, SetButtonZhuangtai and SetAdditionItemBg in any
 * order. Each setter writes only its own widgets, so a reused row keeps whatever a caller does not
 * set again. A click passes the stored info string to the callback, and reading that string checks
 * it against the hash kept beside it.
 */
using System;
using Core.Kernel.Cipher;
using UnityEngine;

public class JinxEventAddtionItemController : ItemBar
{
    /// <summary>
    /// Callback given the row's info string on click, and set together with it in
    /// SetClickUnlockFun.
    /// </summary>
    private Action<string> ClickUnlockFun;
    /// <summary>
    /// Raw backing text for info. It is written only through the info setter so that _md5_info
    /// stays in step with it.
    /// </summary>
    private string _info;
    [SerializeField]
    private UILabel LabATK;
    [SerializeField]
    private UILabel LabGotit;
    [SerializeField]
    private UILabel SprATKICON;
    public UILabel LabButton;
    public UILabel LabOffMessege;
    public UILabel LabYuanjia;
    [SerializeField]
    private UISprite SprButtonICON;
    [SerializeField]
    private UISprite SprButtonBG;
    [SerializeField]
    private UISprite SprButtonBG2;
    [SerializeField]
    private UISprite SprAddTypeBaifenhao;
    [SerializeField]
    private UISprite SprAddInfoBG;
    [SerializeField]
    private GameObject GobjATK;
    [SerializeField]
    private GameObject GobjEquipe;
    [SerializeField]
    private GameObject GobjTryEvtAddtion;
    public GameObject GobjClickButton;
    public ZBHuiZhangGetWayButtonUIViewModel LeiLiGetWayButton;
    public UISprite SprModelICON;

    /// <summary>
    /// Every read recomputes the MD5 of _info and compares it with the hash stored by the last
    /// write. A mismatch throws instead of returning, so the text can only change through this
    /// setter, and SetClickUnlockFun must run before any read.
    /// </summary>
    private string info
    {
        get
        {
            if (!_md5_info.Equals(MD5Ex.encrypt(_info)))
            {
                throw new Exception("== memory is changed,内存被修改了 ==");
            }
            return _info;
        }
        set
        {
            _info = value;
            _md5_info = MD5Ex.encrypt(_info);
        }
    }

    /// <summary>
    /// Hash of the last value written through info, recorded by the setter.
    /// </summary>
    private string _md5_info = "";

    /// <summary>
    /// Sends only the first preview child back to the pool, after ReturnLayer has reset its layer.
    /// </summary>
    public void CleanObj()
    {
        if (this.SprModelICON.transform.childCount > 0)
        {
            this.ReturnLayer(this.SprModelICON.transform.GetChild(0).gameObject);
            ObjectPool.DefaultObjectPool.returnObjectToPool(this.SprModelICON.transform.GetChild(0).gameObject);
        }
    }

    /// <summary>
    /// Resets the object to layer 8 when its name starts with "W", "I" or "b", and leaves other
    /// names alone. A null object is skipped, but an empty name makes Substring throw.
    /// </summary>
    private void ReturnLayer(GameObject gobj)
    {
        if (gobj != null)
        {
            var layer = 8;
            var firstLetter = gobj.name.Substring(0, 1);
            if (firstLetter == "W")
            {
                NGUITools.SetLayer(gobj, layer);
            }
            else if (firstLetter == "I" || firstLetter == "b")
            {
                NGUITools.SetLayer(gobj, layer);
            }
        }
    }

    /// <summary>
    /// Clears the old preview, then shows either a pooled model or a sprite, and finally moves the
    /// icon to _POS in both cases.
    /// </summary>
    public void SetSprModelICON(bool isModel, Vector3 _POS, string _SprName = "", string _modelName = "")
    {
        if (this.SprModelICON.transform.childCount > 0)
        {
            // Each pass takes the current first child, sets it to layer 8 and hands it to the
            // pool.
            for (var i = 0; i < this.SprModelICON.transform.childCount; i++)
            {
                var gameObject = this.SprModelICON.transform.GetChild(0).gameObject;
                NGUITools.SetLayer(gameObject, 8);
                ObjectPool.DefaultObjectPool.returnObjectToPool(gameObject);
            }
        }

        if (isModel)
        {
            // With a model shown, the sprite itself is hidden so that only the loaded object
            // parented under it is visible.
            this.SprModelICON.enabled = false;
            this.SetModel(_modelName);
        }
        else
        {
            this.SprModelICON.enabled = true;
            this.SprModelICON.spriteName = _SprName;
        }

        this.SprModelICON.transform.localPosition = _POS;
    }

    /// <summary>
    /// Stores the value through the hashed info property, so the later click check succeeds for
    /// this value.
    /// </summary>
    public void SetClickUnlockFun(string value, Action<string> _ClickUnlockFun)
    {
        this.info = value;
        this.ClickUnlockFun = _ClickUnlockFun;
    }

    /// <summary>
    /// The power row appears only when _isweapon is true. Its text and grade icon are filled only
    /// when weapon data is also given, and otherwise the previous text stays.
    /// </summary>
    public void SetATKinfo(bool _isweapon, ZuoLuoData _currentWeapon = null)
    {
        if (_isweapon && _currentWeapon != null)
        {
            // Gives "current / top", with NGUI colour tags greying the slash part and the end of
            // the line. For example, values 120 and 300 give "120 [AFAFAFFF]/ 300[AFAFAFFF]", with
            // each number formatted by IntTool.ToStringEX.
            var text = IntTool.ToStringEX(_currentWeapon.UIChuShiMeiLi) + " [AFAFAFFF]/ " + IntTool.ToStringEX(_currentWeapon.UITopMeiLi) + "[AFAFAFFF]";
            this.SetLabATKText(text);
            XinZBExpansion.SetPinJieLabel(this.SprATKICON, _currentWeapon.PinJie);
        }

        this.GobjATK.SetActive(_isweapon);
    }

    /// <summary>
    /// Owned items show the equipped marker, and unowned ones show the buy or unlock button. The
    /// LeiLi get-way button is hidden first, so SetBtnToHuiZhang has to be called after this if it
    /// is wanted.
    /// </summary>
    public void SetButtonZhuangtai(bool _isown, int _getway, string price, string TryKeyName = "")
    {
        this.GobjClickButton.SetActive(!_isown);
        this.GobjEquipe.SetActive(_isown);
        BrireRel.UIViewEx.SetTextEx(this.LabGotit,
            JinxServiceFactory.SharedJinxServiceFactory()
                .GetQuaviRiaDataService().GetLanguage("Event_EventDetailPage_additionItems_Equieped_Tips"));
        this.LeiLiGetWayButton.HideView();
        if (!_isown)
        {
            this.SetButtonIFnotOWN(_getway, price, TryKeyName);
        }
        else
        {
            this.GobjTryEvtAddtion.SetActive(false);
        }
    }

    /// <summary>
    /// Swaps the normal button for the LeiLi get-way button, refreshed from the config looked up by
    /// leiLiNumber.
    /// </summary>
    public void SetBtnToHuiZhang(int leiLiNumber)
    {
        BrireRel.UIViewEx.SetActiveEx(this.GobjClickButton, false);
        var leiLiConfig = JinxServiceFactory.SharedJinxServiceFactory().GetLeiLiDataManager()
            .GetLeiLiConfig(leiLiNumber);
        this.LeiLiGetWayButton.RefreshHuiZhangUi(leiLiConfig);
        this.LeiLiGetWayButton.ShowView(true);
    }

    /// <summary>
    /// A type of "0" marks a percentage bonus and any other value marks a multiplier. For example,
    /// ("5", "0") shows "+5" with the percent sprite and the label at x 98, while ("5", "1") shows
    /// "X5" at x 107 with the percent sprite hidden.
    /// </summary>
    public void SetAddtionInfo(string _addcount, string _Type)
    {
        var isPercent = "0".Equals(_Type);
        var localPosition = this.LabMainIntro.transform.localPosition;
        localPosition.x = isPercent ? 98f : 107f;
        this.SetLabAddtionCountText(isPercent ? "+" + _addcount : "X" + _addcount);
        // GetAddtionSprName ignores the type passed in and picks the sprite from this GameObject's
        // name.
        this.SetAddTypeICON(this.GetAddtionSprName(_Type));
        this.LabMainIntro.transform.localPosition = localPosition;
        this.SprAddTypeBaifenhao.gameObject.SetActive(isPercent);
    }

    /// <summary>
    /// Owned or trial items get full-colour text and icon, and other items are drawn in greys.
    /// IsYestoday picks between two tints for the info background when active, and always for the
    /// row background.
    /// </summary>
    public void SetAdditionItemBg(bool _isown, bool _isTry, bool IsYestoday)
    {
        if (_isown || _isTry)
        {
            this.LabMainIntro.color = new Color32(byte.MaxValue, 253, 174, byte.MaxValue);
            this.SprAddTypeBaifenhao.color = new Color32(byte.MaxValue, 253, 174, byte.MaxValue);
            this.SprMainICON.color = new Color(1f, 1f, 1f);
            BrireRel.UIViewEx.SetColorEx(this.SprAddInfoBG,
                IsYestoday ? new Color32(byte.MaxValue, 0, 54, 150) : new Color32(0, 181, byte.MaxValue, 150));
        }
        else
        {
            this.LabMainIntro.color = new Color32(129, 129, 129, byte.MaxValue);
            this.SprAddTypeBaifenhao.color = new Color32(129, 129, 129, byte.MaxValue);
            this.SprMainICON.color = new Color32(83, 83, 83, byte.MaxValue);
            BrireRel.UIViewEx.SetColorEx(this.SprAddInfoBG, new Color32(0, 0, 0, 43));
        }

        BrireRel.UIViewEx.SetColorEx(this.ItemBG,
            IsYestoday ? new Color32(byte.MaxValue, 110, 128, 76) : new Color32(110, 157, 234, 76));
    }

    /// <summary>
    /// The first letter of the id picks the source. "W" or "w" loads a weapon model and "E" or "e"
    /// loads a part, while any other prefix loads nothing. An empty id makes Substring throw.
    /// </summary>
    private void SetModel(string _ItemID)
    {
        if (_ItemID.Substring(0, 1) == "W" || _ItemID.Substring(0, 1) == "w")
        {
            // The rest of the id is parsed as the weapon number, so "W12" gives 12. Text after the
            // letter that is not a number makes int.Parse throw.
            var weaponId = int.Parse(_ItemID.Substring(1, _ItemID.Length - 1));
            var zuoLuoData = JinxServiceFactory.SharedJinxServiceFactory()
                .GetZuoLuoDataService().GetZuoLuoData(weaponId);
            // Runs when the pool hands back the object. It parents the object under the preview
            // sprite, places it from the weapon's Locate data shifted 0.3 left, then sets it to
            // layer 29 and activates it.
            Action<GameObject> action = delegate(GameObject gameobject)
            {
                var gameObject = gameobject;
                gameObject.transform.parent = this.SprModelICON.transform;
                if (zuoLuoData.Locate != null)
                {
                    gameObject.transform.localPosition = new Vector3(zuoLuoData.Locate.IconPocation.x - 0.3f,
                        zuoLuoData.Locate.IconPocation.y, 0f);
                    gameObject.transform.localEulerAngles = zuoLuoData.Locate.IconAngles;
                    gameObject.transform.localScale = zuoLuoData.Locate.IconScale;
                }
                else
                {
                    Debug.LogError("没有配置武器ID=={dbWeapon.locUniqueId}的WeaponLocate配置");
                }

                NGUITools.SetLayer(gameObject, 29);
                gameObject.SetActive(true);
            };
            ObjectPool.DefaultObjectPool.GetWeaponFromPool(zuoLuoData.PartPrefabPath, action, true, false,
                null, null, true);
        }
        else if (_ItemID.Substring(0, 1) == "e" || _ItemID.Substring(0, 1) == "E")
        {
            // Parts are looked up by the whole id string, prefix letter included.
            var partDataByPartId = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService()
                .GetPartDataByPartId(_ItemID);
            Action<GameObject> action = delegate(GameObject gameobject)
            {
                var gameObject = gameobject;
                gameObject.transform.parent = this.SprModelICON.transform;
                if (partDataByPartId.Locate != null)
                {
                    // Configured parts are offset by +5 on x and -17.9 on y from their
                    // IconPocation.
                    gameObject.transform.localPosition = new Vector3(partDataByPartId.Locate.IconPocation.x + 5f,
                        partDataByPartId.Locate.IconPocation.y - 17.9f, 0f);
                    gameObject.transform.localEulerAngles = partDataByPartId.Locate.IconAngles;
                    gameObject.transform.localScale = partDataByPartId.Locate.IconScale;
                }
                else
                {
                    // Without Locate data, a part falls back to a fixed position, rotation and a
                    // uniform scale of 200.
                    gameObject.transform.localPosition = new Vector3(7f, -8f, -24f);
                    gameObject.transform.localEulerAngles = new Vector3(-90f, 180f, 0f);
                    gameObject.transform.localScale = Vector3.one * 200f;
                }

                NGUITools.SetLayer(gameObject, 29);
                gameObject.SetActive(true);
            };
            ObjectPool.DefaultObjectPool.GetObjectFromPool(partDataByPartId.PartPrefabPath, action, null, null, true,
                false);
        }
    }

    private void SetLabAddtionCountText(string text)
    {
        BrireRel.UIViewEx.SetTextEx(this.LabMainIntro, text);
    }

    private void SetAddTypeICON(string _SprName)
    {
        this.SetMainICON(_SprName, Color.white, null);
    }

    /// <summary>
    /// The discount text is shown only for get-ways 1 and 3, when paying is possible and the item
    /// is not owned. In every other case its parent object is hidden.
    /// </summary>
    public void SetOffMessege(string _offmessage, int getway, bool _iswon)
    {
        if (getway == 3 || getway == 1)
        {
            if (GameGate.sharedInstance.CanPay() && !_iswon)
            {
                BrireRel.UIViewEx.SetTextEx(this.LabOffMessege, _offmessage);
                this.LabOffMessege.gameObject.transform.parent.gameObject.SetActive(true);
                return;
            }
        }

        this.LabOffMessege.gameObject.transform.parent.gameObject.SetActive(false);
    }

    /// <summary>
    /// Same rule as SetOffMessege, applied to the original-price label.
    /// </summary>
    public void SetYuanjia(string _Yuanjia, int getway, bool _iswon)
    {
        if (getway == 3 || getway == 1)
        {
            if (GameGate.sharedInstance.CanPay() && !_iswon)
            {
                BrireRel.UIViewEx.SetTextEx(this.LabYuanjia, _Yuanjia);
                BrireRel.UIViewEx.SetActiveEx(this.LabYuanjia.transform.parent, true);
                return;
            }
        }

        this.LabYuanjia.gameObject.transform.parent.gameObject.SetActive(false);
    }

    private void SetButtonBG(Color _color, Color _color2)
    {
        this.SprButtonBG.color = _color;
        this.SprButtonBG2.color = _color2;
    }

    private void SetButtonICON(Color _color, string _SprName = "")
    {
        if (!string.IsNullOrEmpty(_SprName))
        {
            BrireRel.UIViewEx.SetSpriteNameEx(this.SprButtonICON, _SprName);
        }

        BrireRel.UIViewEx.SetColorEx(this.SprButtonICON, _color);
    }

    private void SetLabButtonText(string text)
    {
        BrireRel.UIViewEx.SetTextEx(this.LabButton, text);
    }

    private void SetLabATKText(string text)
    {
        BrireRel.UIViewEx.SetTextEx(this.LabATK, text);
    }

    /// <summary>
    /// Resets the icon size, the red background, the font size and the trial marker first. A reused
    /// row then starts each case from the same state before the branch on get-way changes it.
    /// </summary>
    private void SetButtonIFnotOWN(int _getway, string price, string TryKeyName = "")
    {
        this.SprButtonICON.height = 55;
        this.SprButtonICON.width = 55;
        this.SetButtonBG(new Color32(byte.MaxValue, 52, 84, byte.MaxValue), new Color32(151, 0, 23, byte.MaxValue));
        this.LabButton.fontSize = 22;
        this.GobjTryEvtAddtion.SetActive(false);
        switch (_getway)
        {
            // Get-way 0 always shows the lock.
            case 0:
                this.SetButtonUnlock();
                break;
            // Get-way 1 shows a coin icon with the price text formatted by the server time
            // service's culture.
            case 1:
                this.SetButtonICON(Color.white, "Player_Icon_Coins_Big");
                BrireRel.UIViewEx.SetSpriteSizeEx(this.SprButtonICON, 55, 55);
                this.SetLabButtonText(string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0}", price));
                this.LabButton.fontSize = 25;
                break;
            // Get-way 2 shows the video icon with "GET_IT" text, or the lock when paying is not
            // possible.
            case 2:
                if (GameGate.sharedInstance.CanPay())
                {
                    this.SetButtonICON(Color.white, "Kanguanggao");
                    BrireRel.UIViewEx.SetSpriteSizeEx(this.SprButtonICON, 45, 45);
                    this.SetLabButtonText(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                        .GetLanguage("GET_IT"));
                }
                else
                {
                    this.SetButtonUnlock();
                }

                break;
            // Get-way 3 is a paid purchase. price must be an integer string, or int.Parse throws.
            // The label then uses the DaiBi price if that can be used, otherwise the DouZuan price
            // when IsPayForDouZuan is set, and otherwise the RMB price.
            case 3:
                if (GameGate.sharedInstance.CanPay())
                {
                    var purchaseStringByPrice =
                        JinxBillingService.SharedJinxBillingService.GetPurchaseStringByPrice(int.Parse(price));
                    if (JinxBillingService.SharedJinxBillingService.CanUseDianQuanGouMai(purchaseStringByPrice))
                    {
                        this.SetButtonICON(Color.white, "DaiBiIcon");
                        BrireRel.UIViewEx.SetSpriteSizeEx(this.SprButtonICON, 32, 32);
                        this.SetLabButtonText(JinxBillingService.SharedJinxBillingService
                            .GetLocalizedPriceString(purchaseStringByPrice, price));
                    }
                    else if (JinxBillingService.IsPayForDouZuan)
                    {
                        this.SetButtonICON(Color.white, "DouZuan");
                        this.SetLabButtonText(JinxBillingService.SharedJinxBillingService
                            .GetLocalizedDouZuanPriceString(purchaseStringByPrice, price));
                    }
                    else
                    {
                        this.SetButtonICON(Color.white, "Player_Icon_meiyuan_Big");
                        this.SetLabButtonText(JinxBillingService.SharedJinxBillingService
                            .GetLocalizedRMBPriceString(purchaseStringByPrice, price));
                    }

                    this.LabButton.fontSize = 25;
                }
                else
                {
                    this.SetButtonUnlock();
                }

                break;
            // Get-way 4 is a trial. SetButtonInTry hides the click button that SetButtonZhuangtai
            // had just shown.
            case 4:
                this.SetButtonInTry(TryKeyName);
                break;
            // Any other get-way value is shown like get-way 1, but without the explicit 55×55 icon
            // resize.
            default:
                this.SetButtonICON(Color.white, "Player_Icon_Coins_Big");
                this.SetLabButtonText(string.Format(JinxServerTimeServiceImpl.cultureInfo, "{0}", price));
                this.LabButton.fontSize = 25;
                break;
        }
    }

    private void SetNoAD()
    {
        this.SprButtonICON.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides all three state objects, then shows one. When the trial time for TryKeyName has ended,
    /// the trial marker is shown with the equipped-tips text. Otherwise the equipped marker is
    /// shown with the "LinshiAddtion" text.
    /// </summary>
    private void SetButtonInTry(string TryKeyName)
    {
        this.GobjClickButton.SetActive(false);
        this.GobjEquipe.SetActive(false);
        this.GobjTryEvtAddtion.SetActive(false);
        if (JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().isEndTryEventAddtionTime(
                TryKeyName))
        {
            this.LabGotit.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("Event_EventDetailPage_additionItems_Equieped_Tips");
            this.GobjTryEvtAddtion.SetActive(true);
        }
        else
        {
            this.GobjEquipe.SetActive(true);
            this.LabGotit.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
                .GetLanguage("LinshiAddtion");
        }
    }

    /// <summary>
    /// The lock state uses a 40×40 lock icon, the "LOCKING" text and a black background over a
    /// faint white second layer.
    /// </summary>
    private void SetButtonUnlock()
    {
        this.SprButtonICON.height = 40;
        this.SprButtonICON.width = 40;
        this.SetButtonICON(Color.white, "SUO");
        this.SetLabButtonText(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService()
            .GetLanguage("LOCKING"));
        this.SetButtonBG(new Color32(0, 0, 0, byte.MaxValue), new Color32(byte.MaxValue, byte.MaxValue, byte.MaxValue, 50));
    }

    /// <summary>
    /// Passes the stored info to the callback if one is set. Reading info can throw if the stored
    /// text no longer matches its hash.
    /// </summary>
    private void ClickButton()
    {
        if (this.ClickUnlockFun != null)
        {
            this.ClickUnlockFun(this.info);
        }
    }

    /// <summary>
    /// Names "1", "83", "84", the empty name and any unlisted name all map to the score-up sprite.
    /// The other listed names map to their own sprites.
    /// </summary>
    private string GetAddtionSprName(string _type)
    {
        string result;
        switch (base.name)
        {
            case "1":
            case "83":
            case "84":
                result = "Player_Icon_scoreup_Big";
                break;
            case "2":
            case "41":
            case "35":
            case "32":
                result = "Player_Icon_Renwu_Monster";
                break;
            case "3":
                result = "Player_Icon_Perfectup_Big";
                break;
            case "4":
            case "81":
                result = "Palyer_Icon_Renwu_Sav";
                break;
            case "":
                result = "Player_Icon_scoreup_Big";
                break;
            default:
                result = "Player_Icon_scoreup_Big";
                break;
        }

        return result;
    }
}
