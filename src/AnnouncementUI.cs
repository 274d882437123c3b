/*
 * Ties the announcement window to two server requests. showUI asks for the whole bulletin list,
 * and SuspensionListDataUpdate asks for one page of suspended accounts at a time. ShowTab switches
 * between the shared news page and the suspension page. Bulletins are kept sorted in m_Bulletins
 * and redrawn for the current tab when they arrive. Suspended accounts build up in m_Suspensions
 * across pages, guarded by a loading flag and an all-loaded flag.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The announcements: a tab of event bulletins, a tab of system bulletins and the list of
/// suspended accounts. Each bulletin tab shows a Frame_News per bulletin, newest first, and viewing
/// it clears that kind's red point. The suspended accounts come a page at a time as the list is
/// scrolled to its end (SuspensionItem asks for the next page).
/// </summary>
public class AnnouncementUI : UIBase
{
    private const int TAB_EVENT = 0;
    private const int TAB_SYSTEM = 1;
    private const int TAB_SUSPENSION = 2;
    private static readonly string[] TabNames = { "Event", "System", "Suspension" };
    /// <summary>
    /// Only the two bulletin tabs have a red-point type, so TabTypes[tab] is valid only for tabs 0
    /// and 1.
    /// </summary>
    private static readonly MainStageUI.Notifytype[] TabTypes = { MainStageUI.Notifytype.Announcement_Event, MainStageUI.Notifytype.Announcement_System };

    private readonly GameObject[] m_TabsOn = new GameObject[TabNames.Length];
    /// <summary>
    /// Sized by TabTypes, so the suspension tab has no badge object.
    /// </summary>
    private readonly GameObject[] m_TabsNotify = new GameObject[TabTypes.Length];
    private GameObject m_NewsPage;
    private Transform m_NewsContent;
    private GameObject m_SuspensionPage;
    private LoopScrollRect m_SuspensionScroll;
    private int m_Tab;

    private List<BulletinTitleInfo> m_Bulletins = new List<BulletinTitleInfo>();

    private readonly List<TerminatedAccountData> m_Suspensions = new List<TerminatedAccountData>();
    private int m_SuspensionPageLoaded;
    private bool m_SuspensionLoading;
    private bool m_SuspensionAllLoaded;

    public AnnouncementUI() : base(Layer.Third)
    {
    }

    public override void init()
    {
        Button button;
        for (int i = 0; i < TabNames.Length; i++)
        {
            // A copy per pass, so each button's lambda keeps its own tab.
            int tab = i;
            string path = "Frame/Tabs/" + TabNames[i];
            m_TabsOn[i] = GetUIComponent<GameObject>(path + "/On");
            if (i < TabTypes.Length)
            {
                m_TabsNotify[i] = GetUIComponent<GameObject>(path + "/Notify");
                m_TabsNotify[i].SetActive(false);
            }
            SetButton(path, out button, o => ShowTab(tab), EffectSound.UI_Pick);
        }
        m_NewsPage = GetUIComponent<GameObject>("Frame/News");
        m_NewsContent = GetUIComponent<Transform>("Frame/News/Content");
        m_SuspensionPage = GetUIComponent<GameObject>("Frame/Suspension");
        m_SuspensionScroll = GetUIComponent<LoopScrollRect>("Frame/Suspension/Scroll");
        SetButton("Frame/CloseBtn", out button, o => hideUI(), EffectSound.UI_Close);
        AddButtonEvent(GetUIComponent<GameObject>("Mask"), o => hideUI(), EffectSound.UI_Close);
    }

    public override void showUI()
    {
        base.showUI();
        // Removed first so that showing the window again does not put hideUI on the Esc list
        // twice.
        HotKeyManager.Escmanger.Remove(hideUI);
        HotKeyManager.Escmanger.Add(hideUI);
        // Bulletins held from before show at once; OnBulletinList redraws when the new list
        // arrives.
        ShowTab(TAB_EVENT);
        MessageHandler.instance.send(MessageTypeID.C_BULLETIN_GET_LIST_REQUEST, MessageTypeID.S_BULLETIN_GET_LIST_RESPONSE, null, OnBulletinList);
    }

    public override void hideUI()
    {
        base.hideUI();
        HotKeyManager.Escmanger.Remove(hideUI);
    }

    /// <summary>
    /// Shows a count on the badge of the event or system tab; 0 or less hides it, more than 99
    /// shows "N".
    /// </summary>
    public void SetNotifyByType(MainStageUI.Notifytype type, int num)
    {
        // IndexOf gives -1 for a type not in TabTypes, and then nothing changes.
        int tab = System.Array.IndexOf(TabTypes, type);
        if (tab < 0)
            return;
        m_TabsNotify[tab].SetActive(num > 0);
        // A count of 5 shows "5"; 120 shows "N".
        m_TabsNotify[tab].GetComponentInChildren<Text>().text = num > 99 ? "N" : num.ToString();
    }

    /// <summary>
    /// The suspended account at index of the list loaded so far; false when none is loaded there.
    /// </summary>
    public bool GetSuspensionData(int index, out TerminatedAccountData data)
    {
        data = index >= 0 && index < m_Suspensions.Count ? m_Suspensions[index] : null;
        return data != null;
    }

    /// <summary>
    /// Asks the next page of suspended accounts, unless one is on its way or all are loaded.
    /// </summary>
    public void SuspensionListDataUpdate()
    {
        // The loading flag stops scroll events from sending a second request for the same page.
        if (m_SuspensionLoading || m_SuspensionAllLoaded)
            return;

        m_SuspensionLoading = true;
        // Asks for page m_SuspensionPageLoaded + 1, so pages go 1, 2, 3 in order. The last
        // callback clears the flag so a later call can ask again.
        MessageHandler.instance.send(MessageTypeID.C_TERMINATED_ACCOUNT_LIST_REQUEST, MessageTypeID.S_TERMINATED_ACCOUNT_LIST_RESPONSE, m_SuspensionPageLoaded + 1, OnSuspensionList,
            o => m_SuspensionLoading = false);
    }

    private void ShowTab(int tab)
    {
        m_Tab = tab;
        for (int i = 0; i < TabNames.Length; i++)
        {
            m_TabsOn[i].SetActive(i == tab);
        }
        m_NewsPage.SetActive(tab != TAB_SUSPENSION);
        m_SuspensionPage.SetActive(tab == TAB_SUSPENSION);

        if (tab == TAB_SUSPENSION)
        {
            // Only the first page is asked for here; loaded accounts stay when the tab is left and
            // chosen again.
            if (m_SuspensionPageLoaded == 0)
                SuspensionListDataUpdate();
            return;
        }

        ShowBulletins(TabTypes[tab]);
        MainStageUI mainStageUI = UIManager.instance.GetUI<MainStageUI>();
        mainStageUI.ClearRedPointQuery((int)TabTypes[tab]);
        mainStageUI.RefreshAnnouncementPoint();
    }

    private void OnBulletinList(object obj)
    {
        SBulletinListResponse response = (SBulletinListResponse)obj;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
            return;

        // A null list is taken as empty.
        m_Bulletins = response.getBulletins() ?? new List<BulletinTitleInfo>();
        // Newest first.
        m_Bulletins.Sort((x, y) => y.time.CompareTo(x.time));
        // While the suspension tab is showing, the list is only stored; it is drawn when a
        // bulletin tab is chosen.
        if (m_Tab != TAB_SUSPENSION)
            ShowBulletins(TabTypes[m_Tab]);
    }

    private void ShowBulletins(MainStageUI.Notifytype type)
    {
        for (int i = 0; i < m_NewsContent.childCount; i++)
        {
            // Object.Destroy takes effect at the end of the frame, so childCount stays steady
            // through this loop.
            Object.Destroy(m_NewsContent.GetChild(i).gameObject);
        }

        GameObject prefab = ResourceCenter.instance.getResource("Frame_News") as GameObject;
        foreach (BulletinTitleInfo bulletin in m_Bulletins)
        {
            // Only bulletins of the tab's type get a row, in the newest-first order of
            // m_Bulletins.
            if (bulletin.type != (int)type)
                continue;

            GameObject entry = Object.Instantiate(prefab);
            entry.transform.SetParent(m_NewsContent, false);
            Frame_News news = entry.GetComponent<Frame_News>();
            news.Info = bulletin;
            news.Text_Title.text = bulletin.title;
            news.Text_Date.text = TimerManager.instance.transDateTime(bulletin.time, LoginConfig.localTimeZone, 10000000).ToString("yyyy/MM/dd");
            news.Context_ScrollRect.content.Find("Text").GetComponent<Text>().text = bulletin.content;
        }
    }

    private void OnSuspensionList(object obj)
    {
        // Cleared before the error check, so a failed response still lets the next scroll ask
        // again.
        m_SuspensionLoading = false;
        STerminatedAccountListResponse response = (STerminatedAccountListResponse)obj;
        if (!MessageErrorCodeManager.instance.CheckReturnSucess(response.getErrorCode().ToString(), MessageBoxPos.Msg))
            return;

        m_SuspensionPageLoaded++;
        if (response.getAccounts() != null)
            m_Suspensions.AddRange(response.getAccounts());
        // All are loaded once the held count reaches the server's total: 40 held of 45 lets
        // another request go, 45 of 45 stops.
        m_SuspensionAllLoaded = m_Suspensions.Count >= response.getTotalCount();

        m_SuspensionScroll.m_args = new object[] { m_Suspensions.Count };
        m_SuspensionScroll.totalCount = m_Suspensions.Count;
        // The first page fills the list from scratch; later pages refresh the cells for the larger
        // count.
        if (m_SuspensionPageLoaded == 1)
            m_SuspensionScroll.RefillCells();
        else
            m_SuspensionScroll.RefreshCells();
    }
}
