/*
 * Switches the layer of a serialized list of objects inside an icon prefab and restores it later.
 * SetIconLayer records each object's current layer before changing it, and ResetIconLayer puts
 * back the recorded layer, so a reset restores only what the last SetIconLayer recorded.
 */
using System.Collections.Generic;
using UnityEngine;
namespace BrireRel
{
    public class UserIconPrefabLayerController : MonoBehaviour
    {
        [SerializeField]
        private List<UserIconPrefabObj> needControlLayer;



        public void SetIconLayer(int layer, bool needControlChild)
        {
            
            for(int i = 0; i < needControlLayer.Count; i++)
            {
               
                needControlLayer[i].SetLayer(layer, needControlChild);
               
            }
        }

        public void SetIconLayer(LayerEnum layerEnum, bool needControlChild)
        {
            SetIconLayer((int)layerEnum, needControlChild);
        }

        public void ResetIconLayer()
        {
            for (int i = 0; i < needControlLayer.Count; i++)
            {
                needControlLayer[i].ResetLayer();
            }
        }

        [System.Serializable]
        public class UserIconPrefabObj
        {
            [SerializeField]
            private GameObject controlObj;

            /// <summary>
            /// Holds 0 until SetLayer runs, so ResetLayer before any SetLayer moves the object to
            /// layer 0; a second SetLayer without a reset in between records the already-changed
            /// layer.
            /// </summary>
            private int originalLayer;

            private bool mNeedControlChild;

            public void SetLayer(int layer,bool needControlChild)
            {

                mNeedControlChild = needControlChild;
                originalLayer = controlObj.layer;
                controlObj.SetLayerEx(layer, needControlChild);
            }

            public void ResetLayer()
            {
                controlObj.SetLayerEx(originalLayer, mNeedControlChild);
            }
        }
    }
}
