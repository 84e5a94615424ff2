/*
 * Tracks the Panda milestone rewards the same way BunnySongJinDuManager tracks the Bunny ones, but
 * with the Panda song list, score and key, and with XiongMaoSongItemUIViewModel children.
 * InitJinDuManager chooses the current milestone and sets the slider and label, and RefreshJinDu
 * advances that milestone as the score grows. RefreshJinDu depends on curSongData, which only
 * InitJinDuManager sets.
 */
using System;
using System.Collections.Generic;
using BrireRel;
using UnityEngine;

/// <summary>
/// 管理进度条显示
/// </summary>
public class SongJinDuManager : AbsSongJinDuManager
{
   
    public override bool InitJinDuManager(Action onLingQuCallback)
    {
        bool isFinish = true;
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
      
           
        // Returning true here makes the sale page treat every reward as finished when the user id
        // is empty or "-1".
        if(string.IsNullOrEmpty(uid) || "-1".Equals(uid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return true;
        }
        LinkedListNode<PandaSongData> node =  dataManager.GetPandaSongDatas().First;
        int index = 0;
        var encrtpstr = dataManager.GetCurPandaJiFen().LianHuaQingWenstr();
        var miyao = dataManager.GetCurPandaJiFenMiYao();
        // The key string from GetCurPandaJiFenMiYao is stripped from the LianHuaQingWenstr result
        // before the score is parsed.
        int tempannycurjifen = IntTool.Parse(encrtpstr.Replace(miyao, ""));
        while (node != null)
        {
            // Items are matched to nodes by child index, and any item that reports unfinished
            // clears isFinish.
            if (jinDuSongList.GetChild(index).GetComponent<XiongMaoSongItemUIViewModel>().SetPandaSongData(node.Value, onLingQuCallback) == false)
            {
                isFinish = false;
                
            }
            
            var mubiaojifen = node.Value.MuBiaoJiFen.JieFaLaoZi();
            mubiaojifen = mubiaojifen.Replace(uid, "");
            // After the loop this holds the last node's target, which sets the slider's full
            // scale.
            uiMuBiaoJiFenLast = IntTool.Parse(mubiaojifen);
         
            // Only the first qualifying node is kept. A score below 100 with targets 100, 300 and
            // 600 selects the first node, giving the label "50 / 100" for a score of 50. A score
            // of 700 selects the last node, so the label shows "700 / 600".
            if (curSongData == null)
            {
                if (tempannycurjifen < uiMuBiaoJiFenLast || node.Next == null)
                {
                    curSongData = node;
                    uiMuBiaoJiFen = uiMuBiaoJiFenLast;
                }
            }
            node = node.Next;
            index++;
        }
        jiFenSliderJinDu.SetValueEx((float)tempannycurjifen / (float)uiMuBiaoJiFenLast);
        curSongJinDuTips.SetTextEx($"{tempannycurjifen} / {uiMuBiaoJiFen}");
        
        
        return isFinish;
    }

    public override bool RefreshJinDu()
    {
        string uid = JinxServiceFactory.SharedJinxServiceFactory().GetJinxUserInfoService().GetJinxUserId();
      
           
        if(string.IsNullOrEmpty(uid) || "-1".Equals(uid))
        {
            Debug.LogError("代码错误UDERID为空无法加密");
            return true;
        }
        bool isFinish = true;
        var encrtpstr = dataManager.GetCurPandaJiFen().LianHuaQingWenstr();
        var miyao = dataManager.GetCurPandaJiFenMiYao();
        int tempannycurjifen = IntTool.Parse(encrtpstr.Replace(miyao, ""));
        jiFenSliderJinDu.SetValueEx((float)tempannycurjifen / (float)uiMuBiaoJiFenLast);
        // Moves forward while the score meets the current target, never past the last node.
        while (tempannycurjifen >= uiMuBiaoJiFen && curSongData.Next != null)
        {
            curSongData = curSongData.Next;
            var mubiaojifen = curSongData.Value.MuBiaoJiFen.JieFaLaoZi();
            mubiaojifen = mubiaojifen.Replace(uid, "");
            uiMuBiaoJiFen = IntTool.Parse(mubiaojifen);
        }
        
        curSongJinDuTips.SetTextEx($"{tempannycurjifen} / {uiMuBiaoJiFen}");
        
        // Checks all children, not just the nodes passed over, so every item's status is re-read
        // after each purchase.
        for (int i = 0; i < jinDuSongList.childCount; i++)
        {
           
            
            if (jinDuSongList.GetChild(i).GetComponent<XiongMaoSongItemUIViewModel>()
                    .RefreshSongStatus() == false)
            {
                isFinish = false;
            }

        }
        
        return isFinish;
    }
}
