/*
 * Runs a selfie screen: it shows the player's nickname, icon and a status badge, builds the
 * default character model, and streams a device camera into a textured quad behind that model.
 * OnInite hooks the bindable properties to view setters, so setting a Value updates the UI.
 * Showing the view opens the camera. The host must supply the capture callbacks and the
 * screen-rectangle providers through InitCameraControll before a photo is taken or the camera
 * opens. Taking a photo pauses the camera texture, waits, then copies the framed screen region
 * into a texture and passes it to the success callback. Application or game pause events stop the
 * camera, and resuming reopens it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using ArabicSupport;
using UnityEngine.UI;

[RequireComponent(typeof(PaiZhaoCameraUIView))]
public class PaiZhaoCameraUIViewModel : ViewModeBase<PaiZhaoCameraUIView>
{
    /// <summary>
    /// Two solid-colour background buttons that share one click handler, which leaves at most one
    /// of them chosen.
    /// </summary>
    [SerializeField] PaiZhaoChunSeBgBtn LanSeBgBtn;
    [SerializeField] PaiZhaoChunSeBgBtn LvSeBgBtn;
    //ui效果状态
    private BindableProperty<int> poseIndex = new BindableProperty<int>(true, 0);
    /// <summary>
    /// Each bindable property gets a view listener in OnInite, so assigning its Value drives the
    /// matching UI change.
    /// </summary>
    private BindableProperty<bool> isRightPose = new BindableProperty<bool>(true, false);
    private BindableProperty<bool> isOpenChunSeBg = new BindableProperty<bool>(true, false);
    //角色
    private GameObject roleModel;
    /// <summary>
    /// Stays null until the BuildRoleModel callback runs, so the pose listener checks it before
    /// use.
    /// </summary>
    private SwitchAnimationPlayerInUI switchAnimationPlayerInUI;
    //相机
    int QianZhiIndex = -1;
    /// <summary>
    /// Keeps the chosen camera facing, so RestartCamera and a resume reopen the same camera.
    /// </summary>
    bool isHouZhiCamera = false;//是否后置摄像头
    private WebCamTexture CameraTexture;
    private Action<Texture2D> takeImageSuccess;
    private Action onTakeImage;
    /// <summary>
    /// The providers are set by InitCameraControll and are invoked without null checks in
    /// GetTexture and OpenCamera.
    /// </summary>
    private Func<Vector3> bottomLeftFunc;
    private Func<Vector3> topRightFunc;
    private Func<int> tuXiangWidthFunc;
    /// <summary>
    /// Becomes true only at the end of OpenCamera, after the quad is sized, and false in
    /// StopCamera; PauseFun and OnChangeCamera use it to decide what to do.
    /// </summary>
    bool isOpenedCamera = false;

    void OnApplicationPause(bool pauseStatus)
    {
        PauseFun(pauseStatus);
    }

    /// <summary>
    /// On pause, all coroutines stop first, so a pending OpenCamera or GetTexture cannot finish
    /// while the app is paused, and then an open camera is released. On resume, the camera reopens
    /// with the last chosen facing unless it is already open.
    /// </summary>
    void PauseFun(bool pauseStatus)
    {
        if (pauseStatus)
        {
            StopAllCoroutines();
            if (isOpenedCamera)
            {
                StopCamera();
            }
        }
        else
        {
            if (!isOpenedCamera)
            {
                RestartCamera();
            }
        }
    }

    #region 覆盖函数

    /// <summary>
    /// Sets up the user info and the model load first, then wires the listeners that later pose and
    /// background changes rely on.
    /// </summary>
    protected override void OnInite()
    {
        //个人信息和角色
        SetUserInfo();
        SetRoleModel();
        //界面状态
        isHouZhiCamera = false;
        isRightPose.AddEvent(mUIView.SetJingXiangTagLeftOrRight);
        // A pose change moves the view's pose holder and switches the model's selfie animation to
        // the same index.
        poseIndex.AddEvent((x) =>
        {
            mUIView.SetPoseParent(x);
            if (switchAnimationPlayerInUI != null)
            {
                switchAnimationPlayerInUI.ChangeZiPaiPose(x);
            }
        });
        isOpenChunSeBg.AddEvent(mUIView.SetIsOpenChunSeBg);
        //相机
        mUIView.ShowWebTextureQuad(false);
        LanSeBgBtn.InitChunSeBgBtn(OnClickChunSeBg);
        LvSeBgBtn.InitChunSeBgBtn(OnClickChunSeBg);
        //暂停
        UIListenerData.ShareSingleTon.GameisPause.AddEvent(this, (Pause) =>
        {
            PauseFun(Pause);
        });
    }

    /// <summary>
    /// Opens the camera every time the view is shown.
    /// </summary>
    protected override void OnAfterShowView()
    {
        base.OnAfterShowView();
        RestartCamera();
    }

    /// <summary>
    /// Starts from a default nickname and default icon, and overrides them only with fields found
    /// in the stored user JSON.
    /// </summary>
    private void SetUserInfo()
    {
        var nickName = "Doris";
        var headStr = JinxServiceFactory.SharedJinxServiceFactory().GetUserIconDataService().GetMoRenICON(0);
        var json = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserInfo();
        if (!string.IsNullOrEmpty(json))
        {
            var jsonData = LitJson.JsonMapper.ToObject(json);
            if (jsonData["nickName"] != null)
            {
                // The nickname is stored Base64-encoded; newlines are removed after decoding, and
                // Arabic text is reshaped for display.
                nickName = Core.Kernel.Cipher.Base64Ex.Decode(jsonData["nickName"].ToString()).Replace("\n","");
                if (ArabicCharChecker.IsArabicText(nickName))
                {
                    // 修正阿拉伯语
                    nickName = ArabicFixer.Fix(nickName);
                }
            }
            if (jsonData["picString"] != null)
            {
                var picStr = jsonData["picString"].ToString();
                // Only a picture string that starts with "a" replaces the default icon; any other
                // value is ignored.
                if (!string.IsNullOrEmpty(picStr) && picStr.StartsWith("a"))
                {
                    headStr = picStr;
                }
            }
        }
        mUIView.SetLabNickName(nickName);
        mUIView.SetSprUserIcon(headStr);
        YueKaState yueKaState = YueKaState.None;
        // Any exception while looking up or parsing the badge data falls back to None, so bad or
        // missing data shows no status instead of breaking the screen.
        try
        {
            var jinxYueKaId = JinxServiceFactory.SharedJinxServiceFactory().
                GetYueKaDataManager().GetCurYiGouMaiYueKaIdWhitoutTimesTiaoJian();
            if (!string.IsNullOrEmpty(jinxYueKaId))
            {
                var miYao = JinxServiceFactory.SharedJinxServiceFactory().
                    GetYueKaDataManager().GetCurYiGouMaiYueKaIdMiYao();
                string[] strArray = QiaoGeNiuBi.LianHuaQingWenstr(jinxYueKaId).Replace(miYao, "").Split("_");
                if (IntTool.Parse(strArray[strArray.Length - 1]) == 753)
                {
                    var configMiYao = JinxServiceFactory.SharedJinxServiceFactory().
                    GetYueKaDataManager().GetConfigMiYao();
                    yueKaState = JinxServiceFactory.SharedJinxServiceFactory().
                    GetYueKaDataManager().GetYueKaConfig(QiaoGeNiuBi.BoJiBan(strArray[0] + "_" + strArray[1] + configMiYao)).State;
                }
            }
        }
        catch (Exception)
        {
            yueKaState = YueKaState.None;
        }
        mUIView.SetYueKaStatus(yueKaState);
    }

    /// <summary>
    /// The model is built asynchronously. The callback stores it, sets up animation on its first
    /// child, disables rotation, applies the default equipment parts, hides the first child of a
    /// joint, applies the default skin details and enables z correction.
    /// ResetRoleMaterialsZCorrection undoes the z correction.
    /// </summary>
    private void SetRoleModel()
    {
        var characterID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetDefaultCharacter().characterId;
        JinxCharacterData characterConfig = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(characterID);
        LuFeiData luFeiData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei(characterID);
        mUIView.BuildRoleModel(characterConfig.characterPrefabName, (gobj) =>
        {
            roleModel = gobj;
            switchAnimationPlayerInUI = roleModel.transform.GetChild(0).GetComponent<SwitchAnimationPlayerInUI>();
            switchAnimationPlayerInUI.SetAnimationControllerToZiPaiPage();
            roleModel.transform.GetChild(0).GetComponent<GameobjectRotationControl>().SetCanMove(false);

            int roleId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
            var partDict = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetDefaultEquipmentParts();
            foreach (var part in partDict.Values)
            {
                JinxModeCompounder.sharedModeCompounder().ChangeTargetEquiptPart(roleModel, roleId, part);
            }
            roleModel.GetComponent<ModelNodeAttrs>().TSMGWorldJoint.GetChild(0).SetActiveEx(false);
            ModelNodeAttrs.changeCharacterSkin(roleModel, luFeiData,
                luFeiData.DetailPreference.EyeBalls1,
                luFeiData.DetailPreference.Mouth2,
                luFeiData.DetailPreference.EyeShadow0);

            JinxModeCompounder.sharedModeCompounder().OpenAllMaterialsZCorrection(roleModel, 0,0,0);
        });
    }

    /// <summary>
    /// Does nothing if the model never finished loading.
    /// </summary>
    public void ResetRoleMaterialsZCorrection()
    {
        if (roleModel!=null)
        {
            JinxModeCompounder.sharedModeCompounder().ResetAllMaterialsZCorrection(roleModel);
        }
    }
    #endregion

    //点击拍照
    private void ClickPaiZhao()
    {
        // Freezes the preview, so the captured frame matches what the user saw when tapping.
        if (CameraTexture != null)
        {
            CameraTexture.Pause();
        }
        var name = "GetTexture";
        // Stopping by name before starting leaves at most one name-started capture coroutine, even
        // after repeated taps.
        StopCoroutine(name);
        StartCoroutine(name);
    }
    //切换造型
    private void Change2NextPose()
    {
        // Wraps around: with a PoseCount of 3, index 2 goes to 0.
        poseIndex.Value = (poseIndex.Value + 1) % mUIView.PoseCount;
    }
    //切换正反
    private void JingXiangPose()
    {
        isRightPose.Value = !isRightPose.Value;
    }
    //切换摄像头
    private void ClickChangeCamera()
    {
        OnChangeCamera(!isHouZhiCamera);
    }


    //拍照
    IEnumerator GetTexture()
    {
        // Lets the host hide its overlay UI; the waits below give that change time to render
        // before the pixels are read.
        onTakeImage?.Invoke();
        // Screen rectangle from the two marker points, clamped to the screen. On a 720x1280
        // screen, with corners (-20,100) and (700,1400): the width is 720 and StartX is clamped to
        // 0. The height is 1300, clamped to 1280, and because StartY is 100 it is then cut to
        // 1180.
        var leftDowmPoint = bottomLeftFunc.Invoke();
        var rightUppoint = topRightFunc.Invoke();
        float StartY = leftDowmPoint.y;
        float StartX = leftDowmPoint.x;
        float width = rightUppoint.x - leftDowmPoint.x;
        float height = rightUppoint.y - leftDowmPoint.y;
        if (height >= Screen.height)
        {
            height = Screen.height;
        }
        if (width >= Screen.width)
        {
            width = Screen.width;
        }
        if (StartY < 0)
        {
            StartY = 0;
        }
        if (StartX < 0)
        {
            StartX = 0;
        }
        if (StartX + width > Screen.width)
        {
            width = Screen.width - StartX;
        }
        if (StartY + height > Screen.height)
        {
            height = Screen.height - StartY;
        }
        // Width and height are truncated to whole pixels for the texture size.
        Texture2D t2d = new Texture2D((int)width, (int)height, TextureFormat.RGB24, false);//创建图片
        yield return new WaitForSeconds(0.30f);
        // ReadPixels must run after the frame has finished rendering, or it would copy an
        // incomplete screen.
        yield return new WaitForEndOfFrame();
        t2d.ReadPixels(new Rect(StartX, StartY, width, height), 0, 0, false);
        t2d.Apply();
        if (CameraTexture != null)
        {
            CameraTexture.Pause();
        }
        takeImageSuccess?.Invoke(t2d);
    }

    /// <summary>
    /// Does nothing when there are no cameras. While a camera is open and only one device exists, a
    /// switch is ignored, so that single camera is not torn down.
    /// </summary>
    void OnChangeCamera(bool isRear)
    {
        if (WebCamTexture.devices.Length == 0)//是否存在摄像头
        {
            return;
        }
        if (isOpenedCamera && WebCamTexture.devices.Length < 2)
        {
            return;
        }

        isHouZhiCamera = isRear;
        StopCamera();
        StartCoroutine(OpenCamera(isRear));
    }

    /// <summary>
    /// Waits briefly, shows a loading indicator and resolves the device index. It then starts the
    /// texture, waits one second so the real frame size is known, and sizes and rotates the quad to
    /// match it.
    /// </summary>
    IEnumerator OpenCamera(bool _isHouZhiCamera)
    {
        yield return new WaitForSeconds(0.2f);
        if (WebCamTexture.devices.Length != 0)
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);
            // Index lookup runs again on each open for as long as neither camera has been found.
            if (QianZhiIndex < 0 && HouZhiIndex < 0)
            {
                InitCameraIndex();
            }
            var index = _isHouZhiCamera ? HouZhiIndex : QianZhiIndex;
            // A missing or out-of-range index for the requested facing falls back to device 0.
            if (index >= WebCamTexture.devices.Length || index < 0)
            {
                index = 0;
            }
            var deviceName = WebCamTexture.devices[index].name;
            Debug.Log($"Screen=== {Screen.width} * {Screen.height}");
            // Screen size and 60 fps are only requested; the device may deliver other values, so
            // the sizing below reads the texture dimensions after the wait.
            CameraTexture = new WebCamTexture(deviceName, Screen.width, Screen.height, 60);
            CameraTexture.Play();
            mUIView.SetWebTextureQuadMainTexture(CameraTexture);
            yield return new WaitForSeconds(1f);
            float width;
            float height;
            bool isJingXiang;
            // Without vertical mirroring, the front camera is flipped to give a mirror view and
            // the rear camera is not; with vertical mirroring, the two cases swap.
            if (CameraTexture.videoVerticallyMirrored)
            {
                isJingXiang = _isHouZhiCamera;
            }
            else 
            {
                isJingXiang = !_isHouZhiCamera;
            }
            // A tall frame fixes the width to the provider value and scales the height. For
            // example, a 480x640 frame with a width of 600 gives a height of 800, and a mirrored
            // view negates the width to -600.
            if (CameraTexture.height >= CameraTexture.width)
            {
                width = tuXiangWidthFunc.Invoke();
                height = width / CameraTexture.width * CameraTexture.height;
                if (isJingXiang)
                {
                    width *= -1;
                }
            }
            else
            {
                // A wide frame fixes the height instead and negates it when mirrored.
                height = tuXiangWidthFunc.Invoke();
                width = height / CameraTexture.height * CameraTexture.width;
                if (isJingXiang)
                {
                    height *= -1;
                }
            }
            mUIView.SetWebTextureQuadScale(new Vector3(width, height, 0));
            // Counter-rotates the quad by the device's reported video rotation, so the image
            // appears upright.
            mUIView.SetWebTextureQuadRot(new Vector3(0, 0, -CameraTexture.videoRotationAngle));
            mUIView.ShowWebTextureQuad(true);
            isOpenedCamera = true;
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);
        }
    }

    /// <summary>
    /// In the Windows editor, both indices stay -1, so OpenCamera falls back to device 0.
    /// Elsewhere, the first front-facing device and the first other device are recorded.
    /// </summary>
    void InitCameraIndex()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            return;
        }
        for (int i = 0; i < WebCamTexture.devices.Length; i++)
        {
            WebCamDevice device = WebCamTexture.devices[i];
            print($"第{i}个：\n摄像头参数：\nname==={device.name}\nisFrontFacing==={device.isFrontFacing}\nkind==={device.kind}\ndepthCameraName==={device.depthCameraName}\nisAutoFocusPointSupported==={device.isAutoFocusPointSupported}\n");

            if (device.isFrontFacing)
            {
                if (QianZhiIndex < 0)
                {
                    QianZhiIndex = i;
                }
            }
            else
            {
                if (HouZhiIndex < 0)
                {
                    HouZhiIndex = i;
                }
            }
        }
    }

    int HouZhiIndex = -1;
    
    /// <summary>
    /// Must be called before the view opens the camera or takes a photo, because those paths invoke
    /// these delegates directly.
    /// </summary>
    public void InitCameraControll(Action<Texture2D> callback, Action onTackImage, Func<Vector3> bottomLeft, Func<Vector3> topRight, Func<int> tuXiangScale)
    {
        bottomLeftFunc = bottomLeft;
        topRightFunc = topRight;
        tuXiangWidthFunc = tuXiangScale;
        takeImageSuccess = callback;
        onTakeImage = onTackImage;
    }

    /// <summary>
    /// Coroutines are stopped only when a texture exists, while the quad is hidden in every case.
    /// CameraTexture keeps its stopped instance until OpenCamera replaces it.
    /// </summary>
    public void StopCamera()
    {
        if (CameraTexture != null)
        {
            CameraTexture.Stop();
            isOpenedCamera = false;
            mUIView.SetWebTextureQuadMainTexture(null);
            StopAllCoroutines();
        }
        mUIView.ShowWebTextureQuad(false);
    }

    public void RestartCamera()
    {
        // Reopens with the stored facing and reapplies the current pose to the model.
        StartCoroutine(OpenCamera(isHouZhiCamera));
        switchAnimationPlayerInUI.ChangeZiPaiPose(poseIndex.Value);
    }

    /// <summary>
    /// Sets the background colour from the clicked button even on deselect. Each button counts as
    /// chosen only if it was the one clicked and onChoose is true, so choosing one clears the
    /// other.
    /// </summary>
    void OnClickChunSeBg(PaiZhaoChunSeBgBtn bg, bool onChoose)
    {
        isOpenChunSeBg.Value = onChoose;
        mUIView.SetChunSeBgColor(bg.GetColor());
        LanSeBgBtn.SetOnChoose(bg.Equals(LanSeBgBtn) && onChoose);
        LvSeBgBtn.SetOnChoose(bg.Equals(LvSeBgBtn) && onChoose);
    }

    void OnDestroy()
    {
        UIListenerData.ShareSingleTon.RemoveAllListeningByObject(this);
    }
}
