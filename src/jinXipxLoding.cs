/*
 * Chooses between two backgrounds: BgIpx is shown only for ShiPeiType Gao, and Bg for every other
 * type.
 */
using UnityEngine;

public class jinXipxLoding : MonoBehaviour {
    [SerializeField]
    GameObject BgIpx;
    [SerializeField]
    GameObject Bg;

    ShiPeiType CurShipei {
        get { return IpxConfigData.GetShiPeiType; }
    }

    /// <summary>
    /// No Unity message in this class calls this method, so neither background changes until some
    /// caller invokes it.
    /// </summary>
    public void RefreshShiPei() {
        void BgShow(bool ipx,bool iphone) {
            BgIpx.SetActive(ipx);
            Bg.SetActive(iphone);
        }
        if (CurShipei == ShiPeiType.Gao) {
            BgShow(true, false);
        } else {
            BgShow(false, true);
        }
    }
}
