/*
 * In Start, reshapes UITexture and UISprite widgets so that width divided by height matches
 * IpxConfigData.ScreenKuanGaoBi. The side that is recomputed depends on
 * NeedShiPeiOffsetIsRootScale. When it is set, width is kept and height is derived from it;
 * otherwise height is kept and width is derived.
 */
using System.Collections.Generic;
using UnityEngine;

public class ShiPeiByScreenBiLi : MonoBehaviour {

    [HideInInspector]
    [SerializeField]
    List<UITexture> TextureListShiPei;
    [HideInInspector]
    [SerializeField]
    List<UISprite> SpriteListShiPei;

    bool isKuanShiPei {
        get { return IpxConfigData.NeedShiPeiOffsetIsRootScale; }
    }

    float KuanGaoBi {
        get { return IpxConfigData.ScreenKuanGaoBi; }
    }

    private void Start() {
        RefreshShiPei();
    }

    private void RefreshShiPei() {
        SetTextureShiPeiForKuan(TextureListShiPei, KuanGaoBi);
        SetSpriteShiPeiForKuan(SpriteListShiPei, KuanGaoBi);
    }

    protected void SetTextureShiPeiForKuan(List<UITexture> ShiPeiTexture, float KuanGaoBi) {
        for (int i = 0; i < ShiPeiTexture.Count; i++) {
            if (isKuanShiPei) {
                // Width 300 with ratio 1.5 gives height (int)(300 / 1.5), which is 200. The cast
                // drops any fraction.
                ShiPeiTexture[i].height= (int)(ShiPeiTexture[i].width/KuanGaoBi);
            } else {
                // Height 200 with ratio 1.5 gives width 300, truncated to an int.
                ShiPeiTexture[i].width = (int)(ShiPeiTexture[i].height * KuanGaoBi);
            }
        }
    }

    /// <summary>
    /// Applies the same rule as for textures, widget by widget.
    /// </summary>
    protected void SetSpriteShiPeiForKuan(List<UISprite> ShiPeiSprite, float KuanGaoBi) {
        for (int i = 0; i < ShiPeiSprite.Count; i++) {
            if (isKuanShiPei) {
                ShiPeiSprite[i].height = (int)(ShiPeiSprite[i].width / KuanGaoBi);
            } else {
                ShiPeiSprite[i].width = (int)(ShiPeiSprite[i].height * KuanGaoBi);
            }
        }
    }
}
