/*
 * A view for the single-recharge gift pack, made of serialized widgets that callers set one by
 * one. Its setters show or hide the get button, the claimed mark, the progress group and the
 * countdown. They also set the tips text, the progress text and the slider value through the Ex
 * helpers. RoleModel loads the default character's prefab from the object pool on first use and
 * parents it under transModelParent with a reset transform. It binds that model to a control
 * button created under BraButtonParent. Later calls hand back the cached model.
 */
using System;
using BrireRel;
using UnityEngine;

/// <summary>
/// 展示单次充值大礼包
/// </summary>
public class SingleRechargeWindowUIView : ViewBase
{
    [SerializeField]
    GameObject gobjGetButton;
    [SerializeField]
    GameObject gobjGot;
    [SerializeField]
    UILabel labTips;
    [SerializeField]
    GameObject gobjJinDu;
    [SerializeField]
    UILabel labJinDu;
    [SerializeField]
    UISlider sliJinDu;

    [SerializeField]
    GameObject gobjDaoJiShi;
    [SerializeField]
    DaoJishiTool DaoJiShi;

	[SerializeField]
	Transform transModelParent;
	[SerializeField]
	Transform BraButtonParent;

	GameObject mRoleModel;
	BraControllerButton mBraController;
	/// <summary>
	/// On the first call the callback runs only after both the pool load and the button creation
	/// have finished. On later calls it runs at once with the cached model.
	/// </summary>
	public void RoleModel(Action<GameObject> CallBack)
	{
        if (mRoleModel == null)
        {
            string CharacterId = JinxServiceFactory.SharedJinxServiceFactory().GetJinxRoleService().GetdefaultCharacterId();
            JinxCharacterData ModelData = JinxServiceFactory.SharedJinxServiceFactory().GetJinxCharacterData().GetCharacterData(CharacterId);

            ObjectPool.DefaultObjectPool.GetObjectFromPool(ModelData.characterPrefabName, (GameObject gameobj) =>
            {
                mRoleModel = gameobj;
                mRoleModel.transform.parent = transModelParent;
                mRoleModel.transform.localPosition = new Vector3(0, 0, 0);
                mRoleModel.transform.localEulerAngles = Vector3.zero;
                mRoleModel.transform.localScale = Vector3.one;
                mRoleModel.gameObject.SetActive(true);

                // The control button is created only when none exists. An existing button is
                // rebound to the new model instead.
                if (mBraController == null)
                {
                    BraControllerButton.InstantiateButton(BraButtonParent, (BraControllerButton script) =>
                    {
                        mBraController = script;
                        mBraController.SetOnControllRoleModels(mRoleModel, "", "", "", "");

                        CallBack(mRoleModel);
                    });
                }
                else
                {
                    mBraController.SetOnControllRoleModels(mRoleModel, "", "", "", "");
                    CallBack(mRoleModel);
                }
            });
        }
        else
		{
            CallBack(mRoleModel);
        }
	}

    /// <summary>
    /// 展示GetButton
    /// </summary>
    /// <param name="show"></param>
    public void ShowGetButton(bool show)
    {
        gobjGetButton.SetActiveEx(show);
    }

    /// <summary>
    /// gobjGot 已领取
    /// </summary>
    /// <param name="show"></param>
	public void ShowGobjGot(bool show)
	{
        gobjGot.SetActiveEx(show);
	}
    /// <summary>
    /// gobjJinDu 进度
    /// </summary>
    /// <param name="show"></param>
    public void ShowGobjJinDu(bool show)
	{
        gobjJinDu.SetActiveEx(show);
    }



    /// <summary>
    /// 设置提示文字
    /// </summary>
    public void SetLabTips(string value)
	{
        labTips.SetTextEx(value);
    }

    /// <summary>
    /// 设置进度文字
    /// </summary>
    public void SetLabJinDu(string value)
	{
        labJinDu.SetTextEx(value);
    }

    /// <summary>
    /// 设置进度条数值
    /// </summary>
    public void SetJinDuValue(float value)
	{
        sliJinDu.SetValueEx(value);
    }
    /// <summary>
    /// SetEndTime
    /// </summary>
    /// <param name="endTime"></param>
    /// <param name="timeOutCallBack"></param>
    public void SetDaoJiShi(DateTime endTime, Action timeOutCallBack)
    {
        DaoJiShi.enabled = true;
        DaoJiShi.StartRefreshDaoJiShi(endTime, timeOutCallBack);
        DaoJiShi.SetActiveEx(true);
    }

    /// <summary>
    /// ShowDaoJiShi
    /// </summary>
    /// <param name="show"></param>
    public void ShowDaoJiShi(bool show)
    {
        gobjDaoJiShi.SetActiveEx(show);
    }
}
