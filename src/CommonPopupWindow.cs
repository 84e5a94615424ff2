/*
 * A popup with four pages, of which at most one is active at a time. ShowPopWindow opens it on the
 * YongHuXieYi page, and the private Show methods switch pages. Each switch also sets the
 * SpringPanel on the page's first child to move toward (0, 6, 0). ClosePopWindow hides the window
 * and then destroys it.
 */
using UnityEngine;

public class CommonPopupWindow : MonoBehaviour
{

    [SerializeField]
    private GameObject YongHuXieYi;
    [SerializeField]
    private GameObject YinSiZhengChe;
    [SerializeField]
    private GameObject QuanXian;
    [SerializeField]
    private GameObject SDKDiaoYong;
    [SerializeField]
    private SpringPanel _springPanel;

    public void ShowPopWindow()
    {
        ShowYongHuXieYi();
        gameObject.SetActive(true);
    }

    private void ClosePopWindow()
    {
        gameObject.SetActive(false);
        Destroy(gameObject);
    }

    private void ShowYongHuXieYi()
    {
        ShowPage(YongHuXieYi);
        ResetSpringPanel(YongHuXieYi.transform.GetChild(0).GetComponent<SpringPanel>(),new Vector3(0, 6, 0));
    }

    private void ShowYinSiZhengChe()
    {
        ShowPage(YinSiZhengChe);
        ResetSpringPanel(YinSiZhengChe.transform.GetChild(0).GetComponent<SpringPanel>(), new Vector3(0, 6, 0));
    }

    private void ShowQuanXian()
    {
        ShowPage(QuanXian);
        ResetSpringPanel(QuanXian.transform.GetChild(0).GetComponent<SpringPanel>(), new Vector3(0, 6, 0));
    }

    private void ShowSDKDiaoYong()
    {
        ShowPage(SDKDiaoYong);
        ResetSpringPanel(SDKDiaoYong.transform.GetChild(0).GetComponent<SpringPanel>(), new Vector3(0, 6, 0));
    }
    
    /// <summary>
    /// Each page is active only if it equals _gobj. For example, ShowPage(QuanXian) activates
    /// QuanXian and deactivates the other three, while an object that matches none of them
    /// deactivates all four.
    /// </summary>
    private void ShowPage(GameObject _gobj)
    {
        YongHuXieYi.SetActive(_gobj.Equals(YongHuXieYi));
        YinSiZhengChe.SetActive(_gobj.Equals(YinSiZhengChe));
        QuanXian.SetActive(_gobj.Equals(QuanXian));
        SDKDiaoYong.SetActive(_gobj.Equals(SDKDiaoYong));
    }

    /// <summary>
    /// This parameter hides the serialized _springPanel field, so only the panel that is passed in
    /// is changed. A page whose first child has no SpringPanel is skipped quietly.
    /// </summary>
    private void ResetSpringPanel(SpringPanel _springPanel,Vector3 vec)
    {
        if (_springPanel != null)
        {
            _springPanel.enabled = true;
            _springPanel.target = vec;
        }
    }

}
