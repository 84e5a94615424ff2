/*
 * Wraps the chat input controls: it shows or hides the send button, reads and clears the typed
 * text, and runs a countdown that calls back when it ends.
 */
using System;
using UnityEngine;
using BrireRel;

public class LiaoTianMessageInputUIView : BrireRel.ViewBase
{
    [SerializeField]
    private GameObject gobjSendBtn;
    
    [SerializeField]
    private DaoJiShiBaseViewModel daoJiShi;
    
    [SerializeField]
    private UIInput inputChat;

    public void SetBtnStatus(bool canSend)
    {
        gobjSendBtn.SetActiveEx(canSend);
    }
    
    public void SetDaoJiShi(DateTime endTime, Action onFinishDaoJiShi)
    {
        // The countdown is given its end time and callback before it starts.
        daoJiShi.IniteDaoJiShi(endTime, onFinishDaoJiShi);
        daoJiShi.StartDaoJiShi();
    }
    
    public string GetInputChat()
    {
        return inputChat.value;
    }

    public void ResetInputChat()
    {
        inputChat.value = "";
    }
}
