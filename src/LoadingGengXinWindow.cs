/*
 * Both methods forward to DownLoadAssetUiManager.DownNewPackageForAll, which picks the store route
 * for the build's channel.
 */
using UnityEngine;

public class LoadingGengXinWindow : MonoBehaviour
{
    private void DownNewPackage()
    {
        DownLoadAssetUiManager.DownNewPackageForAll();
    }

    public void DownNewPackageForGuoNei()
    {
        DownLoadAssetUiManager.DownNewPackageForAll();
    }
}
