using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// One cell of the bank's reward list: the rebate it stands for, its title, amount, days left and
/// icon, and the button that claims it. BankUI fills it and keeps it by the index in its name.
/// </summary>
public class RewardGridItem : MonoBehaviour
{
    /// <summary>
    /// The rebate shown; set by BankUI when the cell is made.
    /// </summary>
    [System.NonSerialized]
    public SRebateData RebateData;

    /// <summary>
    /// The cell's own root object, destroyed when the reward is claimed; set by BankUI.
    /// </summary>
    [System.NonSerialized]
    public GameObject SelfObj;

    public Text TitleText;
    public Text ValueText;
    public Text EndTimeText;
    public Image RewardImg;

    /// <summary>
    /// The reward icons by rebate type: commission, monthly fee, weekly fee.
    /// </summary>
    public Sprite[] IconList = new Sprite[3];

    /// <summary>
    /// The cell is its own claim button: BankUI reads the reward's index from the name of the
    /// clicked object, which is the cell's name ("Reward_3").
    /// </summary>
    public GameObject RewardBtn
    {
        get { return gameObject; }
    }

    public ScrollRectDragChild ScrollDragChild;
}
