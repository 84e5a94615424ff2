/*
 * Connects five skill item view models to caller-supplied callbacks, shows them, and passes close
 * and guide registration on to each. The five fields are inspector references. InitJiNengManager
 * must run before OnCloseEvent or RigisterGuideEvent, because those only forward to items that the
 * init step has already wired and shown.
 */
using UnityEngine;

public class WSPJiNengManager : MonoBehaviour
{
    [SerializeField] private WSPJiNengItemUIViewModel ChanNengJiNeng;
    [SerializeField] private WSPRoleCountJiNengUIViewModel RoleCountJiNeng;
    [SerializeField] private WSPJiNengItemUIViewModel XinNengJiNeng;
    [SerializeField] private WSPJiNengItemUIViewModel GaiLvJiNeng;
    [SerializeField] private WSPJiNengItemUIViewModel CangKuJiNeng;
    /// <summary>
    /// Only the RoleCount item receives showBuyRoleWindow. All five items get the same onHuoBiBuZu
    /// and _clickUpHuoBiBuZu delegates, so a change to either callback affects every item at once.
    /// </summary>
    public void InitJiNengManager(System.Action showBuyRoleWindow, System.Action onHuoBiBuZu, System.Action<System.Action> _clickUpHuoBiBuZu)
    {
        RoleCountJiNeng.SetOnClickBuyRoleCallback(showBuyRoleWindow);
        ChanNengJiNeng.SetHuoBiBuZuCallback(onHuoBiBuZu);
        RoleCountJiNeng.SetHuoBiBuZuCallback(onHuoBiBuZu);
        XinNengJiNeng.SetHuoBiBuZuCallback(onHuoBiBuZu);
        GaiLvJiNeng.SetHuoBiBuZuCallback(onHuoBiBuZu);
        CangKuJiNeng.SetHuoBiBuZuCallback(onHuoBiBuZu);

        ChanNengJiNeng.SetClickUpHuoBiBuZuCallback(_clickUpHuoBiBuZu);
        RoleCountJiNeng.SetClickUpHuoBiBuZuCallback(_clickUpHuoBiBuZu);
        XinNengJiNeng.SetClickUpHuoBiBuZuCallback(_clickUpHuoBiBuZu);
        GaiLvJiNeng.SetClickUpHuoBiBuZuCallback(_clickUpHuoBiBuZu);
        CangKuJiNeng.SetClickUpHuoBiBuZuCallback(_clickUpHuoBiBuZu);

        ChanNengJiNeng.ShowView(true);
        RoleCountJiNeng.ShowView(true);
        XinNengJiNeng.ShowView(true);
        GaiLvJiNeng.ShowView(true);
        CangKuJiNeng.ShowView(true);
    }

    /// <summary>
    /// Forwards the close to every item. Call it when the owning window closes so each item can
    /// undo what it set up.
    /// </summary>
    public void OnCloseEvent()
    {
        ChanNengJiNeng.OnCloseEvent();
        RoleCountJiNeng.OnCloseEvent();
        XinNengJiNeng.OnCloseEvent();
        GaiLvJiNeng.OnCloseEvent();
        CangKuJiNeng.OnCloseEvent();

    }

    public void RigisterGuideEvent()
    {
        ChanNengJiNeng.RigisterGuideEvent();
        RoleCountJiNeng.RigisterGuideEvent();
        XinNengJiNeng.RigisterGuideEvent();
        GaiLvJiNeng.RigisterGuideEvent();
        CangKuJiNeng.RigisterGuideEvent();
    }
}
