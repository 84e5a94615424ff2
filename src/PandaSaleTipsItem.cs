/*
 * Shows one part in the tips window. It spawns the part's model from the object pool under
 * modelParent and writes the two rate labels. The plus prefab is used only when the part has a
 * plus path and the processed value from GetShanZhiNeedShowPlus equals 7777.
 */
using BrireRel;
using UnityEngine;

public class PandaSaleTipsItem:MonoBehaviour
{
    [SerializeField]
    private Transform modelParent;
    [SerializeField]
    private UILabel labLeftGaiLv;
    [SerializeField]
    private UILabel labRightGaiLv;
    ShanZhiManager dataManager => JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();

    /// <summary>
    /// 初始化数据
    /// </summary>
    public void InitData(IPartData data, float leftGaiLv, float rightGaiLv)
    {
        
        SetPartModel(data);
        
        // Rates are divided by 100 before formatting with "P2", so 15.66 becomes 0.1566.
        labLeftGaiLv.SetTextEx((leftGaiLv/100f).ToStringEX("P2"));
        labRightGaiLv.SetTextEx((rightGaiLv/100f).ToStringEX("P2"));
    }

    /// <summary>
    /// 设置部件模型
    /// </summary>
    private void SetPartModel(IPartData data)
    {
        string prefapath = data.PartPrefabPath;
        // When the plus path is "0", the normal prefab path is used with no further checks.
        if (data.PartPlusPrefabPath != "0")
        {
            string daojishiendTimeStr = dataManager.GetShanZhiNeedShowPlus(data);
            if (!string.IsNullOrEmpty(daojishiendTimeStr))
            {
                var uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
                if (!string.IsNullOrEmpty(uid) & !"-1".Equals(uid))
                {
                    // The value passes through LianHuaQingWenstr and has the user id removed
                    // before parsing. Any other result, an empty value or an invalid user id keeps
                    // the normal prefab.
                    daojishiendTimeStr = daojishiendTimeStr.LianHuaQingWenstr().Replace(uid, "");
                    if (IntTool.Parse(daojishiendTimeStr) == 7777)
                    {
                        prefapath = data.PartPlusPrefabPath;
                    }
                }
            }
        }
        // The transform is set inside the pool callback, so it applies only once the object has
        // been delivered.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(prefapath, (gobj) =>
        {
            gobj.transform.parent = modelParent;
            gobj.SetLayerEx(8, true);
            // Hair parts get a fixed transform. Other parts use their Locate icon values, or a
            // fixed fallback transform when Locate is null.
            if (data.PartType == ZBPartType.FaXing)
            {
                gobj.transform.localPosition = new Vector3(0f,0f,0f);
                gobj.transform.localEulerAngles = new Vector3(0f,30,0f);
                gobj.transform.localScale = Vector3.one *3.6f;
            }
            else
            {
                if (data.Locate != null)
                {
                    gobj.transform.localPosition = new Vector3(data.Locate.IconPocation.x, data.Locate.IconPocation.y, 0f);
                    gobj.transform.localEulerAngles = (data.Locate.IconAngles);
                    gobj.transform.localScale = data.Locate.IconScale;
                }
                else
                {
                    
                    gobj.transform.localPosition = new Vector3(0f, 0f, 0f);           
                    gobj.transform.localEulerAngles = (new Vector3(-73f, -180, 33f));   
                    gobj.transform.localScale = Vector3.one *300f; 
                    
                }
            }
        }, null, null, true, false);
    }
}
