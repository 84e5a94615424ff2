/*
 * Builds one shared, lazily created character model from a character ID and its equipped parts,
 * and moves or restyles it for several screens. ShowModel puts together part names, gets the
 * character framework from the object pool if none is held, and then FinishShowAction attaches the
 * weapon, trail, face renderers, part meshes and skin texture before merging the meshes. Each part
 * name points to a pooled prefab plus the index of a child mesh, and m_gobjLoads caches loaded
 * prefabs during one build. The notification handlers later toggle face children, swap trails,
 * rebuild the model or destroy it; InitData must run first so this object is registered for those
 * notifications.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DG.Tweening;
using DG.Tweening.Core.Enums;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.Playables;

public class JinxSingleModel : MonoBehaviour
{
    private static JinxSingleModel _shareInstance;
    public static JinxSingleModel sharedInstance
    {
        get
        {
            // Unity's overloaded bool test is also false for a destroyed GameObject, so a new host
            // object and component are made again after the old one is destroyed.
            if (!_gobj)
            {
                _gobj = new GameObject("Jinx_Single_Model");
                _shareInstance = _gobj.AddComponent<JinxSingleModel>();
            }
            return _shareInstance;
        }
    }
    private ShanZhiManager equipmentService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); } }
 
    private static GameObject _gobj;
    
    /// <summary>
    /// Set by the public ShowModel to 300 for UI display or 1 otherwise, and passed to AddTo when
    /// the model is attached.
    /// </summary>
    private float scale = 1f;
    private Transform trsfWrap;
    /// <summary>
    /// 当前的模型节点对象
    /// </summary>
    private ModelNodeAttrs m_monModel;

    private GameObject gobjHelmet;
    private GameObject gobjHair;

    /// <summary>
    /// Registers this instance with the default NotificationCenter for seven notification keys;
    /// nothing in this class removes these observers.
    /// </summary>
    public void InitData()
    {
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HOME_PLAYER_REFRESH);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_HIDE_PLAYER_MODEL);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_FERVER_UI_HIDE);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_FERVER_UI_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_PREGAME_TOOL_ACTIVE_PANEL_SHOW);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.PLAYER_GO_TO_FEVER);
        NotificationCenter.DefaultCenter.AddObserver(this, JinXNotificationConstant.JINX_BLOOD_Refresh);
    }
    
    /// <summary>
    /// Starts at -1 so that the first build never matches a real ID.
    /// </summary>
    private int lastCharacterId = -1;
    /// <summary>
    /// D2 pads the ID to at least two digits, so ID 3 with part "h00" gives "c03_h00", while 123
    /// stays "123".
    /// </summary>
    private string fmt_part = "c{0:D2}_{1}";

    private List<string> m_list=new List<string>();
    private List<SkinnedMeshRenderer> m_lFaces=new List<SkinnedMeshRenderer>();

    private List<SkinnedMeshRenderer> m_listAlls=new List<SkinnedMeshRenderer>();

    /// <summary>
    /// Maps a prefab name without its index suffix to the loaded object, so several renderers taken
    /// from the same prefab share one pool load.
    /// </summary>
    private Dictionary<string,GameObject> m_gobjLoads=new Dictionary<string, GameObject>();
    /// <summary>
    /// part描述:string.Format(fmt_part,characterId,partId)
    /// partId的描述：h00,e00_0之类  或者 h00_1 e00_0_3
    /// </summary>
    /// <param name="characterId"></param>
    /// <param name="partId"></param>
    private void ShowModel(int characterId, string partId = "")
    {
        // _isHome and hairID are captured by the local FinishShowAction, which may run later
        // inside a pool callback.
        int _characterId = characterId;
        bool _isHome = MgrLoadScene.instance.IsHome;
        m_list.Clear();
        m_lFaces.Clear();
        m_listAlls.Clear();
        m_gobjLoads.Clear();
        string tempHele = "";
        string hairID="";
        // 主界面显示新手角色
        if (!JinxServiceFactory.SharedJinxServiceFactory().GetNewbieGuideService().IsGuideOccured((int)NewbieGuideFlow.FirstJinxFever))
        {
            // For example, with character 3 the list becomes c03_h00, c03_e10_0, c03_e10_1,
            // c03_e10_2, c03_e10_3, with hair at index 0.
            tempHele = string.Format(fmt_part, _characterId, "h00");
            hairID = "h00_0";
            m_list.Add(tempHele);
            m_list.Add(string.Format(fmt_part, _characterId, "e10_0"));
            m_list.Add(string.Format(fmt_part, _characterId, "e10_1"));
            m_list.Add(string.Format(fmt_part, _characterId, "e10_2"));
            m_list.Add(string.Format(fmt_part, _characterId, "e10_3"));
        }
        else
        {
            foreach (KeyValuePair<ZBPartType, IPartData> _equip in equipmentService.GetDefaultEquipmentParts())
            {
                if (_equip.Value.PartType == ZBPartType.FaXing)
                {
                    // Both checks compare the result of FaLaoHuHang.JieFaLaoZi with UniqueId plus
                    // a fixed suffix; the hair uses its own part only if either check matches.
                    bool bIsShowFictionMode =
                        FaLaoHuHang.JieFaLaoZi(_equip.Value.IsTry).Equals(_equip.Value.UniqueId + "_7777");
                    if (FaLaoHuHang.JieFaLaoZi(_equip.Value.IsOwn).Equals(_equip.Value.UniqueId + "_8888") ||
                        bIsShowFictionMode)
                    {
                        // Only the first three characters of RoleModelEquipPrefabId are used, so
                        // the hair entry has no index suffix and _Load2GetSMR reads child index 0.
                        tempHele = string.Format(fmt_part, _characterId, _equip.Value.RoleModelEquipPrefabId.Substring(0, 3));
                        m_list.Add(tempHele);
                        hairID = _equip.Value.UniqueId;
                    }
                    else
                    {
                        m_list.Add(string.Format(fmt_part, _characterId, "h00"));
                        hairID = "h00_0";
                    } 
                }
                else
                {
                    bool bIsShowFictionMode =
                        FaLaoHuHang.JieFaLaoZi(_equip.Value.IsTry).Equals(_equip.Value.UniqueId + "_7777");
                    if (FaLaoHuHang.JieFaLaoZi(_equip.Value.IsOwn).Equals(_equip.Value.UniqueId + "_8888") ||
                        bIsShowFictionMode)
                    {
                        m_list.Add(string.Format(fmt_part, _characterId, _equip.Value.UniqueId));
                    }
                    else
                    {
                        // If the part fails both checks, the fallback name is e00_ plus the
                        // numeric part type, for example type 2 gives c03_e00_2.
                        m_list.Add(string.Format(fmt_part, _characterId, "e00_" + ((int)_equip.Value.PartType).ToString()));
                    }
                }
            }
        }

        #region 修改某个部件

        // 如果发来了具体的part
        // 修改列表
        if (!string.IsNullOrEmpty(partId))
        {
            // A three-piece ID such as c03_e00_2 replaces list slot 3, the number plus one. Any
            // other piece count replaces slot 0. A three-piece ID whose last piece is not a plain
            // number leaves tindex at -1, and nothing changes. The slot must already exist or
            // RemoveAt throws.
            string[] ts = partId.Split('_');
            int i = 0;
            int tindex = -1;
            if (ts.Length == 3)
            {
                if (int.TryParse(ts[2], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out i))
                {
                    tindex = i + 1;
                }
            }
            else
            {
                tindex = 0;
            }

            if (tindex >= 0)
            {
                m_list.RemoveAt(tindex);
                m_list.Insert(tindex, partId);
            }
        }
        #endregion
        // A change of character destroys the old framework, which also clears m_strWeapoen so that
        // the weapon is loaded again for the new model.
        if (lastCharacterId != _characterId)
        {
            rebackModel();
        }
        if (m_monModel == null)
        {
            
			string _resName = string.Format("CharacterFramework{0:D}", _characterId);
            UnityEngine.Debug.Log("_resName==="+_resName);
            // The return below means FinishShowAction runs only from this callback when a new
            // framework is loaded, and directly otherwise.
            ObjectPool.DefaultObjectPool.GetObjectFromPool(_resName, (GameObject gobj) =>
            {
                m_monModel = gobj.GetComponent<ModelNodeAttrs>();
                lastCharacterId = _characterId;
                FinishShowAction();
            });
            return;
        }
        FinishShowAction();

        #region done method
        void FinishShowAction()
        {
            // Throws if the pool callback gave an object without ModelNodeAttrs, or if no model is
            // held.
            if (m_monModel== null)
            {
                throw new Exception("模型加载失败，出现了异常");
            }
            m_monModel.AddTo(trsfWrap, scale);
            
            // 武器部分加载和展示
            // 先从缓存中加载
            int weaponID = FaLaoHuHang.JieFaLaoZheng(JinxServiceFactory.SharedJinxServiceFactory()
                .GetZuoLuoDataService().GetDefaultZuoLuoId());
            
            // D3 pads to three digits, so weapon 7 becomes "W007"; the pool is asked for a weapon
            // only when this name differs from the last one loaded.
            string _newWeaponName = $"W{weaponID:D3}";

            if (!_newWeaponName.Equals(m_strWeapoen))
            {
                m_strWeapoen = _newWeaponName;
                
                ObjectPool.DefaultObjectPool.GetWeaponFromPool($"Weapon/{m_strWeapoen}", (GameObject gobjWeapon) =>
                {
                    if (gobjWeapon)
                    {
                        m_monModel.AddChild4Weapon(gobjWeapon.transform);
                    }
                    //拖尾默认是箭拖尾
                    IniteTuowei(weaponID);
                }, false, false, null, null, true);
            }

            QiaoBaData fxPartData = JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService().GetFXPartDataByFXId(hairID);
            // 头部朝向
            if (fxPartData.ShowfaceMode)
            {
                // Face renderers are gathered only while m_lFaces is empty. Every face renderer
                // except the two named ones is deactivated and goes into the mesh merge.
                if (m_lFaces.Count <= 0)
                {
                    SkinnedMeshRenderer[] trsfFaces = m_monModel.trsfRootFace.GetComponentsInChildren<SkinnedMeshRenderer>();
                    SkinnedMeshRenderer _faceInfo = null;
                    lens = trsfFaces.Length;
                    for (int i = 0; i < lens; i++)
                    {
                        _faceInfo = trsfFaces[i];
                        if (("c00_face00".Equals(_faceInfo.name)) ||
                            ("Toplashes".Equals(_faceInfo.name)))
                        {
                            // 不做处理，不添加
                        }
                        else
                        {
                            m_lFaces.Add(_faceInfo);
                            _faceInfo.gameObject.SetActive(false);
                        }
                    }
                }
            }

            m_listAlls.AddRange(m_lFaces);
           
            // lens is a shared field that _HideFace and the texture callback also overwrite, so it
            // holds only the current loop's count.
            lens = m_list.Count;
            for (int i = 0; i < lens; i++)
            {
                Debug.Log("加载的String:" + m_list[i]);
                _Load2GetSMR(m_list[i]);
            }

            // The skin texture name comes from the role service. In each collected renderer, the
            // first shared material whose name contains c00_skin gets it as _MainTex.
            ResourceManager.LoadTexture("Texture/MakeUpTexture/" + JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetCharacterDefaultLuFei().TextureName,  (tex) =>
            {
                lens = m_listAlls.Count;
                Material _matHele = null;
                for (int i = 0; i < lens; i++)
                {
                    foreach (var mat in m_listAlls[i].sharedMaterials)
                    {
                        if (mat && mat.name.IndexOf("c00_skin") > -1)
                        {
                            _matHele = mat;
                            break;
                        }
                    }

                    if (_matHele)
                    {
                        _matHele.SetTexture("_MainTex", tex);
                    }
                }

             

            });

            if (_isHome == true)
            {
                 
                // Assumes the shadow root has a three-level child chain ending in an Animation on
                // an object with a MeshRenderer; on the home scene the shadow is scaled to 2.2,
                // its animation is stopped and its tint is set to black at alpha 100.
                Animation mShadow =
                    m_monModel.trsfRootShadow.GetChild(0).GetChild(0).GetChild(0).GetComponent<Animation>();
                mShadow.gameObject.transform.localScale = new Vector3(2.2f, 2.2f, 2.2f); 
                mShadow.enabled = false;
                SetTextureColor(mShadow.GetComponent<MeshRenderer>().material, new Color32(0, 0, 0, 100));
            }

            // 每件部件的脸部朝向优先级召回高
            m_monModel.m_isNewMat=MgrCombineSkin.CombineObject(m_monModel.trsfRootSMR, m_monModel.trsfRootBone, m_listAlls.ToArray(), ref m_monModel.materials);
            m_monModel.ControlFaceShow(fxPartData.ShowfaceMode);
            m_monModel.gobjSelf.SetActive(true);
            // The working lists are cleared after the merge so that the next build starts empty.
            // The loop over m_gobjLoads only logs each object before the cache is cleared.
            m_listAlls.Clear();
            foreach (var gobjItem in m_gobjLoads.Values)
            {
                Debug.Log("准备删除:"+gobjItem.name,gobjItem);
            }
            m_gobjLoads.Clear();
            m_lFaces.Clear();
        }


        #endregion
    }

    #region 取得零件数据
    
    #endregion

    #region 加载模型

    /// <summary>
    /// Only materials whose shader has _TintColor are changed; null or other materials are left as
    /// they are.
    /// </summary>
    private void SetTextureColor(Material mat, Color _Pancol)
    {
        if (mat != null && mat.HasProperty("_TintColor"))
        {
            mat.SetColor("_TintColor", _Pancol);
        }
    }

    /// <summary>
    /// 加载部件并取得其SkinnedMeshRenderer
    /// </summary>
    /// <param name="part"></param>
    private void _Load2GetSMR(string part)
    {
        // For example, c03_e00_2 gives prefab c03_e00 and child index 2, while c03_h00 gives
        // prefab c03_h00 and index 0 because the index is not parsed. A name with no underscore
        // would fail at ts[1].
        string[] ts = part.Split('_');
        int _index = 0;
        if (ts.Length == 3)
        {
            int.TryParse(ts[2], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out _index);
        }
        string nmFab = string.Format("{0}_{1}", ts[0], ts[1]);

        void CollectSMR(GameObject gobjPart)
        {
            if (!gobjPart)
            {
                return;
            }
            if (!m_gobjLoads.ContainsKey(nmFab))
            {
                m_gobjLoads.Add(nmFab, gobjPart);
            }
            // Expects the prefab's first child to hold one child per variant, and takes the
            // renderer at the parsed index.
            SkinnedMeshRenderer _smr = gobjPart.transform.GetChild(0).GetChild(_index).GetComponent<SkinnedMeshRenderer>();
            if (_smr)
            {
                m_listAlls.Add(_smr);
            }
        }

        GameObject gobj = null;
        // If the prefab is not cached, it is requested from the pool and CollectSMR runs in the
        // callback; otherwise the cached object is reused right away.
        if (!m_gobjLoads.TryGetValue(nmFab, out gobj))
        {
            ObjectPool.DefaultObjectPool.GetObjectFromPool(nmFab, (GameObject gameobject) =>
            {
                CollectSMR(gameobject);
            });
            return;
        }
        CollectSMR(gobj);
    }
    #endregion
 

    /// <summary>
    /// 主界面展示模型
    /// </summary>
    /// <param name="node"></param>
    /// <param name="characterId"></param>
    public void ShowModel(Transform node, int characterId, bool isUI = true)
    {
        trsfWrap = node;
        // UI models are drawn at scale 300, and scene models at scale 1.
        scale = isUI == true ? 300 : 1;

        ShowModel(characterId);
    }
    /// <summary>
    /// 通过读取玩家使用的
    /// </summary>
    /// <param name="characterId"></param>
    public void ShowModelDefault(Transform trsf, bool isUI)
    {
        int defaultCharacter = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        ShowModel(trsf, defaultCharacter, isUI);
    }

    public void ShowModelDefault(bool isUI)
    {
        Transform chNode = null;
        if (Player.sharedPlayer() == null)
        {
            // The model root is child 3 and then child 0 of whichever player exists; UiPlayer is
            // used only when Player.sharedPlayer() is null.
            chNode = UiPlayer.sharedPlayer().transform.GetChild(3).GetChild(0);
        }
        else
        {
            chNode = Player.sharedPlayer().transform.GetChild(3).GetChild(0);
        }

        ShowModelDefault(chNode, isUI);
    }

    #region 拖尾相关

    /// <summary>
    /// Reads the weapon's trail prefab name and hands it, with the fever flag, to
    /// JinxModeCompounder to build under the model's trail root; it does nothing when no model is
    /// held.
    /// </summary>
    private async void IniteTuowei(int WeanponId, bool isFever = false)
    {
        if (!m_monModel)
        {
            return;
        }

        string _resName = JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService()
            .GetZuoLuoData(WeanponId).DaoGuangConfig.TuoWeiPrefab;
        await JinxModeCompounder.IniteTuowei(m_monModel.trsfRootTuowei, _resName, false, isFever);
    }
    #endregion

    #region 事件响应
    /// <summary>
    /// Shows or hides child 3 of the current Player, or of UiPlayer when there is no Player.
    /// </summary>
    void VwPlayerModel(bool isActivity)
    {
        GameObject modelHele = null;
        if (Player.sharedPlayer() == null)
        {
            modelHele = UiPlayer.sharedPlayer().transform.GetChild(3).gameObject;
        }
        else
        {
            modelHele = Player.sharedPlayer().transform.GetChild(3).gameObject;
        }

        if (modelHele)
        {
            modelHele.SetActive(isActivity);
        }
    }

    /// <summary>
    /// Destroys the framework and resets the weapon name and all working lists, so the next
    /// ShowModel loads everything again; it does nothing if no model is held.
    /// </summary>
    void rebackModel()
    {
        if (m_monModel)
        {
            m_monModel.ClearMats();
            GameObject.Destroy(m_monModel.gameObject);
            m_monModel = null;
            m_strWeapoen = "";
            m_list.Clear();
            m_lFaces.Clear();
            m_listAlls.Clear();
            m_gobjLoads.Clear();
        }
    }

    void HidePlayerModel()
    {
        rebackModel();
    }

    /// <summary>
    /// Rebuilds only when a model is already shown, always at scale 1 under the player's node, then
    /// posts the idle notification.
    /// </summary>
    void RefreshHomePlayer()
    {
        if (m_monModel)
        {
            ShowModelDefault(false);

            NotificationCenter.DefaultCenter.PostNotification(this, NotificationConstant.INGAME_ON_IDLE);
        }
    }

    private string m_strWeapoen;
    /// <summary>
    /// 下载图更换为头盔
    /// </summary>
    public void ChangeToHelment()
    {
        if (gobjHelmet)
        {
            gobjHelmet.SetActive(true);
        }

        if (gobjHair != null)
        {
            gobjHair.SetActive(false);
        }

        Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetChild(4).gameObject
            .SetActive(false);

    }
    /// <summary>
    /// 切换到头发模式
    /// </summary>
    public void ChangeToHair()
    {
		if (gobjHair != null)
        {
            gobjHair.SetActive(true);
        }

        if (gobjHelmet)
        {
            gobjHelmet.SetActive(false);
        }

        Player.sharedPlayer().transform.GetChild(3).GetChild(0).GetChild(0).GetChild(0).GetChild(4).gameObject
            .SetActive(true);
    }
    /// <param name="equipmentId"></param>
    public void ChangePart(int characterId, string equipmentId)
    {
        ShowModel(characterId, equipmentId);
    }

    public void ChangePart(string equipmentId)
    {
        int defaultCharacter = JinxServiceFactory.SharedJinxServiceFactory().GetJinxPlayerService().GetDefaultCharacterID();
        ChangePart(defaultCharacter, equipmentId);
    }
    /// <summary>
    /// 烟雾展示界面
    /// </summary>
    void JinxFerverUiHide()
    {
        int weaponID =FaLaoHuHang.JieFaLaoZheng( JinxServiceFactory.SharedJinxServiceFactory().GetZuoLuoDataService().GetDefaultZuoLuoId());
        //拖尾默认是箭拖尾
        IniteTuowei(weaponID);
        //头部正脸
        _HideFace("c00_face00", "Toplashes");
    }

    /// <summary>
    /// Weapon ID 0 is passed with the fever flag set.
    /// </summary>
    void JinxFerverUiShow()
    {
        //拖尾默认是箭拖尾
        IniteTuowei(0, true);
    }
    /// <summary>
    /// 血量发生变化
    /// </summary>
    private void RefreshBlood()
    {
        _HideFace("c00_face00");
    }
    void PreGameToolActivePanelShow()
    {
        _HideFace("c00_face00");
    }
    /// <summary>
    /// 玩家进入狂热的奖赏
    /// </summary>
    void PlayerGoToFever()
    {
        _HideFace("c00_face00", "Toplashes");

    }
    #endregion

    /// <summary>
    /// Exact, case-sensitive match; a null or empty list gives false, so _HideFace with no names
    /// hides every face child.
    /// </summary>
    private bool _IsHas(string val, params string[] excepts)
    {
        if (excepts == null || excepts.Length == 0)
        {
            return false;
        }

        int _li = excepts.Length;
        for (int i = 0; i < _li; i++)
        {
            if (val.Equals(excepts[i]))
            {
                return true;
            }
        }

        return false;
    }

    private int lens;

    /// <summary>
    /// Activates the face children whose names are listed and deactivates all the others.
    /// </summary>
    private void _HideFace(params string[] excepts)
    {
        if (!m_monModel)
        {
            return;
        }
        lens = m_monModel.trsfRootFace.childCount;
        if (lens > 0)
        {
            Transform trsf = null;
            for (int i = 0; i < lens; i++)
            {
                trsf = m_monModel.trsfRootFace.GetChild(i);
                if (_IsHas(trsf.name, excepts))
                {
                    trsf.gameObject.SetActive(true);
                }
                else
                {
                    trsf.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Hides the shadow and trail, keeps two face children, then moves the model under wrap at
    /// scale 1, turned 180 degrees about Y, with the given local position and scale.
    /// </summary>
    public void VwInResultPage(Transform wrap,Vector3 locPos,Vector3 locScale)
    {
        if (!m_monModel)
        {
            return;
        }
        
        m_monModel.trsfRootShadow.gameObject.SetActive(false);
        m_monModel.trsfRootTuowei.gameObject.SetActive(false);
        
        _HideFace("c00_face00", "Toplashes");

        m_monModel.AddTo(wrap,1f);
        m_monModel.trsfSelf.localPosition = locPos;
        m_monModel.trsfSelf.localEulerAngles=new Vector3(0,-180,0);
        m_monModel.trsfSelf.localScale = locScale;
    }

}
