/*
 * Caches a list of SpecialBone entries for each of six equipment parts on a character, and lets
 * callers fetch a part's list or toggle its special objects. GetSpecialBoneCache picks the list by
 * PartIndexType. ShowSpecialBoneCache walks that list and switches on or off only the bones
 * flagged as hideable.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

public class CharacterSpecialBoneCache : MonoBehaviour
{
    /// <summary>
    /// Each list starts empty and is returned by reference, so items added through
    /// GetSpecialBoneCache go straight into this cache.
    /// </summary>
    private List<SpecialBone> TopSpecialBone = new List<SpecialBone>();
    private List<SpecialBone> GlovesSpecialBone = new List<SpecialBone>();
    private List<SpecialBone> BottomSpecialBone = new List<SpecialBone>();
    private List<SpecialBone> BootsSpecialBone = new List<SpecialBone>();
    private List<SpecialBone> HairSpecialBone = new List<SpecialBone>();
    private List<SpecialBone> WeaponSpecialBone = new List<SpecialBone>();

    public List<SpecialBone> GetSpecialBoneCache(PartIndexType partIndexType)
    {
        // Fallback for a PartIndexType with no case below: a fresh empty list that is never
        // stored, so anything added to it is lost.
        List<SpecialBone> bone = new List<SpecialBone>();
        switch (partIndexType)
        {
            case PartIndexType.Top:
                bone = TopSpecialBone;
                break;
            case PartIndexType.Gloves:
                bone = GlovesSpecialBone;
                break;
            case PartIndexType.Bottom:
                bone = BottomSpecialBone;
                break;
            case PartIndexType.Boots:
                bone = BootsSpecialBone;
                break;
            case PartIndexType.Hair:
                bone = HairSpecialBone;
                break;
            case PartIndexType.Weapon:
                bone = WeaponSpecialBone;
                break;
        }

        return bone;
    }

    public void ShowSpecialBoneCache(PartIndexType partIndexType, bool show)
    {
        // Example: for Hair with three bones where only the second has CanHideSpecialGobj set,
        // only that bone's SpecialGobj changes, and the other two keep their current active state.
        var bone = GetSpecialBoneCache(partIndexType);
        for (int i = 0, imax = bone.Count; i < imax; i++)
        {
            if (bone[i].CanHideSpecialGobj)
            {
                bone[i].SpecialGobj.SetActiveEx(show);
            }
        }
    }
}
