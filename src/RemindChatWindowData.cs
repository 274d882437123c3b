/*
 * Inspector-tuned settings for RemindChatWindow: fade, reveal and wait times in seconds, a
 * background height cap, the number of kept lines, and a color key per room type.
 */
using UnityEngine;

public class RemindChatWindowData : MonoBehaviour
{
    public float fadeDuring = 0.3f;
    public float showNextDuring = 0.1f;
    public float bgLimitHeight = 230;
    public float waitingFadeOutTime = 7;
    public float keepMsgCount = 9;

    public string publicColorKey = "#ffffff";
    public string privateColorKey = "#ff7ef4";
    public string groupColorKey = "#24ff00";
    public string serviceColorKey = "#ffff00";
}
