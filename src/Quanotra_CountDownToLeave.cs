/*
 * Lets Esc close this window while it is active: CloseWindow is registered on enable and removed
 * on disable.
 */
using UnityEngine;

public class Quanotra_CountDownToLeave : MonoBehaviour
{

    void OnEnable()
    {
        HotKeyManager.Escmanger.Add(CloseWindow);
    }

    void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(CloseWindow);
    }

    public void CloseWindow()
    {
        this.gameObject.SetActive(false);
    }
}
