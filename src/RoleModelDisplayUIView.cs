/*
 * A view for a role model display, holding serialized labels, an icon slot, a model anchor and
 * action buttons. SetIconSprite loads a pooled icon prefab under SprIcon and sends the previous
 * one back to the pool. GetRoleModel and GetBraControllerButton create their object on first use
 * and return the cached one afterwards. The Show methods and text setters toggle or fill single
 * serialized objects.
 */
using System.Threading.Tasks;
using BrireRel;
using UnityEngine;

public class RoleModelDisplayUIView : ViewBase
{
    [SerializeField] protected GameObject RoleModelPoint;
    
    [SerializeField] protected GameObject Gobicon;
    [SerializeField] protected UILabel labelSuitName;
    [SerializeField] protected UILabel labelIntro;

    [SerializeField] protected UISprite SprIcon;
    [SerializeField] protected UISprite SprIconBG;

    [SerializeField] private Transform BraButtonParent;
    [SerializeField] private GameObject gobjGetButton;
    [SerializeField] private GameObject gobjWeaponTryBtn;
    [SerializeField] private GameObject gobjSpecialBoneBtn;
    [SerializeField] private GameObject gobjSiWaBtn;
    [SerializeField] private GameObject objNextButton;
    [SerializeField] private GameObject objPreButton;

    [SerializeField] private UILabel labZiTaiName;
    [SerializeField] private GameObject objZiTai;
    
    
    private BraControllerButton mBraController;
    private GameObject _roleModel;
    
    protected override void DoInitialize()
    {
        base.DoInitialize();
        
        // The sprite itself is hidden; SprIcon's transform serves only as the parent for pooled
        // icon prefabs.
        SprIcon.enabled = false;
    }

    public void ShowGobjIcon(bool show)
    {
        Gobicon.SetActiveEx(show);
    }

    private GameObject iconPre;
    private int iconLoadCount;
    public async void SetIconSprite(string PrePath, bool needControlLayer = false,LayerEnum needControlLayerType = LayerEnum.Default)
    {
        // Each call takes a ticket number. If another call starts during the await, the older
        // result goes back to the pool and is discarded. Example: call 1 gets ticket 1 and call 2
        // gets ticket 2; when call 1 finishes, the counter is 2, so it returns its prefab.
        int loadCount = ++iconLoadCount;
        var pre = await ObjectPool.DefaultObjectPool.GetObjectFromPool(PrePath, null, null);
        if (loadCount != iconLoadCount)
        {
            ObjectPool.DefaultObjectPool.returnObjectToPool(pre);
            return;
        }
        pre.transform.parent = SprIcon.transform;
        pre.SetActive(false);
        pre.transform.localPosition = Vector3.zero;
        pre.transform.localEulerAngles = Vector3.zero;
        pre.transform.localScale = Vector3.one * 0.77f;
        pre.SetActive(true);

        if(needControlLayer)
        {
            
            // 内部可能会存在 特效预制体 进行子物体修改的情况
            UserIconPrefabLayerController layerController = pre.GetComponent<UserIconPrefabLayerController>();
            if (layerController != null)
            {
                layerController.SetIconLayer(needControlLayerType ,true);
            }
        }

        // The old icon's layer is reset whatever needControlLayer was, so a reused pool instance
        // does not keep layer changes from this view.
        if (iconPre != null)
        {
            UserIconPrefabLayerController layerController = iconPre.GetComponent<UserIconPrefabLayerController>();
            if (layerController != null)
            {
                layerController.ResetIconLayer();
            }
            ObjectPool.DefaultObjectPool.returnObjectToPool(iconPre);
        }

        // iconPre is the icon currently on display, and this view holds it until the next call
        // replaces it.
        iconPre = pre;
    }

    public void SetSuitName(string text)
    {
        labelSuitName.SetTextEx(text);
    }

    public void SetIntro(string text)
    {
        labelIntro.SetTextEx(text);
    }
    
    public async Task<GameObject> GetRoleModel()
    {
        // The model is built once from the default character id's prefab; later calls return the
        // same instance.
        if (_roleModel == null)
        {
            var jinxRoleService= JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService();
            string id = jinxRoleService.GetdefaultCharacterId();
            var roleInfo = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(id);
            _roleModel = await ObjectPool.DefaultObjectPool.GetObjectFromPool(roleInfo.characterPrefabName, null, null);
            // Parented under RoleModelPoint with zero position and rotation and unit scale.
            _roleModel.transform.parent = RoleModelPoint.transform;
            _roleModel.transform.localPosition = new Vector3(0, 0, 0);
            _roleModel.transform.localEulerAngles = Vector3.zero;
            _roleModel.transform.localScale = Vector3.one;
            _roleModel.gameObject.SetActive(true);
        }
        return _roleModel;
    }

    public async Task<BraControllerButton> GetBraControllerButton()
    {
        if (mBraController == null)
        {
            // Created once under BraButtonParent and cached for later calls.
            mBraController = await BraControllerButton.InstantiateButton(BraButtonParent, false);
        }

        return mBraController;
    }

    public void ShowGetButton(bool show)
    {
        gobjGetButton.SetActiveEx(show);
    }

    public void ShowWeaponTryBtn(bool show)
    {
        gobjWeaponTryBtn.SetActiveEx(show);
    }
    
    public void ShowSpecialBoneBtn(bool show)
    {
        gobjSpecialBoneBtn.SetActiveEx(show);
    }

    public void ShowGobjSiWaBtn(bool show)
    {
        gobjSiWaBtn.SetActive(show);
    }
    
    public void ShowNextButton(bool show)
    {
        objNextButton.SetActiveEx(show);
    }
    public void ShowPreButton(bool show)
    {
        objPreButton.SetActiveEx(show);
    }
    
    public void SetZiTai(string ziTaiName)
    {
        labZiTaiName.SetTextEx(ziTaiName);
        // The label is always set, but the ZiTai group is shown only when the name is non-empty.
        objZiTai.SetActiveEx(!string.IsNullOrEmpty(ziTaiName));
    }
}
