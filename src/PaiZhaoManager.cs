/*
 * Connects the selfie camera view model to its page. It passes in capture callbacks and providers
 * that turn two marker transforms into screen points, using the camera on the root controller's
 * first child, and it uses a sprite's width as the image size. Listed objects are hidden while a
 * photo is taken and restored on success, and then the share window opens. Closing the share
 * window runs the back action and restarts the camera.
 */
using System.Collections.Generic;
using BrireRel;
using UnityEngine;
using UnityEngine.Rendering;

public class PaiZhaoManager : MonoBehaviour
{
    [SerializeField] PaiZhaoCameraUIViewModel paiZhaoCamera;
    [SerializeField] Transform sprShiPeiLeftDowm;
    [SerializeField] Transform sprShiPeiRightUp;
    [SerializeField] UISprite sprChaiJian;
    [SerializeField] List<GameObject> gobjsOnPaiZhaoHide;
    string imagePath;
    string picName;
    System.Action mAndroidBackBtn;

    public void ShowZiPaiPage()
    {
        paiZhaoCamera.ShowView();
    }

    public void InitZiPaiPage(System.Action androidBackBtn)
    {
        mAndroidBackBtn = androidBackBtn;
        // Must run before ShowZiPaiPage, since opening the camera invokes these providers.
        paiZhaoCamera.InitCameraControll(TakePhotoSuccess, OnTakePhoto, GetLeftDowmPoint, GetRightUpPoint, GetTuXiangScale);
    }

    void OnTakePhoto()
    {
        for (int i = 0; i < gobjsOnPaiZhaoHide.Count; i++)
        {
            gobjsOnPaiZhaoHide[i].SetActiveEx(false);
        }
    }

    void TakePhotoSuccess(Texture2D image)
    {
        // Stops the preview while the share window is open; OnCloseShareWindow restarts it.
        paiZhaoCamera.StopCamera();
        for (int i = 0; i < gobjsOnPaiZhaoHide.Count; i++)
        {
            gobjsOnPaiZhaoHide[i].SetActiveEx(true);
        }
        JinxCommonPopup.jinxCommonPopupInstance.ShowShareWindow(OnCloseShareWindow, image);
    }

    void OnCloseShareWindow()
    {
        mAndroidBackBtn?.Invoke();
        paiZhaoCamera.RestartCamera();
    }

    public void ClickCloswWindow()
    {
        // Releases the camera and undoes the model's z correction, then turns the vintage post
        // effect back on when the gate allows it.
        paiZhaoCamera.StopCamera();
        paiZhaoCamera.ResetRoleMaterialsZCorrection();
        if (GameGate.sharedInstance._OpenLvjing())
            ContralPostEffect.SetVintageFastEnable(true);
    }

    Vector3 GetLeftDowmPoint()
    {
        // The returned screen point is the bottom-left corner of the rectangle that GetTexture
        // reads.
        return JinxRootController.GetSelf().transform.GetChild(0).GetComponent<Camera>().WorldToScreenPoint(sprShiPeiLeftDowm.position);
    }

    Vector3 GetRightUpPoint()
    {
        return JinxRootController.GetSelf().transform.GetChild(0).GetComponent<Camera>().WorldToScreenPoint(sprShiPeiRightUp.position);
    }

    int GetTuXiangScale()
    {
        return sprChaiJian.width;
    }
}
