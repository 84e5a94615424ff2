/*
 * Shows a dialogue popup that types out localized lines one page at a time, next to either a bear
 * figure or a pooled 3D character model. InitLoadPrefab must run first: it loads the prefab under
 * the common popup parent, stores the single static instance, pulls the character model from the
 * object pool, binds the speaker-name label and hides the popup. The static entry points resolve
 * localized keys, fill the page list and start a DOTween typing tween, and TextUpdate plays a tick
 * sound every few tween updates. Click either completes the page being typed or moves on, raising
 * the finishPage, onFinish and onClick callbacks.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using DG.Tweening;
using BrireRel;
using UnityEngine;

public class JinxBlaBlaBla : MonoBehaviour
{
    
     /// <summary>
     /// Looked up through the service factory on every access, not cached.
     /// </summary>
     AudioService mAudioService
    {
        get { return JinxServiceFactory.SharedJinxServiceFactory().GetAudioService(); }
    }
     static QuaviRiaDataService quaviRiaDataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetQuaviRiaDataService();
        }
    }
    [SerializeField]UILabel Label_ShowContent; 
    [SerializeField]UILabel DuiHuaName; 
    
    /// <summary>
    /// Already-localized pages of the current dialogue; null until a window is shown.
    /// </summary>
    public List<string> list_ShowingText {get; protected set;}
    public int currentShowIndex { get; protected set; }
    /// <summary>
    /// This and the next two fields keep the options of the last window, so Click can type later
    /// pages the same way.
    /// </summary>
    private bool richTextEnabled;
    private ScrambleMode scrambleMode;
    private string scrambleCars;
    /// <summary>
    /// Set to null in OnComplete, so a live, playing tween here means a page is still being typed.
    /// </summary>
    Tween tween_Text;
    [SerializeField]GameObject XiongXingXiang;
    [SerializeField]GameObject CODEVXingXiang;
    /// <summary>
    /// The tween is speed based, so this value is a typing rate, not a time in seconds: a
    /// 40-character line at 20 takes about 2 seconds.
    /// </summary>
    private float duration = 20;
    /// <summary>
    /// Animator states, one of which is picked at random each time a window opens.
    /// </summary>
    private string[] BlaBlaAnimaStateRandom = new string[] { "BlaBla","BlaBla2","Tpose 0" };
    private BindableProperty<String> mDuiHuaName = new BindableProperty<String>(skipSameValue: true);

    public static int prefabCount = 1;

    /// <summary>
    /// The null check on instance means repeated calls load only once, and every static method
    /// below dereferences instance, so this must finish first.
    /// </summary>
    public static async Task InitLoadPrefab()
    {  
        if(instance == null)
        {
            instance = await ViewBaseEx.AddChildEx<JinxBlaBlaBla>(JinxCommonPopup.jinxCommonPopupInstance.jinxBlaBlaBla_Parent, "UI/JinxBlaBlaBla", null, false);
            await instance.Init();
            instance.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Resets paging, loads the model, then subscribes the name label so later ChangeDuiHuanName
    /// calls update it.
    /// </summary>
    async Task Init()
    {
        currentShowIndex = 0;
        list_ShowingText = null;
        await LoadRoleModel();
        mDuiHuaName.AddEvent((string x) =>
        {
            DuiHuaName.SetTextEx(x);
        });
    }
    GameObject mRoleModel;

    /// <summary>
    /// A null modelInfo restores the default appearance held in mBaseModelInfo.
    /// </summary>
    public static async Task ChangeEquipment(ModelInfo modelInfo)
    {
        if (modelInfo == null)
        {
            await instance.ChangeRoleEquipment(mBaseModelInfo);
            
        }
        else
        {
            await instance.ChangeRoleEquipment(modelInfo);
        }
    }

    /// <summary>
    /// A null or empty key falls back to "GUIDE_NAME"; the localized text goes through the bindable
    /// property, whose event set in Init writes it to the label.
    /// </summary>
    public static void ChangeDuiHuanName(string localKey)
    {
        if (string.IsNullOrEmpty(localKey))
        {
            localKey = "GUIDE_NAME";
        }
        instance.mDuiHuaName.Value = quaviRiaDataService.GetLanguage(localKey);
    }
    
    /// <summary>
    /// Slots 0 to 3 take the equipment and slot 4 takes the hair, each awaited before the next;
    /// then skin, face parts and the MeiMao index are applied. An empty skin falls back to the
    /// character's default LuFei data.
    /// </summary>
    async Task ChangeRoleEquipment(ModelInfo modelInfo)
    {
        var chanaracterId =  JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mRoleModel, chanaracterId, 0, modelInfo.equipment_0, true, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mRoleModel, chanaracterId, 1, modelInfo.equipment_1, true, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mRoleModel, chanaracterId, 2, modelInfo.equipment_2, true, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mRoleModel, chanaracterId, 3, modelInfo.equipment_3, true, false);
        await JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(mRoleModel, chanaracterId, 4, modelInfo.hair, true, false);
        LuFeiData roleSkinData = string.IsNullOrEmpty(modelInfo.skin) ? JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei("") : JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData(modelInfo.skin);
        ModelNodeAttrs.changeCharacterSkin(mRoleModel, roleSkinData, modelInfo.eyes, modelInfo.mouth, modelInfo.yanying,
            modelInfo.eyes2);
        MeiMaoControll.SetMeiMaoIndex(modelInfo.MeiMaoIndex);
    }
    
    // 是不是需要显示小熊形象
    public static void ShowBlaBlaBla_LocalizedKey(string[] LocalizedKey,float duration,bool NeedShowXiaoXiong )
    {
        // Rich text is always on and scrambling is always off on this path.
        instance.ShowBlaBlaBla_LocalizedKey(LocalizedKey, duration, true, ScrambleMode.None, null, NeedShowXiaoXiong);
    }

    /// <summary>
    /// Only loads once; the model is parented under CODEVXingXiang with a reset local transform, so
    /// it sits at the holder's origin.
    /// </summary>
    async Task LoadRoleModel()
    {
        if (mRoleModel == null)
        {
            mRoleModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool("CharacterFramework0_UI");
            mRoleModel.transform.parent = CODEVXingXiang.transform;
            mRoleModel.transform.localPosition = Vector3.zero;
            mRoleModel.transform.localEulerAngles = Vector3.zero;
            mRoleModel.transform.localScale = Vector3.one;
            mRoleModel.gameObject.SetActive(true);
            //播放动画
            mRoleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().SetAnimationControllerToBlaBlaPage();
            mRoleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).gameObject.SetActive(true);
            LuFeiData hanBaoBei = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetLuFeiData("k000");
            ModelNodeAttrs.changeCharacterSkin(mRoleModel,hanBaoBei);
            var collider = mRoleModel.transform.GetChild(0).GetComponent<Collider>();
            if (collider != null) collider.enabled = false;
        }
    }


    /// <summary>
    /// Keys are resolved in order; an empty array opens the window with a blank label and no typing
    /// tween.
    /// </summary>
    void ShowBlaBlaBla_LocalizedKey(string[] LocalizedKey,float duration,bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None,string scrambleCars = null, bool NeedShowXiaoXiong = false)
    {
        List<string> contens = new List<string>();
        foreach (var keys in LocalizedKey)
        {
            contens.Add(quaviRiaDataService.GetLanguage(keys));
        }
        instance.ShowBlaBlaBla_Window(contens, duration, richTextEnabled, scrambleMode, scrambleCars,
            NeedShowXiaoXiong);
    }

    /// <summary>
    /// The sound plays on updates 0, 5, 10 and so on of each page.
    /// </summary>
    private static int playAudioPerStep = 5;
    /// <summary>
    /// Default appearance used when ChangeEquipment gets null.
    /// </summary>
    static ModelInfo mBaseModelInfo = new ModelInfo("h100_4", "e63_0", "e63_1", "e63_2", "e63_3", "k000", "FD_zui00_4", "FD_eyesball5_2",
        "FD_eyesball5_2", "FD_yanying00_1",2);

    /// <summary>
    /// Activates the popup, shows either the bear or the model, and stores the options for later
    /// pages; the first page is typed only when the list has items.
    /// </summary>
    void ShowBlaBlaBla_Window(List<string> content, float duration, bool richTextEnabled = true, ScrambleMode scrambleMode = ScrambleMode.None, string scrambleCars = null, bool NeedShowXiaoXiong = false)
    {
        gameObject.SetActive(true);
        XiongXingXiang.SetActive(NeedShowXiaoXiong);
        CODEVXingXiang.SetActive(!NeedShowXiaoXiong);
        currentShowIndex = 0;
        this.list_ShowingText = content;
        this.richTextEnabled = richTextEnabled;
        this.scrambleMode = scrambleMode;
        this.scrambleCars = scrambleCars;
        Label_ShowContent.text = "";
        if(content != null && content.Count > 0)
        {
            
            ShowOneBlaBlaBlaText(content[currentShowIndex], duration, richTextEnabled, scrambleMode, scrambleCars);
        }
        // Started by name, so renaming the coroutine method breaks this call without a compile
        // error.
        StartCoroutine("DelayPlayBlaBlaAnimatorState");
     
    }

    IEnumerator DelayPlayBlaBlaAnimatorState()
    {
        // Waits one frame after the popup is activated before playing the state.
        yield return null;
        mRoleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>().objAnimator.Play(BlaBlaAnimaStateRandom[UnityEngine.Random.Range(0, BlaBlaAnimaStateRandom.Length)]);
    }
    /// <summary>
    /// Resets currentStep so the tick sound restarts with each page; SetUpdate(true) makes the
    /// tween ignore Time.timeScale, so typing goes on while the game is paused.
    /// </summary>
    void ShowOneBlaBlaBlaText(string content,float duration,bool richTextEnabled = false, ScrambleMode scrambleMode = ScrambleMode.None,string scrambleCars = null)
    {
        Label_ShowContent.text = "";
        currentStep = 0;
        tween_Text = Label_ShowContent.DOText(content, this.duration, richTextEnabled, scrambleMode ,scrambleCars).OnComplete(() =>
        {
            tween_Text = null; 
        }).SetSpeedBased().OnUpdate(TextUpdate).SetUpdate(true);
    }
    /// <summary>
    /// Static, so the count is shared by all instances, though only one is ever created here.
    /// </summary>
    static int currentStep = 0;
    void TextUpdate()
    {
        if (currentStep % playAudioPerStep == 0)
        {
            mAudioService.PlayYinXiao("SFX_Ding2", 0.5f);
        }    
        currentStep++;
    }
    public static System.Action<int> finishPage;
    public static System.Action onFinish;
    public static System.Action<int> onClick;
    static JinxBlaBlaBla instance;
    /// <summary>
    /// For example, with three pages and page index 1 fully typed, a click moves to index 2, then
    /// finishPage(1) and onClick(2) fire; a click on index 2 hides the popup and fires onFinish,
    /// finishPage(2) and onClick(2).
    /// </summary>
    void Click()
    {
        if(tween_Text != null && tween_Text.IsActive() && tween_Text.IsPlaying())
        {
            tween_Text.Kill();
            // Kill does not run OnComplete, so tween_Text stays non-null; the IsActive check is
            // what lets the next click advance.
            Label_ShowContent.text = list_ShowingText[currentShowIndex];
        }
        else
        {
            // With an empty list, Count - 1 is -1, so the first click closes the popup.
            if(currentShowIndex >= list_ShowingText.Count - 1)
            {
                MeiMaoControll.ResetMeiMaoIndex();
                gameObject.SetActive(false);
                onFinish?.Invoke();
                finishPage?.Invoke(currentShowIndex);
            }
            else
            {
                currentShowIndex += 1;
                ShowOneBlaBlaBlaText(list_ShowingText[currentShowIndex],duration,richTextEnabled,scrambleMode,scrambleCars);
                // Reports the page that was just left, not the new one.
                finishPage?.Invoke(currentShowIndex - 1 );
            }
        }
        // Fires on every click, with the index as it stands after this click.
        onClick?.Invoke(currentShowIndex);
    }
    
    /// <summary>
    /// Role info data plus an eyebrow index; the second constructor copies every field from
    /// existing data.
    /// </summary>
    public class ModelInfo : ShanZhiRoleInfoData
    {
        public int MeiMaoIndex;

        public ModelInfo(string hair, string equipment0, string equipment1, string equipment2, string equipment3,
            string skin, string mouth, string eyes, string eyes2, string yanying,int meiMaoIndex) : base(hair, equipment0, equipment1,
            equipment2, equipment3, skin, mouth, eyes, eyes2, yanying)
        {
            this.MeiMaoIndex = meiMaoIndex;
        }

        public ModelInfo(ShanZhiRoleInfoData roleInfoData,int meiMaoIndex) : base(roleInfoData.hair, roleInfoData.equipment_0,
            roleInfoData.equipment_1, roleInfoData.equipment_2, roleInfoData.equipment_3, roleInfoData.skin,
            roleInfoData.mouth, roleInfoData.eyes, roleInfoData.eyes2, roleInfoData.yanying)
        {
            this.MeiMaoIndex = meiMaoIndex;
        }
    }
}
