/*
 * Loads two clip-mesh prefabs and parents one under each corner anchor transform. This happens
 * only when the active scene is "SC_Home" at Start. Each loaded object is placed exactly on its
 * anchor.
 */
using UnityEngine;
using BrireRel;
using UnityEngine.SceneManagement;

public class AutoCameraCullClipOnlyHome : MonoBehaviour
{
    /// <summary>
    /// 裁剪区域左上角起始点
    /// </summary>
    [CustomLabel("裁剪区域左上角起始点")]
    [SerializeField]
    private Transform shiPeiLeftTop;
    /// <summary>
    /// 裁剪区域右下角起始点
    /// </summary>
    [CustomLabel("裁剪区域右下角起始点")]
    [SerializeField]
    private Transform shiPeiRightDone;

    /// <summary>
    /// 是否需要再OnEnable时自动调整
    /// </summary>
    [CustomLabel("是否需要再OnEnable时自动调整")]
    [SerializeField]
    private bool NeedSeclipOnEnable=true;

    private const string LeftUpPrefb = "UI/Home/CamClipMesh_LeftUp";
    private const string RightDownPrefb = "UI/Home/CamClipMesh_RightDown";

    private void Start()
    {
        // The scene is checked once in Start, so enabling this component later, or in another
        // scene, loads nothing.
        if (SceneManager.GetActiveScene().name== "SC_Home")
        {
            IniteMaskPrefab();
        }
    }

    private void OnEnable()
    {
        
    }




    private void IniteMaskPrefab()
    {
        ResourceManager.LoadPrefab(LeftUpPrefb, (gobj) =>
        {
            // Zero local position and unit scale after parenting put the mesh exactly on the
            // anchor point, whatever transform the prefab was saved with.
            gobj.transform.localPosition = Vector3.zero;
            gobj.transform.localScale = Vector3.one;
        }, shiPeiLeftTop.transform);
        ResourceManager.LoadPrefab(RightDownPrefb, (gobj) =>
        {
            // Same placement for the lower-right anchor.
            gobj.transform.localPosition = Vector3.zero;
            gobj.transform.localScale = Vector3.one;
        }, shiPeiRightDone.transform);
    }

}
