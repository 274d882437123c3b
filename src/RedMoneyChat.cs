/*
 * Shows one red-envelope banner at a time in the chat view, fed from a queue that the AddRedMoney
 * overloads fill. Update ticks about once a second. While the banner is visible, each tick
 * refreshes the expiry timer. Otherwise CheckRedMoneyTime scans the queue: it promotes the first
 * entry whose start time has passed into m_NowRedMoney and shows it, or it shows a short countdown
 * for the nearest upcoming entry. Times are compared with User.instance.GameTime as milliseconds.
 * The banner closes when its remaining count reaches zero or it expires, and clicking the icon
 * sends a draw request for the shown envelope.
 */
using DataStruct;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class RedMoneyChat : MonoBehaviour {
    /// <summary>
    /// Plain holder for one envelope with public, mutable fields. The default constructor gives an
    /// empty ID, which Hide and CloseRedMoney use to mean that no envelope is shown.
    /// </summary>
    public class RedMoneyStruct {
        public string m_NickName;
        public string m_RedMoneyID;
        public long m_ExpireTime;
        public long m_StartTime;
        public int m_RemainCount;
        public int m_TotalCount;
        public int m_TotalMoney;

        public RedMoneyStruct()
        {
            m_NickName = string.Empty;
            m_RedMoneyID = string.Empty;
            m_ExpireTime = 0;
            m_StartTime = 0;
            m_RemainCount = 0;
            m_TotalCount = 0;
            m_TotalMoney = 0;
        }

        /// <summary>
        /// Field-by-field copy. When a queued entry is promoted, this keeps the shown envelope a
        /// separate object from the one removed from the queue.
        /// </summary>
        public RedMoneyStruct(RedMoneyStruct redStruct)
        {
            m_NickName      = redStruct.m_NickName;
            m_RedMoneyID    = redStruct.m_RedMoneyID;
            m_ExpireTime    = redStruct.m_ExpireTime;
            m_StartTime     = redStruct.m_StartTime;
            m_RemainCount   = redStruct.m_RemainCount;
            m_TotalCount    = redStruct.m_TotalCount;
            m_TotalMoney    = redStruct.m_TotalMoney;
        }

        public RedMoneyStruct(string name, string id, long expireTime, long startTime, int remainCount, int totalCount, int totalMoney)
        {
            m_NickName      = name;
            m_RedMoneyID    = id;
            m_ExpireTime    = expireTime;
            m_StartTime     = startTime;
            m_RemainCount   = remainCount;
            m_TotalCount    = totalCount;
            m_TotalMoney    = totalMoney;
        }
    }
    
    private GameObject m_RedMoneyObj;           // 紅包物件
    private GameObject m_CountDownObj;          // 倒數物件
    private GameObject m_Icon;                  // 紅包icon
    private Text m_Count;                       // 顯示剩餘數量
    private Text m_Descript;			        // 顯示紅包描述
    private Text m_Time;					    // 顯示紅包時間
    private Text m_CountDownText;				// 顯示紅包即將出現 倒數

    /// <summary>
    /// Envelopes waiting to start. Entries are added only while unexpired and are removed when
    /// promoted to the banner.
    /// </summary>
    private List<RedMoneyStruct> m_RedMoneyList = new List<RedMoneyStruct>();
    private RedMoneyStruct m_NowRedMoney = new RedMoneyStruct();
    /// <summary>
    /// Accumulates frame time so the per-second work in Update runs only after more than one second
    /// has passed.
    /// </summary>
    private float m_deltaTime = 0.0f;
    /// <summary>
    /// Static, so it holds the icon transform of whichever instance ran Awake last.
    /// </summary>
    public static Transform chatredmoney = null; // 粒子爆炸用
    /// <summary>
    /// 初始化
    /// </summary>
    private void Awake()
    {
        // The child paths must match the prefab hierarchy, or a lookup here throws.
        m_RedMoneyObj = transform.Find("RedMoneyObj").gameObject;
        m_CountDownObj = transform.Find("CountDownObj").gameObject;
        m_Icon = m_RedMoneyObj.transform.Find("RedMoney").gameObject;
        m_Count = m_RedMoneyObj.transform.Find("Count/Text").GetComponent<Text>();
        m_Descript = m_RedMoneyObj.transform.Find("Description").GetComponent<Text>();
        m_Time = m_RedMoneyObj.transform.Find("Time").GetComponent<Text>();
        m_CountDownText = m_CountDownObj.transform.Find("Description").GetComponent<Text>();
        chatredmoney = m_Icon.transform;
        // 註冊事件
        EventTriggerListener.Get(m_Icon).onClick += GetRedMoney;
        ButtonEffectSoundListener.SetButtonSound(m_Icon, EffectSound.UI_Pick, EffectSound.None);

        m_RedMoneyObj.gameObject.SetActive(false);
        m_CountDownObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// 更新時間
    /// </summary>
    private void Update()
    {
        // The counter is reset to zero rather than reduced by one, so any time past the second is
        // dropped. Whether the banner is active decides the branch: a shown envelope gets its
        // timer refreshed, otherwise the queue is checked.
        m_deltaTime += Time.deltaTime;
        if (m_deltaTime > 1.0f)
        {
            m_deltaTime = 0.0f;
            if (m_RedMoneyObj.activeSelf)
            {
                UpdateTime();
            }
            else
            {
                CheckRedMoneyTime();
            }
        }
    }
    /// <summary>
    /// 隱藏 會在換群時做
    /// </summary>
    public void Hide()
    {
        // Clears both the display and the queue. The current envelope is replaced with an empty
        // one, so UpdateRedMoneyRemainCount no longer matches its ID.
        m_RedMoneyObj.gameObject.SetActive(false);
        m_CountDownObj.gameObject.SetActive(false);
        m_RedMoneyList.Clear();
        m_NowRedMoney = new RedMoneyStruct();
    }
    /// <summary>
    /// 加入紅包
    /// </summary>
    public void AddRedMoney(HonboBuildResponse response)
    {
        // Entries already past expiry are not queued. A build response describes a new envelope,
        // so its size is used as both the remaining count and the total count.
        long gameTime = User.instance.GameTime;
        if (response.getExpiretime() > gameTime)
        {
            RedMoneyStruct data = new RedMoneyStruct(response.getNickname(), response.getHonboid(),
                response.getExpiretime(), response.getStarttime(), response.getHonbosize(), response.getHonbosize(), response.getTotalmoney());
            m_RedMoneyList.Add(data);
        }
    }
    /// <summary>
    /// 加入紅包
    /// </summary>
    public void AddRedMoney(CustomSimpleData response)
    {
        // Uses the same expiry filter, but remaining and total counts come from separate fields,
        // so a partly drawn envelope can be queued.
        long gameTime = User.instance.GameTime;
        if (response.getEndtime() > gameTime)
        {
            RedMoneyStruct data = new RedMoneyStruct(response.getNickname(), response.getHonboid(),
                response.getEndtime(), response.getStarttime(), response.getCount(), response.getTotalcount(), response.getMoney());
            m_RedMoneyList.Add(data);
        }
    }
    /// <summary>
    /// 更新紅包剩餘數量
    /// </summary>
    /// <param name="id">紅包ID</param>
    /// <param name="remainCount">剩餘數量</param>
    public void UpdateRedMoneyRemainCount(string id, int remainCount)
    {
        // The shown envelope is checked first and redrawn at once, which closes it when the count
        // is zero or less. Otherwise only the first queued entry with that ID is updated, and an
        // unknown ID changes nothing.
        if (m_NowRedMoney.m_RedMoneyID == id)
        {
            m_NowRedMoney.m_RemainCount = remainCount;
            UpdateInfo();
        }
        else
        {
            for (int i = 0; i < m_RedMoneyList.Count; ++i)
            {
                if (m_RedMoneyList[i].m_RedMoneyID == id)
                {
                    m_RedMoneyList[i].m_RemainCount = remainCount;
                    break;
                }
            }
        }
    }

    /// <summary>
    /// 檢查紅包時間
    /// </summary>
    private void CheckRedMoneyTime()
    {
        // min holds the smallest time until start among upcoming envelopes; -1 means none has been
        // found yet.
        long min = -1;
        string nickName = string.Empty;
        for (int i = 0; i < m_RedMoneyList.Count; ++i)
        {
            long gameTime = User.instance.GameTime;
            if (m_RedMoneyList[i].m_ExpireTime > gameTime)
            {
                // Not started yet, so the nearest one is remembered for the countdown. Entries
                // past expiry are skipped.
                if (m_RedMoneyList[i].m_StartTime > gameTime)
                {
                    long startMin = m_RedMoneyList[i].m_StartTime - gameTime;
                    if (min == -1 || startMin < min)
                    {
                        min = startMin;
                        nickName = m_RedMoneyList[i].m_NickName;
                    }
                }
                else
                {
                    // Started and unexpired, so it is promoted to the banner. Removing it inside
                    // the loop is harmless because the method returns right away, and only one
                    // entry is promoted per tick.
                    m_NowRedMoney = new RedMoneyStruct(m_RedMoneyList[i]);
                    m_RedMoneyList.Remove(m_RedMoneyList[i]);
                    UpdateInfo();
                    UpdateTime();
                    m_RedMoneyObj.SetActive(true);
                    AudioManager.instance.EffectSound_Play(EffectSound.Play_event_hongbao_appear, false, 0f, 0.8f);
                    m_CountDownObj.gameObject.SetActive(false);
                    return;
                }
            }
        }
        // Reached only when nothing was promoted. The countdown panel is shown here but never
        // hidden here; it stays until an envelope is promoted or Hide runs.
        if (min > 0 && nickName != string.Empty)
        {
            // 剩餘十秒以下才出現
            long countDown = min / 1000;
            if (countDown <= 10)
            {
                m_CountDownText.text = string.Format(StringTable_AMFConfig.instance.GetString(1401021), nickName, countDown.ToString());
                m_CountDownObj.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// 更新紅包資訊
    /// </summary>
    private void UpdateInfo()
    {
        // Shows the remaining count and a string-table description built from the nickname, total
        // count and total money. A count of zero or less closes the banner instead.
        if (m_NowRedMoney.m_RemainCount > 0)
        {
            m_Count.text = m_NowRedMoney.m_RemainCount.ToString();
            m_Descript.text = string.Format(StringTable_AMFConfig.instance.GetString(1401022), m_NowRedMoney.m_NickName, m_NowRedMoney.m_TotalCount.ToString(), m_NowRedMoney.m_TotalMoney.ToString());
        }
        else // 剩餘數量為0 消失
        {
            CloseRedMoney();
        }
    }
    /// <summary>
    /// 更新紅包時間
    /// </summary>
    private void UpdateTime()
    {
        long gameTime = User.instance.GameTime;
        // An envelope at or past expiry closes instead of showing a zero timer.
        long deltaTime = m_NowRedMoney.m_ExpireTime - gameTime;
        if (deltaTime > 0)
        {
            // Splits the milliseconds into minutes and seconds. For example, 125000 gives 2 and 5,
            // shown as 02 and 05.
            long min = deltaTime / 1000 / 60;
            long sec = deltaTime / 1000 % 60;
            m_Time.text = string.Format(StringTable_AMFConfig.instance.GetString(1401023), min.ToString("D2"), sec.ToString("D2"));
        }
        else // 時間到了 消失
        {
            CloseRedMoney();
        }
    }
    private void CloseRedMoney()
    {
        // Resetting to an empty struct clears the ID. Hiding the banner makes Update go back to
        // scanning the queue on the next tick.
        m_NowRedMoney = new RedMoneyStruct();
        m_RedMoneyObj.SetActive(false);
    }
    /// <summary>
    /// 搶紅包
    /// </summary>
    private void GetRedMoney(GameObject obj)
    {
        // Sends a draw request naming the current group and the shown envelope's ID. The displayed
        // count is not changed here.
        MessageHandler.instance.send(MessageTypeID.C_CUSTOMLUCKDRAW_REQUEST, new HonboCustomLuckyDrawRequest(User.instance.chatRoomData.Groups_id_now, m_NowRedMoney.m_RedMoneyID), null, false, ModuleIDType.HONBO, TimeoutState.TIMEOUT_NONE, 0f);
    }
}
