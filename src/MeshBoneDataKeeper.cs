/*
 * A component that only holds a serialized list of BoneData entries. It has no behaviour of its
 * own.
 */
using System.Collections.Generic;
using UnityEngine;


/*
 * 基于Model进行进一步的封装挂接对象，也就是模型骨骼，
 * 使用BoneData类搭配MeshBoneDataKeeper类进行对骨骼点数据的保存，其中包括一个子类BoneData用于分类
 * 其中BoneName为骨骼点名字，BoneAttachObject为附着于骨骼点上的对象，partIndexType为换装部位类型
 * 此类的主要包含一个列表，通过新创建了一个换装部位类型对象将骨骼名，附着对象名，部位类型添加到列表里面
 */

public class MeshBoneDataKeeper : MonoBehaviour
{
    [System.Serializable]
    public class  BoneData
    {
        /// <summary>
        /// The constructor never sets this dictionary, so it stays null on new entries. Unity also
        /// does not serialize Dictionary fields.
        /// </summary>
        public Dictionary<string, GameObject> GuGePerfeb;

        public string BoneName;

        public GameObject BoneAttachObject;

        public PartIndexType partIndexType;

        /// <summary>
        /// partIndexType defaults to Unknow when the caller leaves it out.
        /// </summary>
        public BoneData(string BoneName, GameObject BoneAttachObject, PartIndexType partIndexType = PartIndexType.Unknow)
        {
            this.BoneName = BoneName;
            this.BoneAttachObject = BoneAttachObject;
            this.partIndexType = partIndexType;
        }
    }

    public List<BoneData> list_BoneData = new List<BoneData>();
}
