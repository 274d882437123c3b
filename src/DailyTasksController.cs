using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The lobby's daily-task panel (LobbyUI/DailyTasks of MainStageUI): it keeps the lobby's game
/// icons for the tasks' rows, shows the panel with the lobby and hides it in the games.
/// </summary>
public class DailyTasksController
{
    private const string PANEL_PATH = "LobbyUI/DailyTasks";

    private static DailyTasksController m_Instance;

    private readonly Dictionary<string, Sprite> m_GameIcons = new Dictionary<string, Sprite>();
    private GameObject m_Panel;
    private bool m_ShowPanel = true;

    public static DailyTasksController Instance
    {
        get
        {
            if (m_Instance == null)
                m_Instance = new DailyTasksController();
            return m_Instance;
        }
    }

    /// <summary>
    /// Keeps the game icons by game name (a sprite "@LobbyGameBtn_HUNTER" is HUNTER's), finds the
    /// panel and runs initCallBack.
    /// </summary>
    public void InitDailyTasksUI(List<Sprite> gameBtnSprites, Action initCallBack)
    {
        m_GameIcons.Clear();
        foreach (Sprite sprite in gameBtnSprites)
        {
            string gameName = sprite.name.Substring(sprite.name.IndexOf(LobbyGameControl.BTN_OPEN) + LobbyGameControl.BTN_OPEN.Length);
            m_GameIcons[gameName] = sprite;
        }

        m_Panel = UIManager.instance.GetUI<MainStageUI>().GetUIComponent<GameObject>(PANEL_PATH);
        m_Panel.SetActive(m_ShowPanel);

        if (initCallBack != null)
            initCallBack();
    }

    public void ShowDailyTasksUI(bool enable)
    {
        m_ShowPanel = enable;
        if (m_Panel != null)
            m_Panel.SetActive(enable);
    }

    /// <summary>
    /// Called by the lobby after every change of the balance. No task list ships with the game's
    /// data and the server sends none, so there is no task whose progress could move.
    /// </summary>
    public void CheckMissionProgress(bool refresh)
    {
    }
}
