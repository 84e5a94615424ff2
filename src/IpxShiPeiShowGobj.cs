/*
 * In Awake, activates at most one of three optional GameObjects, chosen by the current ShiPeiType:
 * Gao, Kuan or MoRen.
 */
using UnityEngine;

public class IpxShiPeiShowGobj : MonoBehaviour {
    
    [SerializeField]
    private GameObject IpxGobj;

    [SerializeField]
    private GameObject IpadGobj;

    [SerializeField]
    private GameObject IphoneGobj;

    public void Awake() {
        CheckGobjShow(IpxConfigData.GetShiPeiType);
    }

    /// <summary>
    /// Unassigned fields are skipped. Each assigned object is activated when its type matches and
    /// deactivated otherwise.
    /// </summary>
    private void CheckGobjShow(ShiPeiType curType) {
        if (IpxGobj != null) {
            IpxGobj.gameObject.SetActive(curType == ShiPeiType.Gao);
        }
        if (IpadGobj != null) {
            IpadGobj.gameObject.SetActive(curType == ShiPeiType.Kuan);
        }
        if (IphoneGobj != null) {
            IphoneGobj.gameObject.SetActive(curType == ShiPeiType.MoRen);
        }
    }
}
