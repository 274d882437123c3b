/*
 * A button handler that forwards the update click to GameMain.ClickOkToForceUpdate with a null
 * argument.
 */
using AOT;
using Game;
using SimpleFramework;
using SimpleFramework.Events;
using UnityEngine;
using UnityEngine.UI;

public class UpdateGuideUIController : MonoBehaviour
{
    private void Start()
    {
    }

    public void ClickUpdateBtn()
    {
        GameMain.instance.ClickOkToForceUpdate(null);
    }
}
