/*
 * Keeps the materials used by a GameObject and destroys them if they are new instances, both on
 * request and when the object is destroyed. It also caches its Transform and GameObject and can
 * reparent and rescale itself.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 材质属性
/// </summary>
public class MatAttr : MonoBehaviour
{
    /// <summary>
    /// Filled lazily by the properties below on their first read.
    /// </summary>
    private Transform _trsfSelf;
    private GameObject _gobjSelf;
    public Transform trsfSelf {
        get
        {
            if (this._trsfSelf == null)
            {
                this._trsfSelf = transform;
            }
            return this._trsfSelf;
        }
    }
    public GameObject gobjSelf
    {
        get
        {
            if (this._gobjSelf==null)
            {
                this._gobjSelf = gameObject;
            }
            return this._gobjSelf;
        }
    }
    /// <summary>
    /// 判断是否是新的实例化的材质
    /// 如果是的话，时实例化内存的销毁 释放
    /// </summary>
    [HideInInspector]
    public bool m_isNewMat = false;
    [HideInInspector]
    public List<Material> materials;
    private void OnDestroy()
    {
        ClearMats();
    }

    public void AddTo(Transform parent, float locScale = 1)
    {
        MgrCombineSkin.SetParent(this.trsfSelf, parent);
        this.trsfSelf.localScale = locScale * Vector3.one;
    }
    /// <summary>
    /// 清掉材质
    /// </summary>
    public void ClearMats()
    {
        int count = this.materials.Count;
        // Only materials flagged as new instances are destroyed, and the flag is reset so a repeat
        // call destroys nothing; the list is emptied in every case.
        if (m_isNewMat)
        {
            m_isNewMat = false;
            for (int i = 0; i < count; i++)
            {
                Destroy(this.materials[i]);
            }
        }
        this.materials.Clear();
    }
}
