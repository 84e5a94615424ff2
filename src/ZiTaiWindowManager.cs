/*
 * Runs the pose selection window: once the role model has loaded, it builds one
 * ZiTaiButtonUIViewModel per pose config and sends button clicks to the model preview and the
 * remembered equipped pose. InitZiTaiWindow must run first; it asks the model controller to load,
 * and only that load's callback fills mZiTaiBtns through InitZiTaiBtnList. ShowZiTaiWindow then
 * redresses the model, refreshes every button and scrolls the list. CloseWindow clears the choice
 * on the equipped button and restores the preview to the equipped pose, then calls the close
 * callback and hides.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrireRel;
using UnityEngine;

public class ZiTaiWindowManager : MonoBehaviour
{
	[SerializeField]
    private GameObject gobjWindow;
	[SerializeField]
	private Transform btnListParent;
	[SerializeField]
	private GameObject originalItem;
	[SerializeField]
	private ZiTaiWindowRoleModelController modelController;
	//滚动条
	[SerializeField]
	private SpringPanel springPanel;

	private Action mOnCloseWindow;
	private ShanZhiZiTaiConfig curEquipZiTai;
	/// <summary>
	/// Buttons keyed by pose id; TryAdd keeps the first button if two configs share an id.
	/// </summary>
	private Dictionary<string, ZiTaiButtonUIViewModel> mZiTaiBtns;

	private ShanZhiManager shanZhiDataService { get { return JinxServiceFactory.SharedJinxServiceFactory().GetShanZhiDataService(); } }

	public void InitZiTaiWindow(XinZBManager manager)
    {
		modelController.InitRoleModelController(InitZiTaiBtnList);//加载预制体
		gobjWindow.SetActive(false);
		
	}

	public async void ShowZiTaiWindow(Action onCloseWindow)
    {	
		mOnCloseWindow = onCloseWindow;
		modelController.RefreshRoleEquip();
        gobjWindow.SetActive(true);
		foreach (var item in mZiTaiBtns.Values)
		{
			item.AutoRefreshData();
		}

		// Springs the list to a fixed y offset of -492 when IpxConfigData.IsShiPeiGao is set,
		// otherwise -418.
		springPanel.RefreshPanel(new Vector3(0,IpxConfigData.IsShiPeiGao ? - 492: - 418), 8f);

	}

	public void HideZiTaiWindow()
	{
		gobjWindow.SetActive(false);
	}

	private void InitZiTaiBtnList()
    {
		mZiTaiBtns = new Dictionary<string, ZiTaiButtonUIViewModel>();
		string curZiTaiId = shanZhiDataService.GetCurEquipPose(0);
		string curJinxUserID = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId(); //得到当前角色id
		// Uses the default pose when nothing is stored or there is no usable user id; otherwise
		// the stored value is reversed with JieFaLaoZi and stripped of the user id, undoing what
		// ZiTaiButtonUIViewModel writes on equip.
		if(string.IsNullOrEmpty(curZiTaiId) || string.IsNullOrEmpty(curJinxUserID) || "-1".Equals(curJinxUserID)) // 选择默认类型
        {
			curZiTaiId = shanZhiDataService.GetShanZhiMoRenZiTaiConfig().ZiTaiId;
		}
        else
        {
			curZiTaiId = FaLaoHuHang.JieFaLaoZi(curZiTaiId).Replace(curJinxUserID, "");
		}
		List<ShanZhiZiTaiConfig> configs = shanZhiDataService.GetShanZhiZiTaiConfigs().Select(x => x.Value).ToList();
		for (int i = 0; i < configs.Count; i++)
		{
			ZiTaiButtonUIViewModel scrollItem;
			// Existing children are reused in order and any extra needed are cloned from
			// originalItem; children beyond the config count are left as they are.
			if (i < btnListParent.childCount)
			{
				scrollItem = btnListParent.GetChild(i).GetComponent<ZiTaiButtonUIViewModel>();//将子对象作为栏存储
			}
			else
			{
				GameObject newItem = Instantiate(originalItem, btnListParent);
				scrollItem = newItem.GetComponent<ZiTaiButtonUIViewModel>();
			}

			ShanZhiZiTaiConfig curConfig = configs[i];
			bool isChoose = curZiTaiId.Equals(curConfig.ZiTaiId);
			scrollItem.InitChooseButton(curConfig, isChoose, ChangeZiTai, ChangeCurEquipConfig);
			mZiTaiBtns.TryAdd(curConfig.ZiTaiId, scrollItem);

			// The matching config seeds both the preview and curEquipZiTai; if none matches,
			// curEquipZiTai keeps its earlier value.
			if (isChoose) //设置局内显示战友预览
			{
				ChangeZiTai(curConfig);
				//设置玩家当前战友
				ChangeCurEquipConfig(curConfig);
			}
		}
		// Asks the UIGrid to lay out again so newly cloned items are placed.
		btnListParent.GetComponent<UIGrid>().repositionNow = true;
	}

	private void ChangeZiTai(ShanZhiZiTaiConfig config)
	{
		modelController.ChangeZiTai(config);
	}

	private void ChangeCurEquipConfig(ShanZhiZiTaiConfig config)
    {
		curEquipZiTai = config;
	}

	private void CloseWindow()
    {
		// Requires curEquipZiTai to be set and its id to be a key in mZiTaiBtns.
		mZiTaiBtns[curEquipZiTai.ZiTaiId].ResetOnChoose();
		ChangeZiTai(curEquipZiTai);
		if (mOnCloseWindow != null)
		{
			mOnCloseWindow();
		}
		HideZiTaiWindow();
	}
}
