/*
 * Redeems a code typed into a dialog. The code is first checked through TapTapGiftSDK. When that
 * reports not logged in, no TapTap account or a network error, the code is posted to the game
 * server's gate instead. Both paths turn the returned rewards into JinxReward entries with the
 * same renaming rules, show them on the reward page, log them through FlurryStatisticsGame and
 * close the dialog. ShowWindow must run first, so that the input is filled and the close callback
 * stored. HideCDKEYWindows invokes that callback and destroys the dialog object.
 */
using UnityEngine;
using UnityEngine.Networking;
using System;
using System.Collections.Generic;
using System.Globalization;
using BrireRel;
using Core.Kernel;
using Newtonsoft.Json.Linq;

public class JinxCheckCDKEY : MonoBehaviour
{
    [SerializeField]
    private UIInput CDKEYNum;

    /// <summary>
    /// Invoked once on close, just before the dialog object is destroyed.
    /// </summary>
    private Action mOnCloseWindow;

    private Action<List<JinxReward>> mGetReward;

    /// <summary>
    /// code prefills the input; the default empty string leaves it blank.
    /// </summary>
    public void ShowWindow(Action onCloseWindow, string code = "")
    {
        CDKEYNum.value = code;

        mOnCloseWindow = onCloseWindow;

        this.gameObject.SetActive(true);
    }

    private void CheckCDKey()
    {
        // Surrounding whitespace is stripped; an empty result shows a tip popup and sends nothing.
        string CDKEY = CDKEYNum.value.Trim();

        if (string.IsNullOrEmpty(CDKEY))
        {
            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips1");
            return;
        }

        // The indicator stays up through the fallback path and is hidden only by the handlers that
        // finish a request.
        JinxCommonPopup.jinxCommonPopupInstance.JuhuaShow(false);

        // The callback gets an error code and a message: 0 means success, with msg holding a JSON
        // array of rewards; any code other than 0 and the three fallback codes shows msg as the
        // popup text.
        StartCheckTapDuiHuanMa(CDKEY, (error, msg) =>
        {
            switch (error)
            {
                case TapTapGiftSDK.ErrorCode.NotLogin:
                case TapTapGiftSDK.ErrorCode.Not_TapTap_Account_Login:
                case TapTapGiftSDK.ErrorCode.NetError:
                    {
                        // If the game server URL contains the host named in this check, server
                        // info is fetched first and the server redeem runs only on success;
                        // failure hides the indicator and shows the network popup.
                        if (EncryptServiceImpl.sharedInstance.UrlGameServer.Contains("127.0.0.1"))
                        {
                            JinxHttpClien.SharedJinxHttpClien().GetSvInfo(true, () =>
                            {
                                StartCheckCDKey(CDKEY);
                            }, () =>
                            {
                                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

                                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                            });

                            return;
                        }
                        var userIDStr = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

                        // An empty or "-1" user id means none has been obtained yet, so the real
                        // id is fetched before posting, since StartCheckCDKey sends that id.
                        if (string.IsNullOrEmpty(userIDStr) || "-1".Equals(userIDStr))
                        {
                            JinxHttpClien.SharedJinxHttpClien().GetTheRealUserID(true, () =>
                            {
                                StartCheckCDKey(CDKEY);
                            }, () =>
                            {
                                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

                                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                            });
                        }
                        else
                        {
                            StartCheckCDKey(CDKEY);
                        }
                    }
                    break;
                default:
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

                        if (error == 0)
                        {
                            List<JinxReward> rewards = new List<JinxReward>();

                            JArray rewardArray = JArray.Parse(msg);

                            // Each array element is converted on its own; one that fails is logged
                            // and skipped, while the rest are still granted.
                            for (int i = 0; i < rewardArray.Count; i++)
                            {
                                try
                                {
                                    TapTapGiftSDK.ContentObj obj = rewardArray[i].ToObject<TapTapGiftSDK.ContentObj>();

                                    string name = obj.name;

                                    int number = obj.number;

                                    // Renaming rules, repeated in the server path: GameCoin
                                    // becomes CJHeiDongBi at twice the count, BlindBox1 becomes
                                    // CJHeiDongBi at 400 each, and GoldFish becomes
                                    // CJHeiDongDuiHuanBi with the count unchanged. Example:
                                    // GameCoin 5 grants CJHeiDongBi 10.
                                    if (name.Equals("GameCoin"))
                                    {
                                        name = "CJHeiDongBi";
                                        number = number * 2;
                                    }
                                    else if (name.Equals("BlindBox1"))
                                    {
                                        name = "CJHeiDongBi";
                                        number = number * 400;
                                    }
                                    else if (name.Equals("GoldFish"))
                                    {
                                        name = "CJHeiDongDuiHuanBi";
                                    }

                                    JinxReward reward = new JinxReward
                                    {
                                        rewardType = name,
                                        rewardCount = number,
                                    };

                                    rewards.Add(reward);
                                }
                                catch (Exception ex)
                                {
                                    Debug.LogError("Exception====" + ex.Message);

                                    Debug.LogError(string.Format("Change error==== [{0}]", rewardArray[i]));
                                }
                            }

                            chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(rewards, null, null, GetRewardWay.Normal);
                            
                            FlurryStatisticsGame.FlurryCdkey(CDKEY, rewards);

                            this.HideCDKEYWindows();
                        }
                        else
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopup(msg);                            
                        }
                    }
                    break;
            }
        });
    }

    private void StartCheckTapDuiHuanMa(string CDKEY, Action<int, string> onFinishCheck)
    {
        StartCoroutine(TapTapGiftSDK.CheckTapDuiHuanMa(CDKEY, onFinishCheck));
    }

    /// <summary>
    /// Builds the gate form with cmd 12, the user id, the code and a random nonce. Each field is
    /// also added to allCanShuData in the same order, and sign is computed from that list, so a
    /// field added only to the form would be missing from the sign input.
    /// </summary>
    private void StartCheckCDKey(string CDKEY)
    {
        List<CanShuData> allCanShuData = new List<CanShuData>();

        WWWForm form = new WWWForm();

        form.AddField("cmd", "12");

        allCanShuData.Add(new CanShuData("cmd", "12"));

        var userIDStr = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();

        form.AddField("user_id", userIDStr);

        allCanShuData.Add(new CanShuData("user_id", userIDStr));

        form.AddField("cdkey_no", CDKEY);

        allCanShuData.Add(new CanShuData("cdkey_no", CDKEY));

        string timeSamp = SVJiaMiTool.GetRandon32string();

        form.AddField("nonceStr", timeSamp);

        allCanShuData.Add(new CanShuData("nonceStr", timeSamp));

        string md5Code20 = SVJiaMiTool.GetMiYao20Mi(allCanShuData);

        form.AddField("sign", md5Code20);

        // The body handler shows the network popup for an empty body or any exception while
        // parsing; the transport-error handler does the same after logging the URL and error.
        WWWMgr.instance.StartUWRPost(EncryptServiceImpl.sharedInstance.UrlGameServer + "/Jinx/gateSv", form, (UnityWebRequest www, object _) =>
        {
            try
            {
                JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

                string _error = www.downloadHandler.text;

                if (!string.IsNullOrEmpty(_error))
                {
                    // When GameGate.CheckISZuoBiBao matches the body, ShowYouCHEATme is shown and
                    // no reward parsing happens.
                    if (GameGate.sharedInstance.CheckISZuoBiBao(_error))
                    {
                        GameGate.sharedInstance.ShowYouCHEATme("ZuoBiBao");

                        return;
                    }

                    JObject obj = JObject.Parse(_error);

                    if (obj["status"] != null)
                    {
                        string res_code = obj["status"].ToString();

                        // status 1 is success; 2, 3 and 4 map to tips 4, 5 and 6; any other value,
                        // or no status at all, shows tip 2.
                        if ("1".Equals(res_code))
                        {
                            if (obj["payload"] != null)
                            {
                                JObject _res_data = obj["payload"] as JObject;

                                if (_res_data["cdkey_content"] != null)
                                {
                                    string _cdkey_content = _res_data["cdkey_content"].ToString();

                                    // cdkey_content holds name,count pairs separated by
                                    // semicolons, e.g. "GameCoin,5;GoldFish,2". Parsing stops at
                                    // the first blank segment, so a trailing semicolon ends it and
                                    // anything after an empty segment is dropped.
                                    string[] rewards = _cdkey_content.Split(';');

                                    List<JinxReward> allReward = new List<JinxReward>();

                                    for (int i = 0; i < rewards.Length; i++)
                                    {
                                        if (rewards[i].Trim().Length == 0)
                                        {
                                            break;
                                        }

                                        string[] detail = rewards[i].Split(',');

                                        detail = DeleteStringBlank.DeleteBlank(detail);

                                        int rewardCount;

                                        // NumberStyles.None accepts only plain digits, so a signed
                                        // or decimal count fails and that entry is skipped;
                                        // entries with fewer than two fields are skipped too.
                                        if (detail.Length >= 2 && int.TryParse(detail[1], NumberStyles.None, JinxServerTimeServiceImpl.cultureInfo, out rewardCount))
                                        {
                                            string rewardName = detail[0];

                                            int number = rewardCount;

                                            if (rewardName.Equals("GameCoin"))
                                            {
                                                rewardName = "CJHeiDongBi";
                                                number = number * 2;
                                            }
                                            else if (rewardName.Equals("BlindBox1"))
                                            {
                                                rewardName = "CJHeiDongBi";
                                                number = number * 400;
                                            }
                                            else if (rewardName.Equals("GoldFish"))
                                            {
                                                rewardName = "CJHeiDongDuiHuanBi";
                                            }
                                            allReward.Add(new JinxReward
                                            {
                                                rewardType = rewardName,
                                                rewardCount = number,
                                            });
                                        }
                                    }

                                    chestPlayingUIManager.chestPlayingUIManagerInstance.GetRewardListShowRewardPage(allReward, null, null, GetRewardWay.Normal);
                                    
                                    FlurryStatisticsGame.FlurryCdkey(CDKEY, allReward);

                                    HideCDKEYWindows();
                                }
                            }
                        }
                        else if ("2".Equals(res_code))
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips4");
                        }
                        else if ("3".Equals(res_code))
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips5");
                        }
                        else if ("4".Equals(res_code))
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips6");
                        }
                        else
                        {
                            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips2");
                        }
                    }
                    else
                    {
                        JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupByLocalKey("QxDuiHuanMaTips2");
                    }
                }
                else
                {
                    JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
                }
            }
            catch (Exception ex)
            {
                Debug.Log("ex===" + ex);

                JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
            }
        }, (UnityWebRequest www, object _) =>
        {
            JinxCommonPopup.jinxCommonPopupInstance.JuhuaHide(false);

            Debug.Log("_error==== [" + www.url + "] = [" + www.error + "]");

            JinxCommonPopup.jinxCommonPopupInstance.ShowSimplePopupCheckNetwork();
        }, null, 30);
    }

    /// <summary>
    /// The dialog is destroyed rather than hidden, so a later redeem needs a new instance.
    /// </summary>
    private void HideCDKEYWindows()
    {
        mOnCloseWindow?.Invoke();

        Destroy(this.gameObject);
    }
}
