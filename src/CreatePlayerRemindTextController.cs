/*
 * Each time it is enabled, it shows OtherText and hides IosText, whatever the platform.
 */
using UnityEngine;
using UnityEngine.UI;

public class CreatePlayerRemindTextController : MonoBehaviour
{
    public Text OtherText;
    public Text IosText;
    public void OnEnable()
    {
        this.OtherText.gameObject.SetActive(true);
        this.IosText.gameObject.SetActive(false);
    }
}
