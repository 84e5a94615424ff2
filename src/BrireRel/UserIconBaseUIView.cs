/*
 * Shows one pooled icon prefab under a fixed parent and swaps it on request. LoadIconPrefab hides
 * the parent's children and loads the new prefab through LoadNewIconPrefab. Only after that does
 * it return the previous icon to the shared pool via CheckNeedReturnIconPrefab. A shared counter
 * lets only the latest of overlapping loads keep its object.
 */
using UnityEngine;
using System.Threading.Tasks;

namespace BrireRel
{
    /// <summary>
    /// 头像的统一base界面
    /// </summary>
    public class UserIconBaseUIView : ViewBase
    {
	
        /// <summary>
        /// Parent of every loaded icon; its children are deactivated at the start of each load.
        /// </summary>
        [SerializeField]
        private Transform iconPrePaPa;
        GameObject iconPre;
        /// <summary>
        /// Request counter; each load captures its incremented value as a token.
        /// </summary>
        int iconLoadCount;

        public void SetPaPaPos(Vector3 pos)
        {
            iconPrePaPa.transform.localPosition = pos;
        }

        public async void LoadIconPrefab(string PrePath, bool needControlLayer = false, LayerEnum needControlLayerType = LayerEnum.Default)
        {
            #region 隐藏已有的子对象
            if(iconPrePaPa.childCount>0)
            {
                for(int i = iconPrePaPa.childCount - 1; i>=0 ; i--)
                {
                    iconPrePaPa.GetChild(i).gameObject.SetActive(false);
                }
            }
            #endregion
            int loadCount = ++iconLoadCount;
            var loadIcon = await LoadNewIconPrefab(PrePath, needControlLayer, needControlLayerType);
            // If loads A (token 1) and B (token 2) overlap, A sees 1 != 2 when it finishes and
            // pools its object, leaving the display to B.
            if (loadCount != iconLoadCount)
            {
                ObjectPool.DefaultObjectPool.returnObjectToPool(loadIcon);
                return;
            }
            CheckNeedReturnIconPrefab();
            iconPre = loadIcon;
        }

        /// <summary>
        /// 主要是回退头像和指定返回攻击前的状态
        /// </summary>
        private void CheckNeedReturnIconPrefab()
        {

            if (iconPre != null)
            {
                UserIconPrefabLayerController userIconController = iconPre.GetComponent<UserIconPrefabLayerController>();
                if (userIconController != null)
                {
                    // Puts back layers changed by SetIconLayer so the pooled instance is not
                    // reused with the override.
                    userIconController.ResetIconLayer();
                }

                ObjectPool.DefaultObjectPool.returnObjectToPool(iconPre);

            }

        }

        /// <summary>
        /// 加载新的对象，返回将刷新的对象
        /// </summary>
        private async Task<GameObject> LoadNewIconPrefab(string PrePath, bool needControlLayer, LayerEnum needControlLayerType)
        {
            //因为已经使用了UI适配，导致使用缩放直接调用本身会失真，因此进行状态隐藏后，放到UI进行加载和处理，然后恢复状态
            var loadIcon = await ObjectPool.DefaultObjectPool.GetObjectFromPool(PrePath, null, null, true, false);
            // Assigning transform.parent keeps the world pose, which is why the local position,
            // rotation and scale are reset afterwards.
            loadIcon.transform.parent = iconPrePaPa;

            loadIcon.SetActive(false);
            loadIcon.transform.localPosition = Vector3.zero;
            loadIcon.transform.localEulerAngles = Vector3.zero;
            loadIcon.transform.localScale = Vector3.one;
            loadIcon.SetActive(true);
            if (needControlLayer)
            {
                var iconObjController = loadIcon.GetComponent<UserIconPrefabLayerController>();
                if (iconObjController != null)
                {
                    iconObjController.SetIconLayer(needControlLayerType, true);
                }
            }
            return loadIcon;
        }

    }
}
