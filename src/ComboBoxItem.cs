/*
 * A clickable entry in a ComboBox list. Awake caches the RectTransform and routes the button's
 * click to OnClicked. The owning ComboBox then calls NewSetting to set parent and height.
 * Channel-mode entries either ask the channel owner to confirm or go straight to
 * Channel_Close_Check, which records the selection, fires onSelected and asks the parent to change
 * channel. The player-search modes only call parent.TouchWordClose.
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(RectTransform))]
public class ComboBoxItem : MonoBehaviour
{
    public ComboBox_TypeMode This_ComboBox_TypeMode;

    public ComboBox parent;

    public Button buttonComponent;

    public Text textComponent;

    public int intData;
    public bool hasPassword; // To see whether invoke password window or not
    public string channelName;
    public int channelCount; //現在有幾個人在這個頻道(用來顯示用)

    public UnityEngine.Events.UnityEvent onSelected;

    [HideInInspector]
    public RectTransform rectTransform;

    [HideInInspector]
    public float height = 0;

    private void Awake()
    {
        rectTransform = GetComponent<RectTransform>();
        buttonComponent.onClick.AddListener(OnClicked);
        ButtonEffectSoundListener.SetButtonSound(buttonComponent.gameObject, EffectSound.UI_Confirm, EffectSound.UI_Choose);
        buttonComponent.interactable = true;
    }

    /// <summary>
    /// Set new comboBox, called from parent
    /// </summary>
    /// <param name="comboBox"></param>
    public void NewSetting(ComboBox comboBox)
    {
        parent = comboBox;
        // Relies on Awake having already assigned rectTransform.
        height = rectTransform.sizeDelta.y;
    }

    private void OnClicked()
    {
        // A click that ends a scroll drag is ignored, so scrolling the list does not select an
        // entry.
        if (UGUIProperty.instance.ScrollRectDraging == true)
        {
            return;
        }

        if (This_ComboBox_TypeMode == ComboBox_TypeMode.ChatWindow_Channel)
        {
            //房主離開，按下確定
            if (User.instance.chatRoomData.Channel_Owner == true)
            {
                string String = StringTable_AMFConfig.instance.GetString(30004);
                MessageBoxUI m_messagebox = UIManager.instance.GetUI<MessageBoxUI>();
                // Channel_Close_Check is handed to the message box as its callback, so the owner's
                // channel change continues from there.
                m_messagebox.ShowChatWindow(String, MessageBoxType.BOX_YES_NO, null, Channel_Close_Check);
            }
            else
            {
                // Non-owners skip the confirmation; null fills the unused argument.
                Channel_Close_Check(null);
            }
        }
        else if (This_ComboBox_TypeMode == ComboBox_TypeMode.GroupsPlayersSearch)
        {
            parent.TouchWordClose();
        }
        else if (This_ComboBox_TypeMode == ComboBox_TypeMode.GroupsSetting_PlayersSearch)
        {
            parent.TouchWordClose();
        }
        else if (This_ComboBox_TypeMode == ComboBox_TypeMode.GroupsInvitePeoeple_PlayersSearch)
        {
            parent.TouchWordClose();
        }
    }

    private void Channel_Close_Check(object obj)
    {
        parent.selected = this;
        onSelected.Invoke();

        //如果原本是房東的話，就要把現在房東名稱消除、換房後刷新房間資訊，因為會顯示底線(小地圖)
        if (User.instance.chatRoomData.Channel_Owner == true)
        {
            // The owner flag is cleared one second later by name, so it stays true for
            // DeleteChannel below and for the rest of this call.
            Invoke("WaitTimeReset", 1.0f);
            parent.DeleteChannel(User.instance.chatRoomData.channel_id_now);
        }
        // intData, hasPassword and channelName are passed exactly as set on this entry.
        parent.ChangeChannelRequest(intData, hasPassword, channelName);
        parent.TouchWordClose();
    }
    void WaitTimeReset()
    {
        User.instance.chatRoomData.Channel_Owner = false;
    }
}
