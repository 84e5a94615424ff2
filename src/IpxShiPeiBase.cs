/*
 * Shifts configured Transforms' local positions according to the layout type and vectors in
 * IpxConfigData, then applies adjustable height and width offsets on top. In Start each instance
 * adds itself to a static list, applies a one-time shift for the current ShiPeiType (Gao moves the
 * height lists, Kuan the width lists), and hooks offset properties. The offset handlers move the
 * same lists by the change between the old and new offset. Jia lists move by the given vector, and
 * Jian lists move by it with one axis negated, so paired elements spread apart or draw together.
 * The static SetAll methods push one offset to every instance in the list, and OnDestroy takes the
 * instance out of it.
 */
using System.Collections.Generic;
using UnityEngine;

public class IpxShiPeiBase : MonoBehaviour {
    [HideInInspector]
    [SerializeField]
    List<IpxShiPeiData> JiaHighShiPeiList;
    [HideInInspector]
    [SerializeField]
    List<IpxShiPeiData> JianHighShiPeiList;
    [HideInInspector]
    [SerializeField]
    List<IpxShiPeiData> JiaWidthShiPeiList;
    [HideInInspector]
    [SerializeField]
    List<IpxShiPeiData> JianWidthShiPeiList;

    protected Vector2 GaoDuShiPei {
        get { return IpxConfigData.GaoDuShiPei; }
    }
    protected Vector2 KuanDuShiPei {
        get { return IpxConfigData.KuanDuShiPei; }
    }
    protected ShiPeiType curShiPeiType {
        get { return IpxConfigData.GetShiPeiType; }
    }

    void Start() {
        // The list is static and outlives any one instance, so OnDestroy must remove this entry.
        // Only instances whose Start has run are reached by SetAllGaoDuOffset and
        // SetAllKuanDuOffset.
        mCurShiPeiList.Add(this);
        // Any other ShiPeiType, such as MoRen, gets no initial shift.
        if (curShiPeiType == ShiPeiType.Gao)
            GaoDuShiPeiRefresh();
        else if (curShiPeiType == ShiPeiType.Kuan)
            KuanShiPeiRefresh();

        // The handlers move by the difference between the old and new offset, so offsets of 20 and
        // then 30 produce moves of 20 and then 10. Jia height items end 30 beyond the base shift,
        // not 50.
        mGaoDuOffset.AddEvent(GaoDuShiPeiRefreshOffset,-1,false);
        mGaoDuOffset.SetValue(IpxConfigData.GetShiPeiGaoDuOffset(), true);
        // When NeedShiPeiOffsetIsRootScale is set, no width handler is registered, and
        // SetKuanDuOffset and SetAllKuanDuOffset return early, so this class never applies a width
        // offset.
        if (!IpxConfigData.NeedShiPeiOffsetIsRootScale) {
            mKuanDuOffset.AddEvent(KuanDuShiPeiRefreshOffset, -1, false);
            mKuanDuOffset.SetValue(IpxConfigData.GetShiPeiKuanDuOffset(), true);
        }
    }
    void OnDestroy() {
        mCurShiPeiList.Remove(this);
    }

    public void SetGaoDuOffset(float offset) {
        mGaoDuOffset.Value = offset;
    }

    public void SetKuanDuOffset(float offset) {
        if (IpxConfigData.NeedShiPeiOffsetIsRootScale)
            return;
        mKuanDuOffset.Value = offset;
    }

    /// <summary>
    /// Jia height items move by the full GaoDuShiPei vector. Jian items keep x but have y negated,
    /// so (0, 40) moves Jia up 40 and Jian down 40.
    /// </summary>
    protected virtual void GaoDuShiPeiRefresh() {
        SetShiPeiCanShu(JiaHighShiPeiList, GaoDuShiPei);
        SetShiPeiCanShu(JianHighShiPeiList, new Vector2(GaoDuShiPei.x, -GaoDuShiPei.y));
    }

    /// <summary>
    /// This mirrors the height case on the x axis: (30, 0) moves Jia width items +30 and Jian width
    /// items -30.
    /// </summary>
    protected virtual void KuanShiPeiRefresh() {
        SetShiPeiCanShu(JiaWidthShiPeiList, KuanDuShiPei);
        SetShiPeiCanShu(JianWidthShiPeiList, new Vector2(-KuanDuShiPei.x, KuanDuShiPei.y));
    }

    /// <summary>
    /// Only the delta is applied because earlier offsets are already baked into the positions; an
    /// offset change from 10 to 4 moves Jia items by -6 and Jian items by +6.
    /// </summary>
    protected virtual void GaoDuShiPeiRefreshOffset(float beforeOffset, float afterOffset) {
        SetShiPeiCanShu(JiaHighShiPeiList, new Vector2(0, afterOffset - beforeOffset));
        SetShiPeiCanShu(JianHighShiPeiList, new Vector2(0, -(afterOffset - beforeOffset)));
    }

    protected virtual void KuanDuShiPeiRefreshOffset(float beforeOffset, float afterOffset) {
        SetShiPeiCanShu(JiaWidthShiPeiList, new Vector2(afterOffset - beforeOffset, 0));
        SetShiPeiCanShu(JianWidthShiPeiList, new Vector2(-(afterOffset - beforeOffset), 0));
    }

    /// <summary>
    /// Adds the vector to each Transform's local x and y and leaves z unchanged. Entries flagged
    /// HalfShiPeiCanShu get half, so (0, 40) moves them 20. Moves are relative, so running a
    /// refresh twice doubles the shift.
    /// </summary>
    protected void SetShiPeiCanShu(List<IpxShiPeiData> NeedChange, Vector2 ShiPeiCanShu) {
        for (int i = 0; i < NeedChange.Count; i++) {
            if (!NeedChange[i].HalfShiPeiCanShu) {
                NeedChange[i].ShiPeiZhuJian.localPosition = new Vector3(NeedChange[i].ShiPeiZhuJian.localPosition.x + ShiPeiCanShu.x, NeedChange[i].ShiPeiZhuJian.localPosition.y + ShiPeiCanShu.y, NeedChange[i].ShiPeiZhuJian.localPosition.z);
            } else {
                NeedChange[i].ShiPeiZhuJian.localPosition = new Vector3(NeedChange[i].ShiPeiZhuJian.localPosition.x + ShiPeiCanShu.x / 2, NeedChange[i].ShiPeiZhuJian.localPosition.y + ShiPeiCanShu.y / 2, NeedChange[i].ShiPeiZhuJian.localPosition.z);
            }
        }
    }

    private BindablePropertyUseOldValue<float> mGaoDuOffset = new BindablePropertyUseOldValue<float>(true, 0);
    private BindablePropertyUseOldValue<float> mKuanDuOffset = new BindablePropertyUseOldValue<float>(true, 0);
    private static List<IpxShiPeiBase> mCurShiPeiList = new List<IpxShiPeiBase>();
    public static void SetAllGaoDuOffset(float offset) {
        for (int i = 0; i < mCurShiPeiList.Count; i++) {
            mCurShiPeiList[i].SetGaoDuOffset(offset);
        }
    }
    public static void SetAllKuanDuOffset(float offset) {
        if (IpxConfigData.NeedShiPeiOffsetIsRootScale)
            return;
        for (int i = 0; i < mCurShiPeiList.Count; i++) {
            mCurShiPeiList[i].SetKuanDuOffset(offset);
        }
    }
}
