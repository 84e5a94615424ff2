/*
 * Drives one market item row: it holds references to its UI widgets, forwards text, sprites,
 * colours and visibility to them, and routes button presses back to callbacks supplied by the
 * caller. Each Set*Onclick method stores a delegate plus the values to pass, then points the
 * button's MyButton at a method on this object by name (onClickName and target). That method
 * replays the stored values into the delegate, so a Set*Onclick call must come before the matching
 * click. Goodscount and realmoneyType are kept beside a digest and checked on every read.
 */
using System;
using System.Collections.Generic;
using Core.Kernel.Cipher;
using BrireRel;
using UnityEngine;

public class JinxMarketItemBar : MonoBehaviour
{
	public UITexture Banner = null;

	public UISprite GoodsIcon = null;

	public UISprite MoneyIcon = null;

	public UISprite BuyButtonBG = null;

	public UISprite BuyButtonBGtishi = null;

	public UILabel Describe1 = null;

	public UILabel Describe2 = null;

	public UILabel ADprice = null;

	public UILabel time = null;

	public UILabel BuyButtonCishu = null;

	public GameObject Cishu = null;

	public UISprite BuyButtonicon = null;

	public UISprite BuyButtonADicon = null;

	public UILabel GoodsIcon1count = null;

	public UILabel GoodsIcon2count = null;

	public UILabel GoodsIcon3count = null;

	public UILabel GoodsIcon4count = null;

	public UILabel LabSaleOff = null;

	public UILabel LabGot = null;

	public GameObject Got = null;

	public GameObject Buy = null;

	public GameObject GobjWatchADBuy = null;

	public GameObject BannerPatical = null;

	public GameObject GobjItemInfoWindowBtn = null;

	public GameObject Recommend;

	//价格按钮
	public BuyButtonUIView ZhiGouBuyBtn = null;

	public BuyButtonUIView DianQuanBuyBtn = null;

	public BuyButtonUIView DouZuanBuyBtn = null;

	[SerializeField]
	private GameObject GobjSaleSpecialInfo;

	private string _Goodscount;

	/// <summary>
	/// The setter stores the value and its MD5Ex.encrypt digest together. The getter recomputes the
	/// digest and throws if the stored value no longer matches it, so every read of Goodscount can
	/// throw.
	/// </summary>
	protected string Goodscount
	{
		get
		{
			if (!this._md5_Goodscount.Equals(MD5Ex.encrypt(this._Goodscount)))
			{
				throw new Exception("== memory is changed,内存被修改了 ==");
			}
			return this._Goodscount;
		}
		set
		{
			this._Goodscount = value;
			this._md5_Goodscount = MD5Ex.encrypt(this._Goodscount);
		}
	}

	private string _realmoneyType;

	/// <summary>
	/// Guarded in the same way as Goodscount, against _md5_realmoneyType. GetRealMoneyType and the
	/// click handlers read it through this checked getter.
	/// </summary>
	protected string realmoneyType
	{
		get
		{
			if (!this._md5_realmoneyType.Equals(MD5Ex.encrypt(this._realmoneyType)))
			{
				throw new Exception("== memory is changed,内存被修改了 ==");
			}
			return this._realmoneyType;
		}
		set
		{
			this._realmoneyType = value;
			this._md5_realmoneyType = MD5Ex.encrypt(this._realmoneyType);
		}
	}

	public void SetBanner(string _readadd)
	{
		// With no Banner assigned the call does nothing, and no texture load is started.
		if (this.Banner != null)
		{
			// The texture is applied in the callback, so the banner keeps its old texture until
			// the load finishes.
			ResourceManager.LoadTexture(_readadd, delegate(Texture Texture)
			{
				this.Banner.mainTexture = Texture;
			});
		}
	}

	public void SetGoodsIcon(string iconName)
	{
		this.GoodsIcon.SetSpriteNameEx(iconName);
	}

	public void SetMoneyIcon(string iconName)
	{
		this.MoneyIcon.SetSpriteNameEx(iconName);
	}

	public void SetDescribe1(string Des)
	{
		this.Describe1.SetTextEx(Des);
	}

	public void SetDescribe1Position(Vector3 positions)
	{
		if (this.Describe1 != null)
		{
			this.Describe1.transform.localPosition = positions;
		}
	}

	public void SetDescribe2(string Des)
	{
		this.Describe2.SetTextEx(Des);
	}

	public void SetDianQuanPrice(string jiage)
	{
		this.DianQuanBuyBtn.SetLabPrice(jiage);
	}

	public void SetZhiGouPrice(string jiage)
	{
		this.ZhiGouBuyBtn.SetLabPrice(jiage);
	}

	public void SetDianQuanYuanjia(string yuanjia, bool _isShow)
	{
		this.DianQuanBuyBtn.ShowGobjYuanJia(_isShow);
		this.DianQuanBuyBtn.SetLabYuanJia(yuanjia);
	}

	public void SetZhiGouYuanjia(string yuanjia, bool _isShow)
	{
		this.ZhiGouBuyBtn.ShowGobjYuanJia(_isShow);
		this.ZhiGouBuyBtn.SetLabYuanJia(yuanjia);
	}

	public void SetGotzhuangtai(bool zhuangtai)
	{
		this.Got.SetActiveEx(zhuangtai);
	}

	public void SetGotLab(string _lab)
	{
		this.LabGot.SetTextEx(_lab);
	}

	public void SetLabDouZuanPrice(string price)
	{
		this.DouZuanBuyBtn.SetLabPrice(price);
	}

	public void SetLabYuanJiaDouZuanPrice(string price, bool show)
	{
		this.DouZuanBuyBtn.SetLabYuanJia(price);
		this.DouZuanBuyBtn.ShowGobjYuanJia(show);
	}

	/// <summary>
	/// DianQuan takes priority over the other two buttons. Otherwise exactly one of ZhiGou and
	/// DouZuan is shown. For example, (true, false, true) shows Buy with only DouZuanBuyBtn, and
	/// (true, true, true) shows only DianQuanBuyBtn.
	/// </summary>
	public void SetBuyzhuangtai(bool zhuangtai, bool canUseDianQuan, bool canUseDouZuan = false)
	{
		this.Buy.SetActiveEx(zhuangtai);
		if (canUseDianQuan)
		{
			this.DianQuanBuyBtn.SetActiveEx(true);
			this.ZhiGouBuyBtn.SetActiveEx(false);
			this.DouZuanBuyBtn.SetActiveEx(false);
		}
		else
		{
			this.DianQuanBuyBtn.SetActiveEx(false);
			this.ZhiGouBuyBtn.SetActiveEx(!canUseDouZuan);
			this.DouZuanBuyBtn.SetActiveEx(canUseDouZuan);
		}
	}

	public void SetWatchADBuyzhuangtai(bool zhuangtai)
	{
		this.GobjWatchADBuy.SetActiveEx(zhuangtai);
	}

	public void SetShowItemInfoWindowBtn(bool NeedShow)
	{
		this.GobjItemInfoWindowBtn.SetActiveEx(NeedShow);
	}

	/// <summary>
	/// Writes the same callback and value fields as SetWatchOnclick, so whichever of the two is
	/// called last decides what both buttons pass.
	/// </summary>
	public void SetOnclick(string type, string costtype, Action<string, string> _onclick)
	{
		this.ClickBuyButtonCallBack = _onclick;
		this.Goodscount = type;
		this.realmoneyType = costtype;
		if (this.Buy != null && this.Buy.GetComponent<MyButton>() != null)
		{
			this.Buy.GetComponent<MyButton>().onClickName = "Onclick";
			this.Buy.GetComponent<MyButton>().target = base.gameObject;
		}
	}

	public void SetWatchOnclick(string type, string costtype, Action<string, string> _onclick)
	{
		this.ClickBuyButtonCallBack = _onclick;
		this.Goodscount = type;
		this.realmoneyType = costtype;
		if (this.GobjWatchADBuy != null && this.GobjWatchADBuy.GetComponent<MyButton>() != null)
		{
			this.GobjWatchADBuy.GetComponent<MyButton>().onClickName = "Onclick";
			this.GobjWatchADBuy.GetComponent<MyButton>().target = base.gameObject;
		}
	}

	/// <summary>
	/// The rewards are copied into a new list, so later adds or removes on the caller's list do not
	/// change what OnclickSale passes. A null list throws on Count. It retargets the Buy button to
	/// OnclickSale, replacing any earlier Onclick or Onclick2 binding.
	/// </summary>
	public void SetSaleOnclick(List<JinxReward> _SaleReward, string costtype, string _saleid, Action<List<JinxReward>, string, string> _onclick)
	{
		List<JinxReward> list = new List<JinxReward>();
		for (int i = 0; i < _SaleReward.Count; i++)
		{
			list.Add(_SaleReward[i]);
		}
		this.ClickBuySaleButtonCallBack = _onclick;
		this.realmoneyType = costtype;
		this.SaleReward = list;
		this.SaleID = _saleid;
		if (this.Buy != null && this.Buy.GetComponent<MyButton>() != null)
		{
			this.Buy.GetComponent<MyButton>().onClickName = "OnclickSale";
			this.Buy.GetComponent<MyButton>().target = base.gameObject;
		}
	}

	public void SetOnclick2(Action _onclick)
	{
		this.ClickBuyButtonCallBack2 = _onclick;
		if (this.Buy != null && this.Buy.GetComponent<MyButton>() != null)
		{
			this.Buy.GetComponent<MyButton>().onClickName = "Onclick2";
			this.Buy.GetComponent<MyButton>().target = base.gameObject;
		}
	}

	/// <summary>
	/// Invokes the delegate stored by SetSaleOnclick. If no delegate has been stored the call
	/// fails, and reading realmoneyType can throw on a digest mismatch.
	/// </summary>
	public void OnclickSale()
	{
		this.ClickBuySaleButtonCallBack(this.SaleReward, this.realmoneyType, this.SaleID);
	}

	public void Onclick()
	{
		// Reads Goodscount and realmoneyType through their checked getters before invoking the
		// stored callback.
		this.ClickBuyButtonCallBack(this.Goodscount, this.realmoneyType);
	}

	public void Onclick2()
	{
		this.ClickBuyButtonCallBack2();
	}

	public void SetBuyButtonBGColor(Color TweentoColor)
	{
		this.BuyButtonBG.SetColorEx(TweentoColor, false);
	}

	public void SetBuyButtonBGtishiColor(Color TweentoColor)
	{
		this.BuyButtonBGtishi.SetColorEx(TweentoColor, false);
	}

	/// <summary>
	/// A positive count sets the label text and shows Cishu. Zero or a negative count hides both
	/// the label and Cishu.
	/// </summary>
	public void SetBuyButtonCishu(int num)
	{
		if (num > 0)
		{
			this.BuyButtonCishu.SetTextEx(num);
			this.Cishu.SetActiveEx(true);
		}
		else
		{
			this.BuyButtonCishu.SetActiveEx(false);
			this.Cishu.SetActiveEx(false);
		}
	}

	/// <summary>
	/// A null sprite name keeps the current sprite and only toggles visibility. A missing
	/// BuyButtonicon makes the call do nothing.
	/// </summary>
	public void SetBuyButtonICON(bool _bool, string _sprname = null)
	{
		if (this.BuyButtonicon != null)
		{
			if (_sprname != null)
			{
				this.BuyButtonicon.spriteName = _sprname;
			}
			this.BuyButtonicon.gameObject.SetActive(_bool);
		}
	}

	public void SetADBuyButtonICON(bool _bool, string _sprname = null)
	{
		if (this.BuyButtonADicon != null)
		{
			if (_sprname != null)
			{
				this.BuyButtonADicon.spriteName = _sprname;
			}
			this.BuyButtonADicon.gameObject.SetActive(_bool);
		}
	}

	public void SetIcon1rewardCount(int _count)
	{
		this.GoodsIcon1count.SetTextEx(_count);
	}

	public void SetIcon2rewardCount(int _count)
	{
		this.GoodsIcon2count.SetTextEx(_count);
	}

	/// <summary>
	/// An empty name does nothing. With no effect loaded, the prefab is loaded under this
	/// transform. If a different name is loaded, the old object is destroyed and the new one
	/// loaded. If the same name is loaded, nothing changes, including its layer.
	/// </summary>
	public void SetBannerPatical(int _layer, string _particalName = "")
	{
		if (_particalName != "")
		{
			if (this.BannerPatical == null)
			{
				ResourceManager.LoadPrefab("UI/Market/Partical/" + _particalName, delegate(GameObject GameObject)
				{
					this.BannerPatical = GameObject;
					// The object's name is set to the requested name, which later calls compare
					// against to decide whether to reload.
					this.BannerPatical.name = _particalName;
					this.BannerPatical.transform.localScale = Vector3.one;
					this.BannerPatical.transform.localPosition = Vector3.zero;
					this.BannerPatical.layer = _layer;
					int i = 0;
					// GetComponentsInChildren includes the root, so the whole hierarchy ends up on
					// _layer and renders with the banner's camera layer.
					Transform[] componentsInChildren = this.BannerPatical.transform.GetComponentsInChildren<Transform>();
					while (i < componentsInChildren.Length)
					{
						Transform transform = componentsInChildren[i];
						transform.gameObject.layer = _layer;
						i++;
					}
				}, base.transform);
			}
			else if (this.BannerPatical.name != _particalName)
			{
				UnityEngine.Object.Destroy(this.BannerPatical);
				ResourceManager.LoadPrefab("UI/Market/Partical/" + _particalName, delegate(GameObject GameObject)
				{
					this.BannerPatical = GameObject;
					this.BannerPatical.name = _particalName;
					this.BannerPatical.transform.localScale = Vector3.one;
					this.BannerPatical.transform.localPosition = Vector3.zero;
					this.BannerPatical.layer = _layer;
					int i = 0;
					Transform[] componentsInChildren = this.BannerPatical.transform.GetComponentsInChildren<Transform>();
					while (i < componentsInChildren.Length)
					{
						Transform transform = componentsInChildren[i];
						transform.gameObject.layer = _layer;
						i++;
					}
				}, base.transform);
			}
		}
	}

	public void SetTimeLabel(string _time)
	{
		this.time.SetTextEx(_time);
	}

	public void SetSaleOffLabel(string _saleoff)
	{
		this.LabSaleOff.SetTextEx(_saleoff);
	}

	public void SetSaleOffSize(int _labSize)
	{
		if (this.LabSaleOff != null)
		{
			this.LabSaleOff.fontSize = _labSize;
		}
	}

	/// <summary>
	/// Vector3.zero is treated as "leave unchanged", so the label can never be moved to the exact
	/// origin through this method.
	/// </summary>
	public void SetSaleOffPOS(Vector3 _POS)
	{
		if (this.LabSaleOff != null && _POS != Vector3.zero)
		{
			this.LabSaleOff.gameObject.transform.localPosition = _POS;
		}
	}

	/// <summary>
	/// As with position, a zero Euler vector is ignored rather than resetting the rotation to
	/// identity.
	/// </summary>
	public void SetSaleOffRot(Vector3 _Rot)
	{
		if (this.LabSaleOff != null && _Rot != Vector3.zero)
		{
			this.LabSaleOff.gameObject.transform.localRotation = Quaternion.Euler(_Rot);
		}
	}

	/// <summary>
	/// If Got has no MyButton, neither the callback nor the money type is stored.
	/// </summary>
	public void SetGotButtonOnclick(string _moneytype, Action<string> _onclick)
	{
		if (this.Got != null && this.Got.GetComponent<MyButton>() != null)
		{
			this.ClickGotButton = _onclick;
			this.GotButton = _moneytype;
			this.Got.GetComponent<MyButton>().onClickName = "OnclickGot";
			this.Got.GetComponent<MyButton>().target = base.gameObject;
		}
	}

	public void OnclickGot()
	{
		this.ClickGotButton(this.GotButton);
	}

	public void CloseWindows()
	{
		base.gameObject.SetActive(false);
	}

	public void SetSaleSpecialInfo(bool isShow)
	{
		this.GobjSaleSpecialInfo.SetActiveEx(isShow);
	}

	public void SetInfoWindow(string _infoLab, string _itemName)
	{
		this.InfoLab = _infoLab;
		this.ItemName = _itemName;
	}

	/// <summary>
	/// Uses GoodsIcon's current sprite and atlas together with the strings last stored by
	/// SetInfoWindow. Both strings start empty.
	/// </summary>
	private void ShowInfoWindow()
	{
		JinxCommonPopup.jinxCommonPopupInstance.ShowSaleItemInfoWindow(this.GoodsIcon.spriteName, this.GoodsIcon.atlas, this.ItemName, this.InfoLab);
	}

	public void SetRecommendShow(bool NeedShow)
	{
		this.Recommend.SetActiveEx(NeedShow);
	}

	/// <summary>
	/// Both digests start as empty strings and are replaced on the first assignment through the
	/// matching property setter.
	/// </summary>
	private string _md5_Goodscount = "";

	private string _md5_realmoneyType = "";

	public Action<string, string> ClickBuyButtonCallBack;

	public Action<List<JinxReward>, string, string> ClickBuySaleButtonCallBack;

	public Action ClickBuyButtonCallBack2;

	public Action<string> ClickGotButton;

	private string GotButton;

	private List<JinxReward> SaleReward;

	private string SaleID;

	private string InfoLab = "";

	private string ItemName = "";

	/// <summary>
	/// Goes through the checked getter, so callers get the same exception on a digest mismatch.
	/// </summary>
	public string GetRealMoneyType()
	{
		return this.realmoneyType;
	}
}
