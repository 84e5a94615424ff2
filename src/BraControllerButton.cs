/*
 * Drives a role model's looks from UI buttons: one toggles sexy mode, one cycles a TuiType and one
 * steps a MeiMao index, each playing its own "SexLable" animation and the SFX_Salon_Show sound.
 * DoInitialize reads the starting states from the game statistics service, and nothing changes
 * until SetOnControllRoleModels supplies a model. The skin and face parts given to SetSkin are
 * kept so that ChangeBar can reapply them after each mode switch. InstantiateButton fetches the
 * button from the object pool, parents and initializes it, and sets whether choices are written
 * back.
 */
using UnityEngine;
using System;
using BrireRel;
using System.Threading.Tasks;

public class BraControllerButton : ViewBase
{
    [SerializeField]
    private Animation animaSexy;
    [SerializeField]
    private Animation animaVigour;
    [SerializeField]
    private Animation animaGaoTiao;
    [SerializeField]
    private Animation animaNormal;
    [SerializeField]
    private Animation animaKeAi;
    [SerializeField]
    private Animation animaMeiMao;
    [SerializeField]
    private GameObject gobjMeiMaoBtn;
    [SerializeField]
    private UILabel labMeiMaoIndex;
    [SerializeField]
    private UIGrid gridParent;

    RoleService mRoleService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService(); }
    }


    AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }

    /// <summary>
    /// The model that every change targets; while it is null, ChangeBar, ChangeTui and ChangeMeiMao
    /// do nothing.
    /// </summary>
    GameObject mRoleModels = null;

    /// <summary>
    /// The skin that ChangeBar reapplies; when it is null, ChangeBar uses the role service's
    /// default skin instead.
    /// </summary>
    LuFeiData mTempSkin = null;

    bool isSexy = false;
    TuiType isChangTui;
    /// <summary>
    /// Set by InstantiateButton; when false, ChangeTui and ChangeMeiMao skip saving and
    /// ChangeSexyMode receives false.
    /// </summary>
    bool mNeedChangeSave = false;

    int mMeiMaoTypeIndex = 0;

    /// <summary>
    /// Face part names from the latest SetSkin call, passed back to changeCharacterSkin on every
    /// ChangeBar.
    /// </summary>
    String mTempEyeBalls = "";
    String mTempEyeBalls2 = "";
    String mTempMouth = "";
    String mTempEyeShadow = "";

    //初始化
    protected override void DoInitialize()
    {
        isSexy = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetUseSexyMode();
        isChangTui = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetTuiType();

        mMeiMaoTypeIndex = JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().GetMeiMaoTypeIndex();
    }

    public void StopAllAnimation()
    {
        animaSexy.Kill("SexLable");
        animaVigour.Kill("SexLable");
        animaGaoTiao.Kill("SexLable");
        animaNormal.Kill("SexLable");
        animaKeAi.Kill("SexLable");
        animaMeiMao.Kill("SexLable");
    }

    /// <summary>
    /// Stores the model and its parts in one step; EyeBalls3 is not forwarded, so the second
    /// eyeball slot takes SetSkin's default.
    /// </summary>
    public void SetOnControllRoleModels(GameObject gobj, String SkinGoodListID = "", String EyeBalls1 = "", String Mouth2 = "", String EyeShadow0 = "")
    {
        mRoleModels = gobj;
        SetSkin(SkinGoodListID, EyeBalls1, Mouth2, EyeShadow0);
    }

    public void SetSkin(String SkinGoodListID, String EyeBalls1 = "", String Mouth2 = "", String EyeShadow0 = "", String EyeBalls3 = "")
    {
        SetSkin(mRoleService.GetLuFeiData(SkinGoodListID), EyeBalls1, Mouth2, EyeShadow0, EyeBalls3);
    }

    /// <summary>
    /// Only records the values, and the model is unchanged until ChangeBar runs; EyeBalls3 fills
    /// the second eyeball slot, which changeCharacterSkin receives last.
    /// </summary>
    public void SetSkin(LuFeiData data, String EyeBalls1, String Mouth2, String EyeShadow0, String EyeBalls3)
    {
        mTempSkin = data;
        mTempEyeBalls = EyeBalls1;
        mTempEyeBalls2 = EyeBalls3;
        mTempMouth = Mouth2;
        mTempEyeShadow = EyeShadow0;
    }

    /// <summary>
    /// Zeroes local position and rotation and sets unit scale, so the button sits exactly at the
    /// parent's origin.
    /// </summary>
    public void SetParent(Transform parent)
    {
        this.transform.parent = parent;
        this.transform.localPosition = Vector3.zero;
        this.transform.localEulerAngles = Vector3.zero;
        this.transform.localScale = Vector3.one;
    }

    void SetNeedChangeSave(bool needChangeSave)
    {
        mNeedChangeSave = needChangeSave;
    }

    public void ChangeBar()
    {
        if (mRoleModels != null)
        {
            // Flips first, so the mode applied, the animation picked and whatever ChangeSexyMode
            // saves all use the new state.
            isSexy = !isSexy;

            JinxModeCompounder.sharedModeCompounder().ChangeSexyMode(mRoleModels.transform, isSexy, mNeedChangeSave);
            // The skin is reapplied right after the mode change, always with the parts stored by
            // SetSkin.
            if (mTempSkin == null)
            {
                ModelNodeAttrs.changeCharacterSkin(mRoleModels, mRoleService.GetCharacterDefaultLuFei(""), mTempEyeBalls, mTempMouth, mTempEyeShadow, mTempEyeBalls2);
            }
            else
            {
                ModelNodeAttrs.changeCharacterSkin(mRoleModels, mTempSkin, mTempEyeBalls, mTempMouth, mTempEyeShadow, mTempEyeBalls2);
            }

            if (isSexy == true)
            {
                // Calling Stop before Play rewinds the clip, so a press restarts it from the
                // beginning even while an earlier one is still playing.
                animaSexy.Stop("SexLable");
                animaSexy.Play("SexLable");
            }
            else
            {
                animaVigour.Stop("SexLable");
                animaVigour.Play("SexLable");
            }

            /// 播放音效
            mAudioService.PlayYinXiao("SFX_Salon_Show", 1.0f);
        }
    }

    public void ChangeTui()
    {
        if (mRoleModels != null)
        {
            // Steps to the next TuiType by integer value and wraps after the last, treating values
            // as positions 0 to count minus one; with three values, for example, 2 becomes 3,
            // which is above 2, so the index returns to 0.
            int index = (int)isChangTui;
            index = index + 1;
            if (index > (Enum.GetValues(typeof(TuiType)).Length - 1))
            {
                index = 0;
            }

            isChangTui = EnumGetter<TuiType>.GetEnum(index);
            
            SingleTon<UIDataGlobe>.ShareSingleTon.BindTuiType.Value = isChangTui;

            CharacterControlVec3.SetCurTuiType(isChangTui);

            switch (isChangTui)
            {
                case TuiType.Chang:
                    animaGaoTiao.Stop("SexLable");
                    animaGaoTiao.Play("SexLable");
                    break;
                case TuiType.Middle:
                    animaNormal.Stop("SexLable");
                    animaNormal.Play("SexLable");
                    break;
                case TuiType.Duan:
                    animaKeAi.Stop("SexLable");
                    animaKeAi.Play("SexLable");
                    break;
                // Any other value plays no animation, but the sound still plays and the value is
                // still saved.
                default:
                    break;
            }

            mAudioService.PlayYinXiao("SFX_Salon_Show", 1.0f);
            if (mNeedChangeSave)
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetTuiType(isChangTui);
            }
        }
    }

    public void ChangeMeiMao() 
    {
        if (mRoleModels != null) 
        {
            // Increments, then keeps whatever index MeiMaoControll.SetMeiMaoIndex returns, and
            // that returned index is shown and saved.
            mMeiMaoTypeIndex++;
            mMeiMaoTypeIndex = MeiMaoControll.SetMeiMaoIndex(mMeiMaoTypeIndex);
         
            mAudioService.PlayYinXiao("SFX_Salon_Show", 1.0f);

            // The label text comes from the language key "meimao" plus the index, so index 2 looks
            // up "meimao2".
            labMeiMaoIndex.SetTextEx(JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService().GetLanguage(string.Format("meimao{0}", mMeiMaoTypeIndex)));
            animaMeiMao.Play("SexLable");

            if (mNeedChangeSave) 
            {
                JinxServiceFactory.SharedJinxServiceFactory().GetGameStatisticsService().SetMeiMaoTypeIndex(mMeiMaoTypeIndex);
            }
        }
    }


    /// <summary>
    /// Callback form: fetches the pooled "UI/BraControllerButton", resets its transform under
    /// parent, initializes it, then sets the save flag and passes it to CallBack, which may be
    /// null.
    /// </summary>
    public static void InstantiateButton(Transform parent, Action<BraControllerButton> CallBack, bool needChangeSave = true)
    {
        ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/BraControllerButton",
            (GameObject gobj) =>
            {
                gobj.transform.parent = parent;
                gobj.transform.localPosition = Vector3.zero;
                gobj.transform.localEulerAngles = Vector3.zero;
                gobj.transform.localScale = Vector3.one;
                BraControllerButton bcb = gobj.GetComponent<BraControllerButton>();
                bcb.Initialize();
                bcb.SetNeedChangeSave(needChangeSave);
                CallBack?.Invoke(bcb);
            }
            );
    }

    /// <summary>
    /// Awaitable form of the same steps; it returns the component instead of calling back.
    /// </summary>
    public async static Task<BraControllerButton> InstantiateButton(Transform parent, bool needChangeSave = true)
    {
        GameObject gobj = await ObjectPool.DefaultObjectPool.GetObjectFromPool("UI/BraControllerButton");
        gobj.transform.parent = parent;
        gobj.transform.localPosition = Vector3.zero;
        gobj.transform.localEulerAngles = Vector3.zero;
        gobj.transform.localScale = Vector3.one;
        BraControllerButton bcb = gobj.GetComponent<BraControllerButton>();
        bcb.Initialize();
        bcb.SetNeedChangeSave(needChangeSave);
        return bcb;
    }
}
