/*
 * Resizes NGUI panels, sprites and textures from the serialized lists by the offsets that
 * IpxShiPeiBase exposes as GaoDuShiPei and KuanDuShiPei. Each override runs the base hook first
 * and then applies one of the vectors: full lists get the whole offset and Half lists get half of
 * it. Every helper adds twice the x to the width and twice the y to the height, so a widget grows
 * by the offset on both sides. The changes add to the current size rather than resetting from a
 * stored one.
 */
using System.Collections.Generic;
using UnityEngine;
public class IpxShiPeiDaiPannel : IpxShiPeiBase {
    
    [HideInInspector]
    [SerializeField]
    private List<UIPanel> PanelListShiPei;

    [HideInInspector]
    [SerializeField]
    private List<UISprite> SpriteListShiPei;
    [HideInInspector]
    [SerializeField]
    private List<UISprite> HalfSpriteListShiPei;

    [HideInInspector]
    [SerializeField]
    private List<UISprite> SpriteListShiPeiKuan;
    [HideInInspector]
    [SerializeField]
    private List<UISprite> HalfSpriteListShiPeiKuan;

    [HideInInspector]
    [SerializeField]
    private List<UITexture> TextureListShiPeiGao;
    [HideInInspector]
    [SerializeField]
    private List<UITexture> HalfTextureListShiPeiGao;

    [HideInInspector]
    [SerializeField]
    private List<UITexture> TextureListShiPeiKuan;
    [HideInInspector]
    [SerializeField]
    private List<UITexture> HalfTextureListShiPeiKuan;

    [HideInInspector]
    [SerializeField]
    private List<UIPanel> HengBanPanelListShiPei;

    protected override void GaoDuShiPeiRefresh() {
        base.GaoDuShiPeiRefresh();
        SetPannelShiPei(PanelListShiPei, GaoDuShiPei);
        // Horizontal panels take the width offset even in the height refresh, so both refreshes
        // widen them.
        SetPannelShiPeiForHengBanPanel(HengBanPanelListShiPei, KuanDuShiPei);
        SetSpriteShiPei(SpriteListShiPei, GaoDuShiPei);
        // Dividing a Vector2 halves both components: an offset of (0, 40) becomes (0, 20), which
        // adds 40 to the height instead of 80.
        SetSpriteShiPei(HalfSpriteListShiPei, GaoDuShiPei / 2);
        SetTextureShiPei(TextureListShiPeiGao, GaoDuShiPei);
        SetTextureShiPei(HalfTextureListShiPeiGao, GaoDuShiPei / 2);
    }

    protected override void KuanShiPeiRefresh() {
        base.KuanShiPeiRefresh();
        SetPannelShiPei(PanelListShiPei, KuanDuShiPei);
        SetPannelShiPeiForHengBanPanel(HengBanPanelListShiPei, KuanDuShiPei);
        SetSpriteShiPei(SpriteListShiPeiKuan, KuanDuShiPei);
        SetSpriteShiPei(HalfSpriteListShiPeiKuan, KuanDuShiPei / 2);
        SetTextureShiPei(TextureListShiPeiKuan, KuanDuShiPei);
        SetTextureShiPei(HalfTextureListShiPeiKuan, KuanDuShiPei / 2);
    }

    /// <summary>
    /// Applies only the change between the two offsets. Moving from 10 to 25 passes (0, 15) and
    /// grows the height by 30, and only the panel list and the full sprite list follow it.
    /// </summary>
    protected override void GaoDuShiPeiRefreshOffset(float beforeOffset, float afterOffset) {
        base.GaoDuShiPeiRefreshOffset(beforeOffset, afterOffset);
        SetPannelShiPei(PanelListShiPei, new Vector2(0, afterOffset - beforeOffset));
        SetSpriteShiPei(SpriteListShiPei, new Vector2(0, afterOffset - beforeOffset));
    }

    protected void SetPannelShiPei(List<UIPanel> ShiPeiPanel, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < PanelListShiPei.Count; i++) {
            // Keeps the clip centre (x, y) and enlarges the size (z, w). For example, an offset of
            // (12, 0) adds 24 to the clip width.
            ShiPeiPanel[i].baseClipRegion = new Vector4(ShiPeiPanel[i].baseClipRegion.x, ShiPeiPanel[i].baseClipRegion.y, ShiPeiPanel[i].baseClipRegion.z + ShiPeiCanShu.x * 2, ShiPeiPanel[i].baseClipRegion.w + ShiPeiCanShu.y * 2);
        }
    }

    protected void SetPannelShiPeiForHengBanPanel(List<UIPanel> ShiPeiPanel, Vector2 ShiPeiCanShu) {
        // Negative width offsets are ignored, so these panels are never narrowed here.
        if (ShiPeiCanShu.x < 0)
            return;
        for (int i = 0; i < HengBanPanelListShiPei.Count; i++) {
            // clipOffset is saved before the new region is set and written back afterwards, so the
            // resize leaves the panel's offset as it was.
            Vector2 clipOffset = HengBanPanelListShiPei[i].clipOffset;
            HengBanPanelListShiPei[i].baseClipRegion = new Vector4(ShiPeiPanel[i].baseClipRegion.x, ShiPeiPanel[i].baseClipRegion.y, ShiPeiPanel[i].baseClipRegion.z + ShiPeiCanShu.x * 2, ShiPeiPanel[i].baseClipRegion.w);
            HengBanPanelListShiPei[i].clipOffset = clipOffset;
        }
    }

    protected void SetSpriteShiPei(List<UISprite> ShiPeiSprite, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < ShiPeiSprite.Count; i++) {
            // The int cast truncates the sum: an x of 2.5 adds 5, but 2.25 adds 4.5, which
            // truncates to 4 for a positive width.
            ShiPeiSprite[i].width = (int)(ShiPeiSprite[i].width + ShiPeiCanShu.x * 2);
            ShiPeiSprite[i].height = (int)(ShiPeiSprite[i].height + ShiPeiCanShu.y * 2);
        }
    }

    protected void SetTextureShiPei(List<UITexture> ShiPeiTexture, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < ShiPeiTexture.Count; i++) {
            ShiPeiTexture[i].width = (int)(ShiPeiTexture[i].width + ShiPeiCanShu.x * 2);
            ShiPeiTexture[i].height = (int)(ShiPeiTexture[i].height + ShiPeiCanShu.y * 2);
        }
    }
}
