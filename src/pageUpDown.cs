/// <summary>
/// A paged screen that HotKeyManager turns with the Page Up, Page Down, Home and End keys while it
/// is in HotKeyManager.HotkeyObjList.
/// </summary>
public interface pageUpDown
{
    void PageUp();

    void PageDown();

    void PageHome();

    void PageEnd();
}
