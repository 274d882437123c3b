using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One offer in a deposit or exchange list: what is paid (TextFrom), what is got (TextTo), its
/// description, icon and "hot" mark, and for the monthly and weekly fees the time they run until.
/// DepositScrollRect fills it and names it after the offer's id.
/// </summary>
public class DepositGridItem : MonoBehaviour
{
    public Text TextFrom;
    public Text TextTo;
    public Text TextDetail;
    public Text TextTimeLeft;
    public Image ItemIMG;
    public GameObject HotIMG;
    public ScrollRectDragChild ScrollDragChild;

    /// <summary>
    /// Shows when a bought fee ends (server time in milliseconds), in the text of stringId. A fee
    /// that was never bought (-1) or has ended shows nothing.
    /// </summary>
    public void UpDateEndTime(long endTime, int stringId)
    {
        bool running = endTime > User.instance.GameTime;
        TextTimeLeft.gameObject.SetActive(running);
        TextTimeLeft.text = running
            ? string.Format(StringTable_AMFConfig.instance.GetString(stringId), TimerManager.instance.TransStringTimeTotal(endTime))
            : string.Empty;
    }
}
