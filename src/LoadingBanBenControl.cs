/*
 * Fills the version label with StartLoadAssetResource.PackageVersion and hides the ShiLing and
 * Code objects; DownLoadAssetUiManager.Start calls both.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class LoadingBanBenControl : MonoBehaviour
{
    [SerializeField] private UILabel labBanBen;
    [SerializeField] private UITexture QRCODE;
    [SerializeField] GameObject ShiLing;
    [SerializeField] GameObject Code;

    public void CheckAPPChannel()
    {
        labBanBen.text = $"Version:{StartLoadAssetResource.PackageVersion}";
    }

    public void HideShiling()
    {
        ShiLing.SetActive(false);
        Code.SetActive(false);
    }
}
