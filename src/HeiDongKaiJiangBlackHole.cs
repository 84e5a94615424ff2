/*
 * Keeps one shared black-hole effect, created under the parent passed on the first call, with five
 * per-level particle children. Of these, only the child matching the requested reward level stays
 * active. The static refresh loads the effect if needed, hides it and then refreshes its
 * particles. ShowBlackHolePinJieParticle later makes it visible, so it needs a completed refresh
 * first, or BlackHole is still null.
 */
using System.Threading.Tasks;
using UnityEngine;
using BrireRel;


public class HeiDongKaiJiangBlackHole : MonoBehaviour
{

    /// <summary>
    /// Parent under which any missing per-level particle objects are loaded.
    /// </summary>
    [SerializeField] Transform gobjPinJieParticleParent;
    GameObject particle;

    [SerializeField] GameObject gobjSS;
    [SerializeField] GameObject gobjS;
    [SerializeField] GameObject gobjA;
    [SerializeField] GameObject gobjB;
    [SerializeField] GameObject gobjC;

    HeiDongRewardLevel? curLevel;

    /// <summary>
    /// Shared across all callers; Unity's == null is also true for a destroyed object, which
    /// triggers a reload.
    /// </summary>
    static HeiDongKaiJiangBlackHole BlackHole;
    public static async Task RefreshBlackHole(Transform parent, HeiDongRewardLevel level)
    {
        if (BlackHole == null)
        {
            BlackHole = await parent.AddChildEx<HeiDongKaiJiangBlackHole>("PrimitiveObjects/BigEvent/HeiHuZi/@@HeiHuZi_KaiJiangBlackHole");
        }
        BlackHole.name = "KaiJiangEffect";
        // Kept hidden until ShowBlackHolePinJieParticle is called.
        BlackHole.SetActiveEx(false);
        await BlackHole.RefreshBlackHole(level);
    }

    public static void ShowBlackHolePinJieParticle()
    {
        BlackHole.SetActiveEx(true);
    }

    /// <summary>
    /// Each slot is loaded only when empty, so particles already assigned in the prefab are reused.
    /// For level A, only gobjA ends up active and the other four are hidden.
    /// </summary>
    async Task RefreshBlackHole(HeiDongRewardLevel level)
    {
        if (!gobjSS)
        {
            gobjSS = await AddBlackHoleParticle(HeiDongRewardLevel.SS);
        }
        if (!gobjS)
        {
            gobjS = await AddBlackHoleParticle(HeiDongRewardLevel.S);
        }
        if (!gobjA)
        {
            gobjA = await AddBlackHoleParticle(HeiDongRewardLevel.A);
        }
        if (!gobjB)
        {
            gobjB = await AddBlackHoleParticle(HeiDongRewardLevel.B);
        }
        if (!gobjC)
        {
            gobjC = await AddBlackHoleParticle(HeiDongRewardLevel.C);
        }
        gobjSS.SetActiveEx(level == HeiDongRewardLevel.SS);
        gobjS.SetActiveEx(level == HeiDongRewardLevel.S);
        gobjA.SetActiveEx(level == HeiDongRewardLevel.A);
        gobjB.SetActiveEx(level == HeiDongRewardLevel.B);
        gobjC.SetActiveEx(level == HeiDongRewardLevel.C);
    }

    /// <summary>
    /// The path comes from the enum name, so level S loads ".../KaiJiangBlackHole_S".
    /// </summary>
    Task<GameObject> AddBlackHoleParticle(HeiDongRewardLevel level)
    {
        return gobjPinJieParticleParent.AddChildEx($"PrimitiveObjects/BigEvent/HeiHuZi/KaiJiangBlackHole_{level}");
    }

}
