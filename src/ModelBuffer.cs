/*
 * Base component for model parts. Subclasses override FindProperty and GetMeshRenderer. The base
 * class indexes the SpecialBone list assigned in the inspector by the name of each object's parent
 * transform. Awake builds that index, and GetSpecialGobjs also builds it on demand if it is called
 * first. It then filters the entries under one parent name by part type.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 模型挂接类,外部能修改的属性
/// </summary>
public class ModelBuffer : MonoBehaviour
{
    /// <summary>
    /// Entries whose objects sit under same-named parents share one list and keep their inspector
    /// order. For example, two objects under "Hips" give one key with two entries.
    /// </summary>
    private Dictionary<string, List<SpecialBone>> mBoneSpecialGobjs;

    [SerializeField]
    private List<SpecialBone> SpecialGobjs;

    void Awake()
    {
        if (mBoneSpecialGobjs == null)
        {
            CacheBoneSpecialGobjs();
        }
    }

    /// <summary>
    /// 基类成员变量
    /// </summary>
    public virtual void FindProperty()
    {
    }

    /// <summary>
    /// 基类获取渲染
    /// </summary>
    public virtual SkinnedMeshRenderer GetMeshRenderer(PartIndexType partIndexType, bool isSexyMode)
    {
        // A buffer that does not override this method yields no renderer.
        return null;
    }

    /// <summary>
    /// 获取骨骼上挂接对象接口
    /// </summary>
    public virtual List<SpecialBone> GetSpecialGobjs(string parentName, PartIndexType partIndexType)
    {
        // A new list is built on each call, so callers can change it without touching the cache.
        // It is empty when the parent name is unknown or no entry has the requested part type.
        var _spscialBonelist = new List<SpecialBone>();

        List<SpecialBone> _tempList;

        if (TryGetBoneSpecialGobjsByParentNames(parentName, out _tempList))
        {
            for (int i = 0, iMax = _tempList.Count; i < iMax; ++i)
            {
                if (_tempList[i].IndexType == partIndexType)
                {
                    _spscialBonelist.Add(_tempList[i]);
                }
            }
        }

        return _spscialBonelist;
    }

    // 添加骨骼数据
    private void CacheBoneSpecialGobjs()
    {
        mBoneSpecialGobjs = new Dictionary<string, List<SpecialBone>>();

        string _tempParentName;
        SpecialBone _SpecialBone;

        for (int i = 0, iMax = SpecialGobjs.Count; i < iMax; ++i)
        {
            _SpecialBone = SpecialGobjs[i];
            // Each entry needs an assigned SpecialGobj that has a parent, because the parent's
            // name becomes the key.
            _tempParentName = _SpecialBone.SpecialGobj.transform.parent.name;

            List<SpecialBone> _List;

            if (!mBoneSpecialGobjs.TryGetValue(_tempParentName, out _List))
            {
                _List = new List<SpecialBone>();

                mBoneSpecialGobjs.Add(_tempParentName, _List);
            }

            _List.Add(_SpecialBone);
        }
    }

    // 通过骨骼名字获取骨骼挂接对象
    private bool TryGetBoneSpecialGobjsByParentNames(string parentName, out List<SpecialBone> objs)
    {
        // The index is built only once. Entries added to SpecialGobjs after that are not picked
        // up.
        if (mBoneSpecialGobjs == null)
        {
            CacheBoneSpecialGobjs();
        }

        return mBoneSpecialGobjs.TryGetValue(parentName, out objs);
    }
}
