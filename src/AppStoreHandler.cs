using UnityEngine;

/// <summary>
/// The device's app store: it opens the store page of a newer build. No purchase goes through it.
/// </summary>
public class AppStoreHandler
{
    private static AppStoreHandler m_instance = null;

    public static AppStoreHandler Instance
    {
        get
        {
            if (m_instance == null)
                m_instance = new AppStoreHandler();
            return m_instance;
        }
    }

    /// <summary>
    /// Opens the update page that the version file names.
    /// </summary>
    public void updateAppHelper(string updateURL)
    {
        Debuger.Log("AppStoreHandler updateAppHelper : " + updateURL);
        Application.OpenURL(updateURL);
    }
}
