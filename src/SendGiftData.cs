/*
 * Holds the send-gift notify, record and detail lists, and counts the notifies the current player
 * must answer. Assigning NotifyList recounts them and pushes the result to
 * NotifyCenter.SendGiftMessage.
 */
using UnityEngine;
using System.Collections.Generic;

public class SendGiftData 
{
    // response 
    List<NotifyData> m_lNotify; // 使用中 // 當次儲存第五次NotifyData List;

    // response history
    List<NotifyData> m_lRecord; // 1~3次以及off_8次交易 (滿五次)or(第五次已完成 須看full_5也有)
    List<NotifyData> m_lDetail; // 1~(*n)次交易

    // other 
    int m_iNeedAnswer;  // 需要回應訊息數量

    public SendGiftData()
    {
    }

    public List<NotifyData>NotifyList
    {
        set 
        {
            // Stages 1 and 3 count when the player's NickName is targerName; stages 2, 6, 8, 9, 10
            // and 11 count when it is senderName. Example: one stage 1 entry targeting the player
            // plus one stage 2 entry also targeting the player counts 1. A null value throws in
            // the foreach.
            m_lNotify = value;
            m_iNeedAnswer = 0;
            foreach ( NotifyData data in m_lNotify)
            {
                if(( data.stage == 1 && data.targerName == User.instance.userData.NickName ) ||
                    ( data.stage == 2 && data.senderName == User.instance.userData.NickName ) || 
                    ( data.stage == 3 && data.targerName == User.instance.userData.NickName ) || 
                    ( data.stage == 6 && data.senderName == User.instance.userData.NickName ) || 
                    ( data.stage == 8 && data.senderName == User.instance.userData.NickName ) || 
                    ( data.stage == 9 && data.senderName == User.instance.userData.NickName ) ||
                    ( data.stage == 10 && data.senderName == User.instance.userData.NickName ) ||
                    ( data.stage == 11 && data.senderName == User.instance.userData.NickName )
                    )
                {
                    ++m_iNeedAnswer;
                }
            }
            // Any nonzero count turns the red dots on, and zero turns them off.
            NotifyCenter.instance.SendGiftMessage = (m_iNeedAnswer == 0) ? false : true;
        }

        get { return m_lNotify; }
    }
    public int NeedAnswer
    {
        get { return m_iNeedAnswer; }
    }

    public List<NotifyData> RecordList
    {
        set { m_lRecord = value; }
        get { return m_lRecord; }
    }
    public List<NotifyData> DetailList
    {
        set { m_lDetail = value; }
        get { return m_lDetail; }
    }


}
