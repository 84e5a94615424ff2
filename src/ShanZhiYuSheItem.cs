/*
 * Shows one part model under modelParent. Each call first returns the previous model to the
 * default object pool, restoring its old layer, and destroys the other children. It then looks up
 * the part data and asks the pool for the prefab. When the prefab arrives, it can be moved to a
 * layer and is parented here. Its placement is a fixed one for FaXing parts, the part's Locate
 * icon values, or a default.
 */
using BrireRel;
using UnityEngine;

public class ShanZhiYuSheItem : MonoBehaviour
{
    [SerializeField]
    private Transform modelParent;

    private ShanZhiManager dataService
    {
        get
        {
            return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService();
        }
    }

    private GameObject mModelPrefab;

    /// <summary>
    /// Holds the model's layer from before SetShanZhiModel changed it. A value of -1 means no layer
    /// has been recorded yet.
    /// </summary>
    int mBeforeLayer = -1;
    public void SetShanZhiModel(string partId, int layer = -1)
    {
        if (mModelPrefab != null)
        {
            // Puts the object back on its earlier layer before it goes back to the pool.
            if (mBeforeLayer >= 0) { mModelPrefab.SetLayerEx(mBeforeLayer); }
            ObjectPool.DefaultObjectPool.returnObjectToPool(mModelPrefab);
            mModelPrefab = null;
        }
        // Unity runs Destroy at the end of the frame. So childCount does not change during this
        // loop, and every child is visited.
        for (int i = 0; i < modelParent.childCount; i++)
        {
            Destroy(modelParent.GetChild(i).gameObject);
        }
        var data = dataService.GetPartDataByPartId(partId);
        // An unknown partId leaves the slot empty after the cleanup above.
        if (data == null)
        {
            return;
        }

        //加载模型
        ObjectPool.DefaultObjectPool.GetObjectFromPool(data.PartPrefabPath, (gameobject) =>
        {
            // The result is stored before the null check, so a failed load leaves mModelPrefab
            // null.
            mModelPrefab = gameobject;
            if (mModelPrefab == null)
            {
                Debug.LogError($"加载模型错误==={data.PartPrefabPath}");
                return;
            }
            if (layer >= 0)
            {
                // Saves the model's own layer before changing it, so the next call can restore it.
                mBeforeLayer = mModelPrefab.layer;
                mModelPrefab.SetLayerEx(layer);
            }
            mModelPrefab.transform.parent = modelParent;

            if (data.PartType == ZBPartType.FaXing)
            {
                mModelPrefab.transform.localPosition = new Vector3(-4.8f, -8.2f, -3.7f);
                mModelPrefab.transform.localEulerAngles = new Vector3(0, 30, 0);
                mModelPrefab.transform.localScale = Vector3.one * 3.2f;
            }
            else if (data.Locate != null)
            {
                // Takes only x and y from the icon position. z is fixed at -30, as in the default
                // branch.
                mModelPrefab.transform.localPosition =
                    new Vector3(data.Locate.IconPocation.x, data.Locate.IconPocation.y, -30);
                mModelPrefab.transform.localEulerAngles = data.Locate.IconAngles;
                mModelPrefab.transform.localScale = data.Locate.IconScale;
            }
            else
            {
                mModelPrefab.transform.localPosition = new Vector3(0, 0, -30);
                mModelPrefab.transform.localEulerAngles = new Vector3(-73, -180, 33);
                mModelPrefab.transform.localScale = Vector3.one * 300;
            }
        });
    }
}
