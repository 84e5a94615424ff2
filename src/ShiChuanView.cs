/*
 * Shows several try-on characters side by side, each wearing one trial outfit, and lets the view
 * model rotate them left or right. DoInitialize records each slot's local position and scale. The
 * Move methods rotate that list and reapply it, so every child takes a neighbour's pose, and then
 * play a slide animation. IniteCharaterClothAndWeapon loads one character model per slot over
 * successive frames and files each model by trial id, which PlayDangQianModelShiChuanDongHua later
 * uses. The remaining setters only push text or active states to UI objects.
 */
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
public class ShiChuanView : ViewBase
{
    [SerializeField] private UILabel LabClothName = null;
    [SerializeField] private GameObject ShiChuanFankui = null;
    [SerializeField] private UILabel LabLeftTryTimes = null;
    [SerializeField] private UILabel LabMaxATK = null;
    [SerializeField] private GameObject GobjShiChuanBth = null;
    [SerializeField] private GameObject GobjYiShiChuanBth = null;
    [SerializeField] private Transform TransCharacterParent = null;
    /// <summary>
    /// Holds one [position, scale] pair per child of TransCharacterParent, in child order;
    /// DoInitialize fills it and the Move methods rotate it.
    /// </summary>
    List<Vector3[]> ListCharacterLocPosAndScale = new List<Vector3[]>();
    /// <summary>
    /// Keyed by ShiChuanID and filled by the load callbacks, so it stays empty until the models
    /// finish loading.
    /// </summary>
    Dictionary<int, GameObject> RoleModelList = new Dictionary<int, GameObject>();
    public void IniteCharaterClothAndWeapon(List<ShiChuanData> temp)
    {
        base.StartCoroutine(DelaySetCloth(temp));
    }
    /// <summary>
    /// Loads one model per child slot and yields a frame after each request. The callback receives
    /// the slot index i, so temp must have at least as many entries as there are slots, and entry i
    /// dresses the model in slot i.
    /// </summary>
    private IEnumerator DelaySetCloth(List<ShiChuanData> temp)
    {
        int chanaracterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        string defaultid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
        JinxCharacterData Temp = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(defaultid);

        // The same skin, looked up by "k000", is applied to every model.
        LuFeiData dbskin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData("k000");
        for (int i = 0; i < TransCharacterParent.childCount; i++)
        {
            ResourceManager.LoadPrefab("PrimitiveObjects/InGameCharacters/CharacterMod/" + Temp.characterPrefabName
                        , (GameObject _roleModel, int index) =>
                        {
                            ModelNodeAttrs.changeCharacterSkin(_roleModel, dbskin);
                            SwitchAnimationPlayerInUI mTimelinePlayer = _roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
                            ShanZhiData clothmodel = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetShanZhiData(temp[index].TryClothID);
                            // Hair parts are skipped here because hair is applied separately below
                            // from TryHairID.
                            for (int partIndex = 0; partIndex < clothmodel.PartDataList.Count; partIndex++)
                            {
                                if (clothmodel.PartDataList[partIndex].PartType != ZBPartType.FaXing)
                                {
                                    JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleModel,chanaracterId,clothmodel.PartDataList[partIndex],false,false);
                                }
                            }
                            // Part type 4 is set with an id formed from TryHairID plus "_4"; for
                            // example, "h01" becomes "h01_4".
                            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(_roleModel, chanaracterId, 4, (temp[index].TryHairID + "_4"), false, false);
                            // The first child of the weapon joint is hidden so the trial outfit
                            // shows without the default weapon.
                            GameObject _RoleDefaultPhysicalWeapon = _roleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).gameObject;
                            mTimelinePlayer.SetAnimationControllerToSuitPage();
                            _RoleDefaultPhysicalWeapon.SetActive(false);
                            // Dictionary.Add throws on an existing key, so two entries with the
                            // same ShiChuanID cannot both be stored.
                            RoleModelList.Add(temp[index].ShiChuanID, _roleModel);
                        }
                        , TransCharacterParent.GetChild(i).GetChild(0), i);
            yield return null;
        }
    }

    public void ShichuanEffect(bool isShow)
    {
        ShiChuanFankui.SetActiveEx(isShow);
    }
    protected override void DoInitialize()
    {
        ListCharacterLocPosAndScale = new List<Vector3[]>();
        for (int i = 0; i < TransCharacterParent.childCount; i++)
        {
            // Stores each slot's starting pose so that rotations move poses around instead of
            // accumulating offsets.
            ListCharacterLocPosAndScale.Add(new Vector3[] { TransCharacterParent.GetChild(i).localPosition, TransCharacterParent.GetChild(i).localScale });
        }
    }
    public void SetBthStatue(bool isShiChuan)
    {
        GobjShiChuanBth.SetActiveEx(!isShiChuan);
        GobjYiShiChuanBth.SetActiveEx(isShiChuan);
    }
    public void SetClothName(string ClothName)
    {
        LabClothName.SetTextEx(ClothName);
    }

    public void SetTryTimes(int LeftTryTimes,int MaxTimes)
    {
        // Produces "<localized label> left / max"; with 2 tries left out of 3, that is "<label> 2
        // / 3".
        LabLeftTryTimes.SetTextEx(string.Format("{0} {1} / {2}",JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage("Try_Free_Times"), IntTool.ToStringEX(LeftTryTimes), MaxTimes));
    }
    public void SetTryMaxATK(int MaxATK)
    {
        LabMaxATK.SetTextEx(IntTool.ToStringEX(MaxATK));
    }

    /// <summary>
    /// Rotates the poses so the last one goes to the front: with three slots, [A, B, C] becomes [C,
    /// A, B], and child i takes the pose child i-1 had.
    /// </summary>
    public void MoveLeftTryCloth()
    {
        // The last pose is saved first because the loop overwrites the last element before index 0
        // is filled.
        Vector3[] firstVector3 = ListCharacterLocPosAndScale[ListCharacterLocPosAndScale.Count - 1];
        for (int i = ListCharacterLocPosAndScale.Count - 1; i >=0; i--)
        {
            if (i == 0)
            {
                ListCharacterLocPosAndScale[i] = firstVector3;
            }
            else
            {
                ListCharacterLocPosAndScale[i] = ListCharacterLocPosAndScale[i - 1];
            }
        }
        ChangeDiffrentCharacter();
        MakeModelMoveLeft();
    }
    /// <summary>
    /// Rotates the other way: [A, B, C] becomes [B, C, A], so each child takes the next child's
    /// pose and the first pose wraps to the end.
    /// </summary>
    public void MoveRightTryCloth()
    {
        Vector3[] lastVector3 = ListCharacterLocPosAndScale[0];
        for (int i = 0; i < ListCharacterLocPosAndScale.Count; i++)
        {
            if (i < ListCharacterLocPosAndScale.Count - 1)
            {
                ListCharacterLocPosAndScale[i] = ListCharacterLocPosAndScale[i + 1];
            }
            else
            {
                ListCharacterLocPosAndScale[i] = lastVector3;
            }
        }
        ChangeDiffrentCharacter();
        MakeModelMoveRight();
    }
    private void ChangeDiffrentCharacter()
    {
        for (int i = 0; i < TransCharacterParent.childCount; i++)
        {
            TransCharacterParent.GetChild(i).localPosition = ListCharacterLocPosAndScale[i][0];
            TransCharacterParent.GetChild(i).localScale = ListCharacterLocPosAndScale[i][1];
        }
    }
    private void MakeModelMoveLeft()
    {
        // Stopping first restarts the slide clip from the beginning even if an earlier one is
        // still playing.
        TransCharacterParent.GetComponent<Animation>().Stop();
        TransCharacterParent.GetComponent<Animation>().Play("ShiChuanAnimaLeft");
    }
    private void MakeModelMoveRight()
    {
        TransCharacterParent.GetComponent<Animation>().Stop();
        TransCharacterParent.GetComponent<Animation>().Play("ShiChuanAnimaRight");
    }
    public void PlayDangQianModelShiChuanDongHua(int shiChuanId)
    {
        // The lookup throws if the model for this id has not finished loading.
        RoleModelList[shiChuanId].transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().PlayPart4Animation();
    }
}
