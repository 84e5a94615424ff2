/*
 * Drives one pose button: it tracks whether the pose is owned and new, previews a pose on click,
 * and equips it only if the user owns it. To test ownership it joins pose id and user id, passes
 * them through FaLaoHuHang.JiaFaLao, and looks the result up with IsGotShanZhiPose. It then
 * reverses the reply with JieFaLaoZi, strips the user id and compares what is left to the pose id.
 * A static list of live instances lets a button clear the chosen and equipped flags on all others,
 * so only one stays set.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

[RequireComponent(typeof(ZiTaiButtonUIView))]
public class ZiTaiButtonUIViewModel : ZBChooseButtonUIViewModel<ZiTaiButtonUIView, ShanZhiZiTaiConfig>
{
	private BindableProperty<bool> mIsOwn = new BindableProperty<bool>(true, false);

	/// <summary>
	/// Shared by every instance: entries join in Awake and leave in OnDestroy, so it holds only
	/// buttons that still exist.
	/// </summary>
	private static List<ZiTaiButtonUIViewModel> btnList = new List<ZiTaiButtonUIViewModel>();

	private ShanZhiManager shanZhiDataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); } }

    protected override void Awake()
    {
        btnList.Add(this);
		base.Awake();
    }

    private void OnDestroy()
    {
        btnList.Remove(this);
    }

    protected override void OnInite()
	{
		base.OnInite();
		// invokeOnAdded sends the current owned state to the view immediately.
		mIsOwn.AddEvent(mUIView.SetOwnState, invokeOnAdded: true);
	}

	public  override void AutoRefreshData()
	{
		base.AutoRefreshData();

		if(curConfig != null)
		{
			mIsNew.Value = shanZhiDataService.GetIsNewPose(curConfig.ZiTaiId); //设置是否为新装备

			string curJinxUserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(); //得到当前角色id
			// An empty id or "-1" leaves no user to build the token from, so the pose counts as
			// not owned.
			if(string.IsNullOrEmpty(curJinxUserID) || "-1".Equals(curJinxUserID))
			{
				mIsOwn.Value = false;
				return;
			}

			string ziTaiId = curConfig.ZiTaiId;
			string ziTaiToken = FaLaoHuHang.JiaFaLao(ziTaiId + curJinxUserID);
			string getedZiTaiToken = shanZhiDataService.IsGotShanZhiPose(ziTaiToken);
			// Every occurrence of the user id is removed from the reversed reply; the pose is
			// owned only if the remainder equals the pose id exactly.
			getedZiTaiToken = FaLaoHuHang.JieFaLaoZi(getedZiTaiToken).Replace(curJinxUserID,"");
			mIsOwn.Value = getedZiTaiToken.Equals(ziTaiId);
		}
	}

	public override void InitChooseButton(ShanZhiZiTaiConfig config, bool isChoose, Action<ShanZhiZiTaiConfig> changeYuLan, Action<ShanZhiZiTaiConfig> changCurEquip)
	{
		base.InitChooseButton(config, isChoose, changeYuLan, changCurEquip);
		mUIView.SetBtnName(SingleTon<GoodsConfigService>.ShareSingleTon.GetGoodsInfo(config.ZiTaiId).localizedName);
	}

	protected override void OnClickChooseBtn()
	{
		// Clicking an already chosen button does nothing; otherwise the button becomes the preview
		// even for an unowned pose, and the equip steps below run only when ownership checks out.
		if(!mOnChoose.Value)//判断能否选中该装备
		{
			SetOnChoose(); //设置战友选中态
            if (mChangeZiTai != null)
            {
                mChangeZiTai(curConfig);
            }

            string curJinxUserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(); //得到当前角色id
			if (string.IsNullOrEmpty(curJinxUserID) || "-1".Equals(curJinxUserID))
			{
				Debug.LogError("代码错误UDERID为空无法加密");
				return;
			}
			string ziTaiId = curConfig.ZiTaiId;
			string ziTaiToken = FaLaoHuHang.JiaFaLao(ziTaiId + curJinxUserID);
			string getedZiTaiToken = shanZhiDataService.IsGotShanZhiPose(ziTaiToken);
			
			getedZiTaiToken = FaLaoHuHang.JieFaLaoZi(getedZiTaiToken).Replace(curJinxUserID,"");
			if (getedZiTaiToken.Equals(ziTaiId))
            {
				mIsNew.Value = false;//如果没拿该装备去掉new标识
				shanZhiDataService.SetIsNewPose(ziTaiId, false, true);
				if(mChangCurEquip != null)
                {
					mChangCurEquip(curConfig);
				}

				// The equipped record is built as user id + pose id, the reverse order of the
				// ownership token; ZiTaiWindowManager.InitZiTaiBtnList reverses it and strips the
				// user id to get the pose back.
				shanZhiDataService.SetCurEquipPose(FaLaoHuHang.JiaFaLao(curJinxUserID + curConfig.ZiTaiId), 0);
				SetOnEquiped();
			}
		}
	}

    protected override void SetOnChoose()
    {
        base.SetOnChoose();
		// Clears the chosen flag on every other live button, so choosing one deselects the rest.
		for(int i = 0;i < btnList.Count; i++)
        {
			if(!btnList[i].Equals(this))
            {
				btnList[i].mOnChoose.Value = false;
            }
        }

	}

    protected override void SetOnEquiped()
    {
        base.SetOnEquiped();
		// Same pass for the equipped flag, so at most one button shows as equipped.
		for (int i = 0; i < btnList.Count; i++)
		{
			if (!btnList[i].Equals(this))
			{
				btnList[i].mOnEquiped.Value = false;
			}
		}
	}

}
