/*
 * Builds the holiday boss model page. The view exposes mount points and a toggle for KvWin. The
 * view mode loads the default character from the pool in OnInit and dresses it from the serialized
 * roleInfo. Once dressed, it creates a BraControllerButton bound to the model, hides KvWin, and
 * shows the page's red point while the local seen flag is false. OnShowing sets that flag and
 * clears the red point on the first show, restarts both typewriter effects, and plays the weapon's
 * UI audio when a weapon is set.
 */
using UnityEngine;
using DG.Tweening;
using BrireRel;

public class HolidayBossModelPageView : ViewBase
{
    public Transform ModelParent;
    public Transform BraButtonParent;
    public Transform KvWin;

    public void ShowTransKvWin(bool show)
    {
        KvWin.SetActiveEx(show);
    }
}
public class HolidayBossModelPageViewMode : HolidayBossPageViewModeBase<HolidayBossModelPageView>
{
    [SerializeField]
    private TypewriterEffect TypeEffectLeftDuiLian;
    [SerializeField]
    private TypewriterEffect TypeEffectRightDuiLian;
    [SerializeField]
    private BuildRoleModelInfo roleInfo;

    private GameObject roleModel;
    private BraControllerButton mBraController;

    private ZuoLuoData mWeapon;

    /// <summary>
    /// This is read again at each use, so it follows the stored seen flag rather than a cached
    /// value.
    /// </summary>
    private bool NeedShowRedPoint => !JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().GetisSeeNianShouModelView();

    protected override void OnInit()
    {
        // An empty skin falls back to "k000", the same skin id the lucky window uses.
        if (string.IsNullOrEmpty(roleInfo.skin))
        {
            roleInfo.skin = "k000";
        }
        // When set, roleInfo.weapon must parse as an integer, because int.Parse throws otherwise.
        // With no weapon, mWeapon stays null and OnShowing skips the audio.
        if (!string.IsNullOrEmpty(roleInfo.weapon))
        {
            mWeapon = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetZuoLuoData(int.Parse(roleInfo.weapon));
        }
        string characterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
        JinxCharacterData defaultCharacterData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterID);
        ObjectPool.DefaultObjectPool.GetObjectFromPool(defaultCharacterData.characterPrefabName, delegate (GameObject gobj)
        {
            roleModel = gobj;
            roleModel.transform.parent = mUIView.ModelParent;
            roleModel.transform.localPosition = Vector3.zero;
            roleModel.transform.localEulerAngles = Vector3.zero;
            roleModel.transform.localScale = Vector3.one;
            roleModel.SetActiveEx(true);
            roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().SetAnimationControllerToRolePage();
            roleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).SetActiveEx(true);

            LuFeiData skin = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(roleInfo.skin);
            ModelNodeAttrs.changeCharacterSkin(roleModel, skin, null, null, null, null);

            int roleid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            bool is3DPartial = true;
            // Each call pairs a slot index with a roleInfo id: 0 to 3 take equipment_0 to
            // equipment_3, 4 takes hair and 6 takes weapon.
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleid,
               0, roleInfo.equipment_0, is3DPartial);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleid,
               1, roleInfo.equipment_1, is3DPartial);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleid,
               2, roleInfo.equipment_2, is3DPartial);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleid,
               3, roleInfo.equipment_3, is3DPartial);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleid,
               4, roleInfo.hair, is3DPartial);
            JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleid,
               6, roleInfo.weapon, is3DPartial);

            // The button is also delivered through a callback, so mBraController stays null until
            // the inner delegate runs.
            BraControllerButton.InstantiateButton(mUIView.BraButtonParent, delegate (BraControllerButton script)
            {
                mBraController = script;
                mBraController.SetOnControllRoleModels(roleModel, roleInfo.skin, "", "", "");
            });
            mUIView.ShowTransKvWin(false);
            // This reads the flag when the model arrives. If OnShowing has already set the flag by
            // then, the red point stays hidden.
            mManager.ShowModelYeQianRedPoint(NeedShowRedPoint);
        }, null, null, true);
    }

    protected override void OnShowing()
    {
        base.OnShowing();
        
        if (NeedShowRedPoint)
        {
            // Once the flag reads true, NeedShowRedPoint is false, so this block stops running and
            // OnInit's callback no longer shows the red point.
            JinxServiceFactory.SharedJinxServiceFactory().GetGameDataLocal().SetisSeeNianShouModelView(true);
            mManager.ShowModelYeQianRedPoint(false);
        }


        // Both effects are null-checked, so either one may be left unassigned in the inspector.
        if (TypeEffectLeftDuiLian != null)
        {
            TypeEffectLeftDuiLian.ResetToBeginning();
        }
        if (TypeEffectRightDuiLian != null)
        {
            TypeEffectRightDuiLian.ResetToBeginning();
        }



        if (mWeapon != null)
        {
            JinxServiceFactory.SharedJinxServiceFactory().GetAudioService().PlayWeaponUIAudioHaveBGM(mWeapon.UIAudio, mWeapon.UIAudioVolume, 0);
        }
    }

    private void ShowKvWin()
    {
        mUIView.ShowTransKvWin(true);
    }
    private void HideKvWin()
    {
        mUIView.ShowTransKvWin(false);
    }
    private void ShowFacebookPage()
    {
        Application.OpenURL("https://social.example/gamepage/posts/1");
    }
}
