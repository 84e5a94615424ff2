/*
 * Shows the right localized variant of UI elements and fills NGUI labels with translated text,
 * font and font size for the current language. The generic changer activates one of two serialized
 * components by a Chinese-or-not test and exposes the active one through Cur, initialising lazily
 * if Cur is read before Start. The extension method SetLocalKey updates a label's key holders and
 * text in one call. JinxLocalizationUIShow runs once in Awake: it picks a font size and a font for
 * the language string, then pushes the translated text through its value setter, which applies
 * that font and size.
 */
using System;
using BrireRel;
using UnityEngine;

public class JinxLocalizationUIChangerGenerics<T> : MonoBehaviour where T : MonoBehaviour
{
	/// <summary>
	/// True for any of the three Chinese SystemLanguage values; it is re-read from GameLanguageIP
	/// on every access, not cached.
	/// </summary>
	protected bool NeedShowCn
	{
		get
		{
			return GameLanguageIP.systemLanguage == SystemLanguage.ChineseSimplified || GameLanguageIP.systemLanguage == SystemLanguage.ChineseTraditional || GameLanguageIP.systemLanguage == SystemLanguage.Chinese;
		}
	}

	private void Start()
	{
		this.Init();
	}

	/// <summary>
	/// The mIsInit guard makes repeated calls harmless, so Start and the Cur getter can both call
	/// this. Cn is activated when NeedShowCn is true and En otherwise, and mCur remembers the
	/// active one.
	/// </summary>
	protected virtual void Init()
	{
		if (this.mIsInit)
		{
			return;
		}
		this.mIsInit = true;
		this.Cn.SetActiveEx(this.NeedShowCn);
		this.En.SetActiveEx(!this.NeedShowCn);
		this.mCur = (this.NeedShowCn ? this.Cn : this.En);
	}

	public T Cur
	{
		get
		{
			// Lets Cur be read before Start has run. If mCur stays null after the first Init,
			// later calls return at the guard, so Cur then returns null.
			if (this.mCur == null)
			{
				this.Init();
			}
			return this.mCur;
		}
	}

	[SerializeField]
	protected T Cn;

	[SerializeField]
	protected T En;

	protected T mCur;

	protected bool mIsInit;
}

public class JinxLocalizationUIChangerHong : MonoBehaviour
{
	/// <summary>
	/// Always activates HaiWai and hides GuoNei, whatever the language.
	/// </summary>
	private void Awake()
	{
		this.HaiWai.SetActiveEx(true);
		this.GuoNei.SetActiveEx(false);
	}

	[CustomLabel("海外版本节点", 0f)]
	[SerializeField]
	private GameObject HaiWai;

	[CustomLabel("国内版本节点", 0f)]
	[SerializeField]
	private GameObject GuoNei;
}

public static class JinxLocalizationUIExtensions
{
	/// <summary>
	/// A null label is ignored. KEY and the random-string target are updated as well as the text,
	/// so components on the same label keep the new key.
	/// </summary>
	public static void SetLocalKey(this UILabel targetLab, string targetKey)
	{
		if (targetLab == null)
		{
			return;
		}
		JinxLocalizationUIShow localizationShow = targetLab.GetComponent<JinxLocalizationUIShow>();
		if (localizationShow != null)
		{
			localizationShow.KEY = targetKey;
		}
		UILabelSuiJiStringToTarget suiJiString = targetLab.GetComponent<UILabelSuiJiStringToTarget>();
		if (suiJiString != null)
		{
			suiJiString.SetTargetString(targetKey);
		}
		// The text is set last, to the service's translation for targetKey.
		targetLab.text = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(targetKey);
	}
}

public class JinxLocalizationUIShow : MonoBehaviour
{
	public string value
	{
		// Font and size are applied before the text, and only when isChangeFrontBylanguage is
		// false. A null FrontName or a FrontSize of 0 keeps the label's own setting.
		set
		{
			UILabel uilabel = base.GetComponent<UIWidget>() as UILabel;
			if (uilabel != null && !this.isChangeFrontBylanguage)
			{
				if (this.FrontName != null)
				{
					uilabel.trueTypeFont = this.FrontName;
				}
				if (this.FrontSize != 0)
				{
					uilabel.fontSize = this.FrontSize;
				}
			}
			// An empty value leaves the text unchanged. When the label is the label of a UIInput
			// in its parents, the value becomes that input's defaultText instead of the label
			// text.
			if (!string.IsNullOrEmpty(value))
			{
				UIInput uiinput = NGUITools.FindInParents<UIInput>(uilabel.gameObject);
				if (uiinput != null && uiinput.label == uilabel)
				{
					uiinput.defaultText = value;
					return;
				}
				uilabel.text = value;
			}
		}
	}

	private void Awake()
	{
		// Size and font must be chosen before OnLocalize, because the value setter it triggers is
		// what applies them.
		this.GetFrontSize();
		this.GetFrontName();
		this.OnLocalize();
	}

	private void OnLocalize()
	{
		UILabel component = base.GetComponent<UILabel>();
		if (component != null && JinxLocalizationUIShow._sysLanguage().Equals("Arabic") && this.ArabicInRight)
		{
			component.alignment = NGUIText.Alignment.Right;
		}
		// With no KEY, the label's current text becomes the key and is shown untranslated.
		// Otherwise the translation for KEY is shown.
		if (string.IsNullOrEmpty(this.KEY))
		{
			if (component != null)
			{
				this.KEY = component.text;
			}
			this.value = this.KEY;
			return;
		}
		this.value = JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(this.KEY);
	}

	private void GetFrontSize()
	{
		// Each language string picks its own size field; unknown strings use EnglishFrontSize. A
		// field left at 0 gives FrontSize 0, so the setter leaves the size alone. For example,
		// "Japanese" with JapaneseFrontSize 0 and KoreaFrontSize 28 yields 28.
		switch (JinxLocalizationUIShow._sysLanguage())
		{
		case "English":
			this.FrontSize = this.EnglishFrontSize;
			return;
		case "Chinese":
		case "Chines":
		case "def_cn":
			this.FrontSize = this.ChineseFrontSize;
			return;
		case "ChineseTraditional":
			if (this.ChineseTraditionalFrontSize != 0)
			{
				this.FrontSize = this.ChineseTraditionalFrontSize;
				return;
			}
			if (this.ChineseFrontSize != 0)
			{
				this.FrontSize = this.ChineseFrontSize;
				if (this.KoreaFrontSize != 0)
				{
					this.FrontSize = this.KoreaFrontSize;
				}
			}
			return;
		case "Korean":
			this.FrontSize = this.KoreaFrontSize;
			return;
		case "Japanese":
			if (this.JapaneseFrontSize != 0)
			{
				this.FrontSize = this.JapaneseFrontSize;
				return;
			}
			if (this.KoreaFrontSize != 0)
			{
				this.FrontSize = this.KoreaFrontSize;
			}
			return;
		case "German":
			this.FrontSize = this.GermanFrontSize;
			return;
		case "Spanish":
			this.FrontSize = this.SpanishFrontSize;
			return;
		case "French":
			this.FrontSize = this.FrenchFrontSize;
			return;
		case "Portuguese":
			this.FrontSize = this.PortugueseFrontSize;
			return;
		case "Russian":
			this.FrontSize = this.RussianFrontSize;
			return;
		case "Arabic":
			this.FrontSize = this.ArabicFrontSize;
			return;
		case "Vietnamese":
			this.FrontSize = this.VietnameseFrontSize;
			return;
		default:
			this.FrontSize = this.EnglishFrontSize;
			return;
		}
	}

	private void GetFrontName()
	{
		// A label whose current font name starts with "Normal" gets the Normal variant of the
		// language's font. This needs a UILabel with a trueTypeFont on this object.
		bool isNormalFont = base.GetComponent<UILabel>().trueTypeFont.name.StartsWith("Normal");
		switch (JinxLocalizationUIShow._sysLanguage())
		{
		case "Chinese":
		case "Chines":
		case "def_cn":
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalCN : ObjectHolder.Holder.commChinese);
			return;
		case "ChineseTraditional":
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalHK : ObjectHolder.Holder.commonChineseTraditional);
			return;
		case "Korean":
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalKR : ObjectHolder.Holder.commKorea);
			return;
		case "Japanese":
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalJP : ObjectHolder.Holder.commJapanese);
			return;
		case "Arabic":
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalAR : ObjectHolder.Holder.commArabic);
			return;
		case "Vietnamese":
			// isQiangZhiXiTi forces the Normal variant regardless of the current font.
			if (this.isQiangZhiXiTi)
			{
				this.FrontName = ObjectHolder.Holder.commNormalVN;
				return;
			}
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalVN : ObjectHolder.Holder.commVietnamese);
			return;
		default:
			if (this.isQiangZhiXiTi)
			{
				this.FrontName = ObjectHolder.Holder.commNormalEnglish;
				return;
			}
			this.FrontName = (isNormalFont ? ObjectHolder.Holder.commNormalEnglish : ObjectHolder.Holder.commEnglish);
			return;
		}
	}

	private static string _sysLanguage()
	{
		return GameLanguageIP.sysLanguage;
	}

	public static void SetFrontName(UILabel _lab)
	{
		// Matches its own set of language strings, including "ChineseSimplified", and always picks
		// the non-Normal fonts. Any other language leaves _lab's font unchanged.
		switch (JinxLocalizationUIShow._sysLanguage())
		{
		case "Chinese":
		case "ChineseSimplified":
			_lab.trueTypeFont = ObjectHolder.Holder.commChinese;
			return;
		case "ChineseTraditional":
			_lab.trueTypeFont = ObjectHolder.Holder.commonChineseTraditional;
			return;
		case "Korean":
			_lab.trueTypeFont = ObjectHolder.Holder.commKorea;
			return;
		case "Japanese":
			_lab.trueTypeFont = ObjectHolder.Holder.commJapanese;
			return;
		case "Arabic":
			_lab.trueTypeFont = ObjectHolder.Holder.commArabic;
			return;
		case "Vietnamese":
			_lab.trueTypeFont = ObjectHolder.Holder.commVietnamese;
			return;
		}
	}

	/// <summary>
	/// Localization key; when empty at Awake, it is filled from the label's text.
	/// </summary>
	public string KEY;

	/// <summary>
	/// Per-language font sizes; 0 means keep the label's size.
	/// </summary>
	public int ChineseFrontSize;

	public int ChineseTraditionalFrontSize;

	public int EnglishFrontSize;

	public int KoreaFrontSize;

	public int JapaneseFrontSize;

	public int GermanFrontSize;

	public int SpanishFrontSize;

	public int PortugueseFrontSize;

	public int FrenchFrontSize;

	public int ArabicFrontSize;

	public int RussianFrontSize;

	public int VietnameseFrontSize;

	public bool ArabicInRight;

	private Font FrontName;

	private int FrontSize;

	/// <summary>
	/// When true, forces the Normal font variant for Vietnamese and for languages outside the
	/// listed set.
	/// </summary>
	[HideInInspector]
	public bool isQiangZhiXiTi;

	/// <summary>
	/// When true, the value setter changes only text, never font or size.
	/// </summary>
	[HideInInspector]
	public bool isChangeFrontBylanguage;
}
