/// <summary>
/// UI state shared by the list and button scripts: ScrollRectDraging is true while the player drags
/// a scroll list, so that the release that ends a drag is not taken as a click.
/// </summary>
public class UGUIProperty
{
    private static UGUIProperty m_Instance;

    public bool ScrollRectDraging;

    public static UGUIProperty instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new UGUIProperty();
            }

            return m_Instance;
        }
    }
}
