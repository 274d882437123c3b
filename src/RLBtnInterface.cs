using UnityEngine;

/// <summary>
/// A screen with a pair of buttons that the left and right arrow keys move between while it is in
/// HotKeyManager.HotkeyObjList; SetBtn names the pair and showClisk marks the chosen one.
/// </summary>
public interface RLBtnInterface
{
    void showClisk();

    void SetBtn(GameObject bt1, GameObject bt2);

    void Left();

    void Right();
}
