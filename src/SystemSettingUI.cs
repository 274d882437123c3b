/*
 * Runs the system settings window: switches for music, sound effects, chat sound and chat
 * reminders, a background-music picker, a notification-sound picker, and character-switch and
 * logout buttons behind confirmation boxes. init finds every child by path and wires click
 * handlers and button sounds. showUI then syncs each switch with the global flag it mirrors and
 * registers an ESC handler. Each switch handler flips its shared flag and swaps its Open/Close
 * images. The notification-sound names are built the first time that picker opens, and the choice
 * is stored in PlayerPrefs under "NotifySound".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class SystemSettingUI : UIBase
{
    private InfiniteScroll scroll;
    private GameObject m_gSystemSettingUI;
    private GameObject m_Button_Close;
    private GameObject m_Mask;
    private GameObject m_SelectMusicBtn;
    private Text m_textSelectMusicBtn;
    private GameObject m_MusicBtn;
    private GameObject m_MusicOpen;
    private GameObject m_MusicClose;
    private GameObject m_SoundBtn;
    private GameObject m_SoundOpen;
    private GameObject m_SoundClose;
    private GameObject m_FullScreenBtn;
    private GameObject m_FullScreenOpen;
    private GameObject m_FullScreenClose;
    private GameObject m_CharacterBtn;
    private GameObject m_LogoutBtn;
    private GameObject m_ChatNotifyBtn;
    private GameObject m_ChatNotifyOpen;
    private GameObject m_ChatNotifyClose;
    private GameObject m_EcoBtn;
    private GameObject m_NotifySoundBtn;
    private GameObject m_SelectMusicWindow;
    private GameObject m_SelectNotifySoundWindow;
    private GameObject m_ChatRemindBtn;
    private GameObject m_ChatRemindOpen;
    private GameObject m_ChatRemindClose;
    private GameObject m_notifyConfirm;
    private GameObject m_notifymask;
    private GameObject m_notifyclose;
    /// <summary>
    /// Each member's StringValue is a string-table ID. Initscrolldata reads members in declaration
    /// order, so a member's position is the index saved as the chosen sound.
    /// </summary>
    public enum NotifySound
    {
        [StringValue("1901035")]
        Default0,
        [StringValue("1901036")]
        Default1,
        [StringValue("1901037")]
        Default2,
        [StringValue("1901038")]
        Default3,
        [StringValue("1901039")]
        Default4,
        [StringValue("1901040")]
        Default5,
        [StringValue("1901041")]
        Default6,
        [StringValue("1901042")]
        Default7,
        [StringValue("41307")]
        Default8,
        [StringValue("1901043")]
        Default9
    }
    /// <summary>
    /// Static, so the last chosen lobby music is kept apart from any window instance; SetMusic
    /// updates it.
    /// </summary>
    public static SystemMusic CurrentBackgroundMusic = SystemMusic.LOOP;
    /// <summary>
    /// Display names of the notification sounds, filled once from the NotifySound enum and reused
    /// on later openings.
    /// </summary>
    private List<string> Notifysoundlist = new List<string>();

    public SystemSettingUI() :
        base(Layer.Third)
    {
    }

    /// <summary>
    /// Every path must exist in the prefab. Transform.Find returns null for a missing child, and
    /// the member access that follows then throws during init.
    /// </summary>
    public override void init()
    {
        m_gSystemSettingUI = UIGameObject;
        m_SelectMusicWindow = m_gSystemSettingUI.transform.Find("SelectGameUI").gameObject;
        m_SelectNotifySoundWindow = m_gSystemSettingUI.transform.Find("SelectNotifySound").gameObject;
        m_Button_Close = m_gSystemSettingUI.transform.Find("CloseBtn").gameObject;
        m_Mask = m_gSystemSettingUI.transform.Find("BG/Mask").gameObject;
        m_SelectMusicBtn = m_gSystemSettingUI.transform.Find("SelectMusicBtn").gameObject;
        m_textSelectMusicBtn = m_SelectMusicBtn.transform.Find("Text").GetComponent<Text>();
        m_MusicBtn = m_gSystemSettingUI.transform.Find("MusicBtn").gameObject;
        m_MusicOpen = m_MusicBtn.transform.Find("Open").gameObject;
        m_MusicClose = m_MusicBtn.transform.Find("Close").gameObject;
        m_SoundBtn = m_gSystemSettingUI.transform.Find("SoundBtn").gameObject;
        m_SoundOpen = m_SoundBtn.transform.Find("Open").gameObject;
        m_SoundClose = m_SoundBtn.transform.Find("Close").gameObject;
        m_CharacterBtn = m_gSystemSettingUI.transform.Find("CharacterBtn").gameObject;
        m_LogoutBtn = m_gSystemSettingUI.transform.FindChild("LogoutBtn").gameObject;
        m_ChatNotifyBtn = m_gSystemSettingUI.transform.Find("ChatNotifyBtn").gameObject;
        m_ChatNotifyOpen = m_ChatNotifyBtn.transform.Find("Open").gameObject;
        m_ChatNotifyClose = m_ChatNotifyBtn.transform.Find("Close").gameObject;
        m_NotifySoundBtn = m_gSystemSettingUI.transform.FindChild("NotifySoundBtn").gameObject;
        scroll = m_SelectNotifySoundWindow.transform.Find("ScrollGrid").GetComponent<InfiniteScroll>();
        m_notifyConfirm = m_SelectNotifySoundWindow.transform.Find("ConfirmBtn").gameObject;
        m_notifymask = m_SelectNotifySoundWindow.transform.Find("Mask").gameObject;
        m_notifyclose = m_SelectNotifySoundWindow.transform.Find("CloseBtn").gameObject;
        m_ChatRemindBtn = m_gSystemSettingUI.transform.FindChild("RemindSwitchBtn").gameObject;
        m_ChatRemindOpen = m_ChatRemindBtn.transform.FindChild("RemindSwitchBtn_Open").gameObject;
        m_ChatRemindClose = m_ChatRemindBtn.transform.FindChild("RemindSwitchBtn_Close").gameObject;

        // The close button and the background mask both hide the window through CloseUI.
        EventTriggerListener.Get(m_Button_Close).onClick += CloseUI;

        ButtonEffectSoundListener.SetButtonSound(m_Button_Close, EffectSound.UI_Close, EffectSound.UI_Choose);

        EventTriggerListener.Get(m_Mask).onClick += CloseUI;
        ButtonEffectSoundListener.SetButtonSound(m_Mask, EffectSound.UI_Close, EffectSound.None);

        EventTriggerListener.Get(m_MusicOpen).onClick += Music_Control;
        ButtonEffectSoundListener.SetButtonSound(m_MusicOpen, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_MusicClose).onClick += Music_Control;
        ButtonEffectSoundListener.SetButtonSound(m_MusicClose, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_SoundOpen).onClick += Sound_Control;
        ButtonEffectSoundListener.SetButtonSound(m_SoundOpen, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_SoundClose).onClick += Sound_Control;
        ButtonEffectSoundListener.SetButtonSound(m_SoundClose, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_ChatNotifyOpen).onClick += Chat_Control;
        ButtonEffectSoundListener.SetButtonSound(m_ChatNotifyOpen, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_ChatNotifyClose).onClick += Chat_Control;
        ButtonEffectSoundListener.SetButtonSound(m_ChatNotifyClose, EffectSound.UI_Pick, EffectSound.None);

        EventTriggerListener.Get(m_CharacterBtn).onClick += CharacterList;
        ButtonEffectSoundListener.SetButtonSound(m_LogoutBtn, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_LogoutBtn).onClick += Logout_Event;
        ButtonEffectSoundListener.SetButtonSound(m_LogoutBtn, EffectSound.UI_Pick, EffectSound.None);

        // Opening the music picker also registers its own ESC handling through
        // SelectMusicUI.AddEsc.
        EventTriggerListener.Get(m_SelectMusicBtn).onClick += e =>
        {
            m_SelectMusicWindow.gameObject.SetActive(true);
            m_SelectMusicWindow.gameObject.GetComponent<SelectMusicUI>().AddEsc();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick,false,0f,0.8f);
        };
        // Opening the sound picker refreshes its list and pushes MessageBoxEsc, so ESC can close
        // this sub-window.
        EventTriggerListener.Get(m_NotifySoundBtn).onClick += a =>
        {
            m_SelectNotifySoundWindow.gameObject.SetActive(true);
            Initscrolldata();
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick,false,0f,0.8f);
            HotKeyManager.Escmanger.Add(MessageBoxEsc);
        };

        EventTriggerListener.Get(m_notifyConfirm).onClick += e =>
        {
            // Saves the index of the first selected entry in NotifySoundEntry.Soundlist and
            // applies it through NotifyCenter.SetAlertAudio. If no entry is selected, nothing is
            // saved, but the window still closes.
            for (int i = 0; i < NotifySoundEntry.Soundlist.Count; i++)
            {
                if (NotifySoundEntry.Soundlist[i].selected)
                {
                    PlayerPrefs.SetInt("NotifySound", i);
                    NotifyCenter.SetAlertAudio();
                    break;
                }
            }
            m_SelectNotifySoundWindow.gameObject.SetActive(false);
            HotKeyManager.Escmanger.Remove(MessageBoxEsc);
            AudioManager.instance.EffectSound_Play(EffectSound.UI_Pick,false,0f,0.8f);
        };

        // The mask and the close button dismiss without saving, and they remove the ESC handler
        // pushed on open.
        EventTriggerListener.Get(m_notifymask).onClick += e =>
        {
            m_SelectNotifySoundWindow.gameObject.SetActive(false);
            HotKeyManager.Escmanger.Remove(MessageBoxEsc);
        };
        EventTriggerListener.Get(m_notifyclose).onClick += e =>
        {
            m_SelectNotifySoundWindow.gameObject.SetActive(false);
            HotKeyManager.Escmanger.Remove(MessageBoxEsc);
        };

        EventTriggerListener.Get(m_ChatRemindOpen).onClick += SetChatRemind;
        ButtonEffectSoundListener.SetButtonSound(m_ChatRemindOpen, EffectSound.UI_Pick, EffectSound.None);
        EventTriggerListener.Get(m_ChatRemindClose).onClick += SetChatRemind;
        ButtonEffectSoundListener.SetButtonSound(m_ChatRemindClose, EffectSound.UI_Pick, EffectSound.None);
    }

    /// <summary>
    /// Runs the trial check, then syncs the switches from current global state, then registers ESC,
    /// so every opening reflects the current settings.
    /// </summary>
    public override void showUI()
    {
        base.showUI();
        CheckTrial();
        Setting_All_Switch();
        HotKeyManager.Escmanger.Add(esc);
    }
    #region ESC Manger
    /// <summary>
    /// If HotKeyManager.NowUse is KeyEsc, this press only resets it to none; the window stays open
    /// and the handler stays registered. Otherwise the window hides, plays the close sound and
    /// unregisters itself.
    /// </summary>
    private void esc()
    {
        if (HotKeyManager.NowUse == HotKeyManager.UseKey.KeyEsc)
        {
            HotKeyManager.NowUse = HotKeyManager.UseKey.none;
            return;
        }
        hideUI();
        AudioManager.instance.EffectSound_Play(EffectSound.UI_Close,false,0f,0.8f);
        HotKeyManager.Escmanger.Remove(esc);
    }
    #endregion ESC Manger
    /// <summary>
    /// Clears every registered ESC handler, not only this window's, including MessageBoxEsc if the
    /// sound picker is open.
    /// </summary>
    private void CloseUI(object obj)
    {
        hideUI();
        HotKeyManager.Escmanger.Clear();
    }

    private void Initscrolldata()
    {
        if (Notifysoundlist.Count <= 0)
        {
            // Each enum value's StringValue is parsed as an int and looked up in the string table.
            // A failed parse leaves the ID at 0.
            var allvalue = Enum.GetValues(typeof(NotifySound));
            for (int i = 0; i < allvalue.Length; i++)
            {
                string aa = CommonFunc.GetStringValue((Enum) allvalue.GetValue(i));
                int id = 0;
                int.TryParse(aa, out id);
                aa = StringTable_AMFConfig.instance.GetString(id);
                Notifysoundlist.Add(aa);
            }
        }

        GameObject g_Content = scroll.transform.Find("Viewport/Content").gameObject;
        if (Notifysoundlist != null && Notifysoundlist.Count > 0)
        {
            // The scroll and its items are created only once; later openings reuse them and only
            // reload data.
            if (!scroll.isInited)
            {
                // Two sounds fit in each cell, rounded up: 10 sounds give 5 cells and 11 give 6.
                int cellcount = (Notifysoundlist.Count%2 == 0)
                    ? Notifysoundlist.Count/2
                    : Notifysoundlist.Count/2 + 1;
                scroll.Init((ResourceCenter.instance.getResource("NotifySoundEntry", ".prefab", "Prefabs/UI/") as GameObject).transform as RectTransform, 6, cellcount);
                scroll.CreateItems();
                foreach (Transform item in g_Content.transform)
                {
                    // Each item gets its own list from TurntoSoundDirectory, built from the saved
                    // choice at the moment the item is created.
                    item.GetComponent<NotifySoundEntry>().Init(TurntoSoundDirectory());
                }
            }
            // Resets the content to the top and reloads item data on every opening.
            g_Content.GetComponent<RectTransform>().anchoredPosition = new Vector2(0, 0);
            scroll.ReloadAllItemData();
        }
    }

    /// <summary>
    /// Marks the entry whose index equals the saved "NotifySound" value, which defaults to 0 when
    /// nothing is saved. A saved index past the end of the list leaves every entry unselected.
    /// </summary>
    private List<SoundDirectory> TurntoSoundDirectory()
    {
        int selectednum = PlayerPrefs.GetInt("NotifySound", 0);
        List<SoundDirectory> allsounddirlist = new List<SoundDirectory>();
        for (int i = 0; i < Notifysoundlist.Count; i++)
        {
            bool isselected = (i == selectednum) ? true : false;
            SoundDirectory sounddir = new SoundDirectory(Notifysoundlist[i], isselected);
            allsounddirlist.Add(sounddir);
        }
        return allsounddirlist;
    }

    /// <summary>
    /// Copies global state onto each Open/Close pair; in every pair exactly one image is shown.
    /// </summary>
    public void Setting_All_Switch()
    {
        m_MusicOpen.SetActive(AudioManager.instance.EnableBGM);
        m_MusicClose.SetActive(!AudioManager.instance.EnableBGM);
        m_SoundOpen.SetActive(AudioManager.instance.EnableSound);
        m_SoundClose.SetActive(!AudioManager.instance.EnableSound);
        m_ChatNotifyOpen.SetActive(ChatWindow.ChatSound);
        m_ChatNotifyClose.SetActive(!ChatWindow.ChatSound);
        m_ChatRemindOpen.SetActive(RemindChatWindow.IsChatRemind);
        m_ChatRemindClose.SetActive(!RemindChatWindow.IsChatRemind);
    }

    /// <summary>
    /// Maps the choice to a lobby BGM, and any unlisted value falls back to LOOP.
    /// CurrentBackgroundMusic and the button label update even during a game, but the music only
    /// changes outside one.
    /// </summary>
    public void SetMusic(SystemMusic sMusic)
    {
        BGM music;
        switch (sMusic)
        {
            case SystemMusic.MU01:
                CurrentBackgroundMusic = SystemMusic.MU01;
                music = BGM.Play_event_LobbyMU01;
                break;
            case SystemMusic.MU02:
                CurrentBackgroundMusic = SystemMusic.MU02;
                music = BGM.Play_event_LobbyMU02;
                break;
            case SystemMusic.MU03:
                CurrentBackgroundMusic = SystemMusic.MU03;
                music = BGM.Play_event_LobbyMU03;
                break;
            case SystemMusic.RANDOM:
                CurrentBackgroundMusic = SystemMusic.RANDOM;
                music = BGM.Lobby_MU_Random;
                break;
            case SystemMusic.LOOP:
                CurrentBackgroundMusic = SystemMusic.LOOP;
                music = BGM.Lobby_MU_Circle;
                break;
            default:
                CurrentBackgroundMusic = SystemMusic.LOOP;
                music = BGM.Lobby_MU_Circle;
                break;
        }
        // The label's string-table ID comes from the SystemMusic value's StringValue; if parsing
        // fails, ID 0 is looked up.
        string stringID = CommonFunc.GetStringValue(sMusic);
        int intID = 0;
        int.TryParse(stringID, out intID);
        m_textSelectMusicBtn.text = StringTable_AMFConfig.instance.GetString(intID);
        if (!GameManager.instance.IsInGame())
            AudioManager.instance.BGM_Change(music, 0.4f);
    }

    /// <summary>
    /// Trial accounts get a character button that neither responds nor catches raycasts. Both are
    /// set back to true otherwise, because the same window object is shown again later.
    /// </summary>
    private void CheckTrial()
    {
        if (User.instance.trialAccount)
        {
            m_CharacterBtn.GetComponent<Button>().interactable = false;
            m_CharacterBtn.GetComponent<Image>().raycastTarget = false;
        }
        else
        {
            m_CharacterBtn.GetComponent<Button>().interactable = true;
            m_CharacterBtn.GetComponent<Image>().raycastTarget = true;
        }
    }

    /// <summary>
    /// The same handler sits on both the Open and Close images, so either click flips the flag and
    /// then redraws the pair.
    /// </summary>
    private void Music_Control(object obj)
    {
        AudioManager.instance.EnableBGM = !AudioManager.instance.EnableBGM;
        m_MusicOpen.SetActive(AudioManager.instance.EnableBGM);
        m_MusicClose.SetActive(!AudioManager.instance.EnableBGM);
    }

    private void Sound_Control(object obj)
    {
        AudioManager.instance.EnableSound = !AudioManager.instance.EnableSound;
        m_SoundOpen.SetActive(AudioManager.instance.EnableSound);
        m_SoundClose.SetActive(!AudioManager.instance.EnableSound);
    }

    private void Chat_Control(object obj)
    {
        ChatWindow.ChatSound = !ChatWindow.ChatSound;
        m_ChatNotifyOpen.SetActive(ChatWindow.ChatSound);
        m_ChatNotifyClose.SetActive(!ChatWindow.ChatSound);
    }

    private void ScreenSize_Control(object obj)
    {
        //切換至全螢幕
        User.instance.Setting_ScreenSize(true);

        m_FullScreenOpen.SetActive(User.instance.SystemEvent_FullScreen);
        m_FullScreenClose.SetActive(!User.instance.SystemEvent_FullScreen);
    }

    /// <summary>
    /// Runs only after the player confirms the character-switch box: it disconnects the socket for
    /// the character list and resets HotKeyManager.MsgEsc.
    /// </summary>
    private void CharacterClickOK(object obj)
    {
        MessageHandler.instance.SockerDisconnect_For_CharacterList();
        HotKeyManager.MsgEsc = false;
    }

    /// <summary>
    /// Hides the sound picker if it is showing and removes itself from the ESC list, so one ESC
    /// press closes it once.
    /// </summary>
    void MessageBoxEsc()
    {
        if (m_SelectNotifySoundWindow.gameObject.activeSelf)
        {
            m_SelectNotifySoundWindow.gameObject.SetActive(false);
        }

        HotKeyManager.Escmanger.Remove(MessageBoxEsc);
    }

    void RemoveMessageEsc(object obj)
    {
        MessageBoxEsc();
        HotKeyManager.Escmanger.Remove(MessageBoxEsc);
    }

    /// <summary>
    /// 人物選擇
    /// </summary>
    /// <param name="obj"></param>
    private void CharacterList(object obj)
    {
        // Shows a yes/no box; only its OK choice reaches CharacterClickOK.
        MessageBoxUI tipBox = UIManager.instance.GetUI<MessageBoxUI>();
        tipBox.ShowLobbyWindow(StringTable_AMFConfig.instance.GetString(1901029), MessageBoxType.BOX_YES_NO, null, CharacterClickOK);
    }

    private void Logout_Event(object obj)
    {
        string LogoutTitle = StringTable_AMFConfig.instance.GetString(21603);

        MessageBoxUI tipBox = UIManager.instance.GetUI<MessageBoxUI>();
        tipBox.ShowLobbyWindow(LogoutTitle, MessageBoxType.BOX_YES_NO, null, Logout_Event_ClickOKBtnCB);
    }

    /// <summary>
    /// Runs after the logout is confirmed: Facebook logout, then a socket disconnect with a reason
    /// string of this class name, a colon and the integer of ChangeReason.UserRequestInterupt.
    /// After that every ESC handler and game hot key is cleared.
    /// </summary>
    private void Logout_Event_ClickOKBtnCB(object obj)
    {
        Debuger.Log("Only PC platform will clean login data.");
        FacebookController.Instance.CallFBLogout();

        MessageHandler.instance.SocketDisconnect_Form_EverySTAGE(string.Format("{0}:{1}", GetType().Name, (int)ChangeReason.UserRequestInterupt), ChangeStageParamater.Value.NONE);
        HotKeyManager.Escmanger.Clear();
        HotKeyManager.ClearGameHotKey();
    }

    /// <summary>
    /// Turning reminders off also calls ResetUI on RemindChatWindow; turning them on only swaps the
    /// images.
    /// </summary>
    private void SetChatRemind(object obj)
    {
        RemindChatWindow.IsChatRemind = !RemindChatWindow.IsChatRemind;
        m_ChatRemindOpen.SetActive(RemindChatWindow.IsChatRemind);
        m_ChatRemindClose.SetActive(!RemindChatWindow.IsChatRemind);
        if (!RemindChatWindow.IsChatRemind)
            UIManager.instance.GetUI<RemindChatWindow>().ResetUI();
    }

    /// <summary>
    /// Reports every event as handled without acting on it.
    /// </summary>
    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }
}
