/*
 * Swaps this GameObject's main texture for a per-language image chosen from the current system
 * language string. ChangeTexture reads GameLanguageIP.sysLanguage, matches it against a fixed set
 * of language names, and passes the matching inspector-assigned texture, along with this
 * gameObject, to MaterialTool.SetGameObjetAllMainTextcure. It runs from both Awake and OnEnable,
 * so the image is picked on first activation and again each time the object is re-enabled.
 */
using UnityEngine;

/// <summary>
/// Each serialized Texture below holds one language's image. Any of them may be left unassigned in
/// the inspector; the non-English cases then fall back to EnglishTexture.
/// </summary>
public class ChangeMainTextcureByLangurage : MonoBehaviour
{
    /// <summary>
    /// 简体中文图
    /// </summary>
    [SerializeField] private Texture ChineseSimpleTexture;

    /// <summary>
    /// 英文图
    /// </summary>
    [SerializeField] private Texture EnglishTexture;

    /// <summary>
    /// 繁体中文图
    /// </summary>
    [SerializeField] private Texture ChineseTranditionalTexture;

    /// <summary>
    /// 韩语
    /// </summary>
    [SerializeField] private Texture KoreanTexture;

    /// <summary>
    /// 日语
    /// </summary>
    [SerializeField] private Texture JanpaneseTexture;

    /// <summary>
    /// 德语
    /// </summary>
    [SerializeField] private Texture GermanTexture;

    /// <summary>
    /// 法语
    /// </summary>
    [SerializeField] private Texture FrenchTexture;

    /// <summary>
    /// 葡萄牙语
    /// </summary>
    [SerializeField] private Texture PortugueseTexture;

    /// <summary>
    /// 西班牙语
    /// </summary>
    [SerializeField] private Texture SpanishTexture;

    /// <summary>
    /// 阿拉伯语
    /// </summary>
    [SerializeField] private Texture ArabicaTexture;

    /// <summary>
    /// 俄语
    /// </summary>
    [SerializeField] private Texture RussiaTexture;

    /// <summary>
    /// 越南语
    /// </summary>
    [SerializeField] private Texture VietnamesevTexture;

    /// <summary>
    /// Awake runs before the first OnEnable, so on first activation ChangeTexture runs twice in a
    /// row.
    /// </summary>
    private void Awake()
    {
        ChangeTexture();
    }

    /// <summary>
    /// Running again on every enable lets a language change made while the object was inactive show
    /// up the next time it is shown.
    /// </summary>
    private void OnEnable()
    {
        ChangeTexture();
    }

    /// <summary>
    /// 根据语言替换贴图
    /// </summary>
    private void ChangeTexture()
    {
        // 获取当前的语言
        string language = GameLanguageIP.sysLanguage;
        // The language string is read fresh on each call rather than cached. Matching is an exact,
        // case-sensitive string comparison. A value with no case here, whether an unlisted name or
        // different casing, matches nothing and leaves the current texture untouched.
        switch (language)
        {
            case "English":
                if (EnglishTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            // A C# 'or' pattern: any of these three strings selects the simplified Chinese image.
            case "Chinese" or "def_cn" or "Chines":
                // Example: if sysLanguage is "Chines" and ChineseSimpleTexture is unassigned, the
                // else branch applies EnglishTexture instead. Every case from here to the end
                // follows this same fallback.
                if (ChineseSimpleTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, ChineseSimpleTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "ChineseTraditional":
                if (ChineseTranditionalTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, ChineseTranditionalTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "Korean":
                if (KoreanTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, KoreanTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "Japanese":
                if (JanpaneseTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, JanpaneseTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "German":
                if (GermanTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, GermanTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "Spanish":
                if (SpanishTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, SpanishTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "French":
                if (FrenchTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, FrenchTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "Portuguese":
                if (PortugueseTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, PortugueseTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "Russian":
                if (RussiaTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, RussiaTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            // Cases are independent, so their order does not matter. Adding a language takes a new
            // Texture field and a new case of this same shape.
            case "Arabic":
                if (ArabicaTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, ArabicaTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
            case "Vietnamese":
                if (VietnamesevTexture != null)
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, VietnamesevTexture);
                }
                else
                {
                    MaterialTool.SetGameObjetAllMainTextcure(gameObject, EnglishTexture );
                }

                break;
        }
    }
}
