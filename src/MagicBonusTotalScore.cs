/*
 * Shows a bonus total in one of three text layouts, chosen by which arguments are negative, then
 * activates the object and waits two seconds.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MagicBonusTotalScore : MonoBehaviour
{
    public Text text;
    public Text textScore;
    public Text textScoreOnly;
    public CanvasGroup canvasGroup;
    public float time = 0.5f;

    /// <summary>
    /// Unity calls this parameterless Start; the coroutine overload below has to be started by a
    /// caller.
    /// </summary>
    void Start()
    {

    }

    /// <summary>
    /// A negative n2 shows only n1; a negative n4 shows "n1Xn2" and "=n3"; otherwise "n1Xn2Xn3" and
    /// "=n4". For example, Start(100, 3, 300) shows "100X3" and "=300".
    /// </summary>
    public IEnumerator Start(int n1, int n2 = -1, int n3 = -1, int n4 = -1)
    {
        text.text = textScore.text = textScoreOnly.text = string.Empty;
        if (n2 < 0)
        {
            textScoreOnly.text = n1.ToString("N0");
        }
        else if (n4 < 0)
        {
            text.text = string.Format("{0}X{1}", n1, n2);
            textScore.text = "=" + n3.ToString("N0");
        }
        else
        {
            text.text = string.Format("{0}X{1}X{2}", n1, n2, n3);
            textScore.text = "=" + n4.ToString("N0");
        }
        gameObject.SetActive(true);
        yield return new WaitForSeconds(2.0f);
    }
}
