/*
 * Contract for the message list. It can load all messages or one by id, and it keeps per-type read
 * and claim-all flags, download and post-prompt flags, and reward helpers.
 */
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json.Linq;

public interface JinxMessageService
{
	void InitMessageData();


	List<MsgInfo> LoadAllMessage();

	MsgInfo LoadMessageById(int msgId);


	//邮件已读
	bool GetJinxMessageIsRead(int msg_type);

	void SetJinxMessageIsRead(int msg_type);


	//一键领取记录判断显示状态，-1为当前版本可领取，0为无，1为当前版本已经领取
	string GetJinxRewardMessageIsGetAll(int msg_type);

	void SetJinxRewardMessageIsGetAll(int msg_type);


	bool GetJinxMessageIsDownload();

	void SetJinxMessageIsDownload(bool boolean);

	//海豚部分
	void GetAllMsgInfoList(bool IsNeedPost = false);

	/// <summary>
	/// ResetAllMsg takes a Newtonsoft JObject, so callers pass parsed JSON rather than typed
	/// MsgInfo entries.
	/// </summary>
	void ResetAllMsg(JObject jdata);

	void SetJinxMessageIsPostPrompt(bool _ISPOST);

	bool GetJinxMessageIsPostPrompt();

    List<JinxReward> GetRealRewardList(List<JinxReward> _msgReward);

    int GetUseMoneyCount(JinxReward _msgReward);
}
