/*
 * ZipLoader starts a WWW download of a named file from a fixed settings folder and reports its
 * progress; ZipLoaderManager is a lazily created singleton holding one loader slot.
 */
using UnityEngine;

public class ZipLoader
{
    public WWW www;

    /// <summary>
    /// The download begins when the loader is constructed.
    /// </summary>
    public ZipLoader(string zipName)
    {
        www = new WWW("http://203.0.113.10/file_server/data/sample/ja_jp/settings/" + zipName);
    }

    public string getString(string fileName)
    {
        return string.Empty;
    }

    /// <summary>
    /// Ranges from 0 to 1 as the download proceeds.
    /// </summary>
    public float loadProgress()
    {
        return www.progress;
    }

    public void releaseWWW()
    {
    }
}

public class ZipLoaderManager
{
    public ZipLoader settingFile;
    private static ZipLoaderManager m_instance = null;

    private ZipLoaderManager()
    {
        settingFile = null;
    }

    /// <summary>
    /// Created on first read; settingFile stays null until a caller assigns a loader.
    /// </summary>
    public static ZipLoaderManager instance
    {
        get
        {
            if (m_instance == null)
            {
                m_instance = new ZipLoaderManager();
            }
            return m_instance;
        }
    }
}
