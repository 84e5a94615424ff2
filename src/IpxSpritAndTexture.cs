/*
 * Enlarges UITexture and UISprite sizes and shifts GameObjects once in Start, using the
 * IpxConfigData vector for the current ShiPeiType. For Gao, the height vector resizes the full and
 * half lists and moves the Up and Down object lists apart vertically. When isAdLiuHai is set,
 * GaoDuLiuKongJuli is first added to that vector's y. For Kuan, only the size lists change, and
 * any other type leaves everything as authored.
 */
using System.Collections.Generic;
using UnityEngine;
public class IpxSpritAndTexture : MonoBehaviour {

    /// <summary>
    /// When true, GaoDuLiuKongJuli is added to the y of the Gao vector before any use, which
    /// increases both the height growth and the vertical moves.
    /// </summary>
    [SerializeField]
    bool isAdLiuHai = true;

    [HideInInspector]
    [SerializeField]
    List<UITexture> TextureListShiPei;
    [HideInInspector]
    [SerializeField]
    List<UISprite> SpriteListShiPei;

    [HideInInspector]
    [SerializeField]
    List<UITexture> HalfTextureListShiPei;
    [HideInInspector]
    [SerializeField]
    List<UISprite> HalfSpriteListShiPei;

    [HideInInspector]
    [SerializeField]
    List<GameObject> UpGameobjectListShiPei;

    [HideInInspector]
    [SerializeField]
    List<GameObject> DownGameobjectListShiPei;

    ShiPeiType CurShiPei {
        get { return IpxConfigData.GetShiPeiType; }
    }

    private void Start() {
        if (CurShiPei == ShiPeiType.Gao) {
            GaoDuShiPeiRefresh();
        } else if (CurShiPei == ShiPeiType.Kuan) {
            KuanShiPeiReresh();
        }
    }

    private void GaoDuShiPeiRefresh() {
        Vector2 _ShiPeiShuJu = IpxConfigData.GaoDuShiPei;
        if(isAdLiuHai)
            _ShiPeiShuJu =new Vector2(_ShiPeiShuJu.x, _ShiPeiShuJu.y + IpxConfigData.GaoDuLiuKongJuli);

        // The vector is applied on both sides, so sizes grow by twice each component. With (10,
        // 20), width grows by 20 and height by 40, while the half lists get (5, 10) and grow by 10
        // and 20.
        SetTextureShiPeiForKuan(TextureListShiPei, _ShiPeiShuJu);
        SetSpriteShiPeiForKuan(SpriteListShiPei, _ShiPeiShuJu);
        SetTextureShiPeiForKuan(HalfTextureListShiPei, _ShiPeiShuJu / 2);
        SetSpriteShiPeiForKuan(HalfSpriteListShiPei, _ShiPeiShuJu / 2);

        SetGameobjectShiPeiCanShu(UpGameobjectListShiPei, _ShiPeiShuJu);
        // Up objects move by the vector and Down objects by it with y negated. x is not negated,
        // so both move the same way horizontally.
        SetGameobjectShiPeiCanShu(DownGameobjectListShiPei, new Vector2(_ShiPeiShuJu.x,-_ShiPeiShuJu.y));
    }

    /// <summary>
    /// Width mode changes sizes only; the Up and Down lists are not moved.
    /// </summary>
    private void KuanShiPeiReresh() {
        Vector2 _ShiPeiShuJu = IpxConfigData.KuanDuShiPei;
        SetTextureShiPeiForKuan(TextureListShiPei, _ShiPeiShuJu);
        SetSpriteShiPeiForKuan(SpriteListShiPei, _ShiPeiShuJu);
        SetTextureShiPeiForKuan(HalfTextureListShiPei, _ShiPeiShuJu / 2);
        SetSpriteShiPeiForKuan(HalfSpriteListShiPei, _ShiPeiShuJu / 2);
    }

    protected void SetTextureShiPeiForKuan(List<UITexture> ShiPeiTexture, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < ShiPeiTexture.Count; i++) {
            // The int cast truncates toward zero, so fractional growth is dropped: width 100 with
            // x 0.7 becomes (int)101.4, which is 101.
            ShiPeiTexture[i].width = (int)(ShiPeiTexture[i].width + ShiPeiCanShu.x * 2);
            ShiPeiTexture[i].height = (int)(ShiPeiTexture[i].height + ShiPeiCanShu.y * 2);
        }
    }

    protected void SetSpriteShiPeiForKuan(List<UISprite> ShiPeiSprite, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < ShiPeiSprite.Count; i++) {
            ShiPeiSprite[i].width = (int)(ShiPeiSprite[i].width + ShiPeiCanShu.x * 2);
            ShiPeiSprite[i].height = (int)(ShiPeiSprite[i].height + ShiPeiCanShu.y * 2);
        }
    }

    protected void SetGameobjectShiPeiCanShu(List<GameObject> NeedChange, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < NeedChange.Count; i++) {
            NeedChange[i].transform.localPosition = new Vector3(
                NeedChange[i].transform.localPosition.x + ShiPeiCanShu.x,
                NeedChange[i].transform.localPosition.y + ShiPeiCanShu.y,
                NeedChange[i].transform.localPosition.z);
        }
    }
}
