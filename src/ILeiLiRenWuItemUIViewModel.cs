/*
 * Declares the shared item contract: set config, show with optional refresh, refresh UI.
 */
using UnityEngine;
using UnityEngine.UI;


public interface ILeiLiRenWuItemUIViewModel 
{
    void SetRenWuConfig(LeiLiRenWuConfigData renWuConfig);
    void ShowView(bool isRefreshData = true);
    void RefreshRenWuUi();
}
