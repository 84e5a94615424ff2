/*
 * Keeps the chat history in memory with the newest message first, capped at LimitMsgCount entries.
 * Local sends and incoming messages both go through AddChatMsg, which raises onMsgListChange after
 * every insert.
 */
using System;
using System.Collections.Generic;

public class LiaoTianDataManager
{
    public const int LimitMsgCount = 1000;

    private List<LiaoTianMessage> mMsgIds;

    public event Action onMsgListChange;

    public void InitChatRoomManager() { }

    public void SendTextMessage(string context)
    {
        AddChatMsg(new LiaoTianTextMessage.Builder(context).BuildMessage());
    }

    public void OnMsg(LiaoTianMessage liaoTianMessage)
    {
        if (liaoTianMessage != null)
        {
            AddChatMsg(liaoTianMessage);
        }
    }

    private void AddChatMsg(LiaoTianMessage msg)
    {
        if (mMsgIds == null)
        {
            mMsgIds = new List<LiaoTianMessage>();
        }

        // When the list is full, the last and oldest entry is dropped first: at 1000 entries,
        // index 999 is removed and the new message goes in at 0, so the count stays 1000.
        if (mMsgIds.Count >= LimitMsgCount)
        {
            mMsgIds.RemoveAt(mMsgIds.Count - 1);
        }
        mMsgIds.Insert(0, msg);
        onMsgListChange?.Invoke();
    }


    /// <summary>
    /// Returns the live list itself, so index 0 is the newest message.
    /// </summary>
    public List<LiaoTianMessage> GetMsgs()
    {
        if (mMsgIds == null)
        {
            mMsgIds = new List<LiaoTianMessage>();
        }

        return mMsgIds;
    }
}
