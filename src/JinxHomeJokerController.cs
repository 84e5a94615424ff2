/*
 * Gives the home scene's monster model a random look each time it is enabled. It picks one index
 * and asynchronously loads the matching texture. It then applies that texture and the rim colour
 * at the same index to the renderer's material. Both arrays hold 12 entries, so a single random
 * index selects a matching pair.
 */
using UnityEngine;

public class JinxHomeJokerController : MonoBehaviour
{
    [SerializeField] private Renderer m_render;
    private Material m_mat;

    /// <summary>
    /// Kept in the same order as MonsterTXNames. The entry at each index is the rim colour for the
    /// texture at that index.
    /// </summary>
    private Color[] MonsterRimColors =
    {
        new Color32(255, 144, 103, 255),
        new Color32(255, 171, 0, 255),
        new Color32(146, 255, 215, 255),
        new Color32(255, 144, 238, 255),
        new Color32(255, 186, 133, 255),
        new Color32(255, 202, 122, 255),
        new Color32(214, 120, 255, 255),
        new Color32(255, 176, 135, 255),
        new Color32(133, 245, 255, 255),
        new Color32(227, 227, 227, 255),
        new Color32(131, 189, 255, 255),
        new Color32(255, 0, 0, 255)
    };

    private string fmtTexture_monsterm12 = "Texture/SceneBg/monster/M_t_{0}";

    private string[] MonsterTXNames =
    {
        "hong",
        "senlin",
        "lv",
        "weilai",
        "fugu",
        "lv",
        "weilai",
        "yongchi",
        "chuyin",
        "bai",
        "dianyin",
        "last"
    };

    private void Start()
    {
        // Renderer.material gives this renderer its own material instance, so the colour and
        // texture changes do not reach other objects that share the asset.
        m_mat = m_render.material;
    }

    private void OnEnable()
    {
        // Read again here because OnEnable can run before Start, and the load callback needs
        // m_mat.
        m_mat = m_render.material;
        // Random.Range with integer bounds excludes the maximum, so Ran falls between 0 and 11
        // inclusive.
        var Ran = Random.Range(0, MonsterRimColors.Length);


        // The texture and the rim colour are both applied inside the load callback, so they change
        // together and only after loading finishes.
        ResourceManager.LoadTexture(string.Format(fmtTexture_monsterm12, MonsterTXNames[Ran]),
            delegate(Texture Monster)
            {
                ChangeMonsterTexture(Monster);
                ChangeMonsterRim(MonsterRimColors[Ran]);
            });
    }


    private void ChangeMonsterTexture(Texture texture)
    {
        // A failed load that yields a null texture leaves the current texture and skips nothing
        // else. The rim colour is still applied.
        if (m_mat != null && texture != null) SetTexture(m_mat, texture);
    }

    private void ChangeMonsterRim(Color Rim)
    {
        if (m_mat != null) SetMaterialRimColor(m_mat, Rim);
    }

    private void SetMaterialRimColor(Material mat, Color curColor)
    {
        // HasProperty lets shaders without these properties pass through unchanged instead of
        // receiving a value they do not use.
        if (mat != null && mat.HasProperty("_RimColor")) mat.SetColor("_RimColor", curColor);
    }

    private void SetTexture(Material mat, Texture texture)
    {
        if (mat != null && mat.HasProperty("_MainTex")) mat.SetTexture("_MainTex", texture);
    }
}
