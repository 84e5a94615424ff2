/*
 * Drives the photo-camera screen: the player's nickname and icon, a character model placed on one
 * of several pose nodes, and a quad that renders a WebCamTexture. Callers choose a pose by index
 * and build the model from the object pool under roleModelPaPa. The poses and the mirror button
 * can be flipped horizontally together. The camera quad can be swapped for a plain colored
 * background, and its scale and rotation are set from outside.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using BrireRel;

public class PaiZhaoCameraUIView : BrireRel.ViewBase
{
	/// <summary>
    /// 用户昵称
    /// </summary>
    [BrireRel.CustomLabel("昵称文本")]
    [SerializeField]
    private NickNameItemUIViewModel labNickName;

    [BrireRel.CustomLabel("头像精灵图")]
    [SerializeField]
    private UserIconUIViewModel sprUserIcon;

    /// <summary>
    /// 角色摆放姿势数量
    /// </summary>
    public int PoseCount { get { return poseParents.Count; } }
    [BrireRel.CustomLabel("所有Pose的父节点")]
    [SerializeField]
    private Transform transAllPosePaPa;
    [BrireRel.CustomLabel("角色模型挂载父节点")]
    [SerializeField]
    private Transform roleModelPaPa;
    [BrireRel.CustomLabel("所有的Pose节点")]
    [SerializeField]
    private List<Transform> poseParents;
    [BrireRel.CustomLabel("镜像按钮")]
    [SerializeField]
    private Transform TransJingXiangTag;
    [BrireRel.CustomLabel("相机渲染Renderer")]
    [SerializeField]
    private Renderer webTextureQuad;
	[BrireRel.CustomLabel("相机渲染旋转角度设置")]
	[SerializeField]
	private Transform webTextureRot;
	[BrireRel.CustomLabel("相机渲染Renderer")]
	[SerializeField]
	private UISprite  ChunSeBg;

	/// <summary>
	/// 设置昵称文本
	/// </summary>
	public void SetLabNickName(string text)
    {
        labNickName.SetNickName(text);
    }

    public void SetSprUserIcon(string iconGoodsId)
    {
        sprUserIcon.SetUserIcon(iconGoodsId, false);
    }

    public void SetYueKaStatus(YueKaState state)
    {
        labNickName.SetYueKaStatus(state);
        sprUserIcon.SetYueKaStatus(state, false, LayerEnum.NGUI);
    }

    /// <summary>
    /// 设置角色摆放姿势
    /// </summary>
    /// <param name="index">索引值</param>
    public void SetPoseParent(int index)
    {
        // index must lie between 0 and PoseCount - 1. The model root moves together with its child
        // model, and resetting its local transform snaps it exactly onto the pose node.
        roleModelPaPa.SetParent(poseParents[index]);
        roleModelPaPa.localPosition = Vector3.zero;
        roleModelPaPa.localEulerAngles = Vector3.zero;
        roleModelPaPa.localScale = Vector3.one;
    }

    /// <summary>
    /// 生成角色模型
    /// </summary>
    /// <param name="characterPrefabName">要生成角色模型的prefab名字</param>
    /// <param name="CallBack">获得角色模型回调</param>
    public void BuildRoleModel(string characterPrefabName,Action<GameObject> CallBack)
    {
        // The pooled object is reparented and its transform reset before it is activated. Layer 6
        // is applied to roleModelPaPa through SetLayerEx only after the object is attached, so the
        // callback receives a placed, visible model.
        ObjectPool.DefaultObjectPool.GetObjectFromPool(characterPrefabName, (gobj) =>
        {
            gobj.transform.parent = roleModelPaPa;
            gobj.transform.localPosition = Vector3.zero;
            gobj.transform.localEulerAngles = Vector3.zero;
            gobj.transform.localScale = Vector3.one;
            gobj.SetActiveEx(true);
            roleModelPaPa.transform.SetLayerEx(6);
            CallBack?.Invoke(gobj);
        });       
    }

    /// <summary>
    /// 设置镜像按钮的左右
    /// </summary>
    public void SetJingXiangTagLeftOrRight(bool isRight)
    {
        // isRight gives an x scale of -1, which mirrors both the button tag and every pose under
        // transAllPosePaPa; false restores a scale of 1.
        TransJingXiangTag.localScale = new Vector3(isRight ? -1 : 1, 1, 1);
        transAllPosePaPa.localScale = new Vector3(isRight ? -1 : 1, 1, 1);
    }
    public void ShowWebTextureQuad(bool show)
    {
        webTextureQuad.gameObject.SetActiveEx(show);
    }

	public void SetWebTextureQuadMainTexture(WebCamTexture  tex)
	{
		// Renderer.material gives this renderer its own material instance, so the texture is set
		// without changing the shared material.
		webTextureQuad.material.mainTexture= tex;
	}

	public void SetWebTextureQuadScale(Vector3 scale)
	{
		Debug.Log("scale==="+scale.ToString());
		webTextureQuad.transform.localScale=scale;
	}

	public void SetWebTextureQuadRot(Vector3 rotation)
	{
		Debug.Log("Parent===rotation==="+rotation.ToString());
	   webTextureRot.localRotation =Quaternion.Euler(rotation);
	}

	
	public void SetIsOpenChunSeBg(bool isOpen)
	{
		// The camera render node and the solid background are given opposite visibility, so only
		// one of them shows.
		webTextureRot.SetActiveEx(!isOpen);
		ChunSeBg.SetActiveEx(isOpen);
	}

	public void SetChunSeBgColor(Color32 color)
	{
		ChunSeBg.SetColorEx(color);
	}
}
