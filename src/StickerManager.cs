using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The stickers that chat offers, by theme, and the sticker pages of one chat room. A line names a
/// sticker as "[file name]"; its image is Resources/Sticker/&lt;theme&gt;/&lt;file name&gt;, and a
/// theme's tab shows &lt;theme&gt;_theme. Init puts a tab for the stickers sent last and one for each
/// theme into the room's theme list; a tab fills the room's sticker page, and picking a sticker
/// shows it in the chat window's preview, where a second pick sends it.
/// </summary>
public class StickerManager : MonoBehaviour
{
    public enum Stickertheme
    {
        Basic,
        Animal,
    }

    private const string SpritePath = "Sticker/";
    private const int StickerCountPerTheme = 8;

    private static List<Sticker> s_Stickers;

    private ChatRoomUI m_ChatRoom;
    private bool m_isInit;

    private static List<Sticker> Stickers
    {
        get
        {
            if (s_Stickers == null)
            {
                s_Stickers = new List<Sticker>();
                foreach (Stickertheme theme in Enum.GetValues(typeof(Stickertheme)))
                {
                    Sticker sticker = new Sticker(theme, Sticker.stickertype.Normal);
                    for (int i = 1; i <= StickerCountPerTheme; i++)
                    {
                        sticker.filename.Add(string.Format("{0}_{1:00}", theme.ToString().ToLowerInvariant(), i));
                    }
                    s_Stickers.Add(sticker);
                }
            }
            return s_Stickers;
        }
    }

    /// <summary>
    /// Whether the line is one sticker, "[file name]" of a known sticker.
    /// </summary>
    public static bool IsSticker(string msg)
    {
        return FindSticker(FileName(msg)) != null;
    }

    /// <summary>
    /// The image of the sticker that the line names, or null when it names none.
    /// </summary>
    public static Sprite LoadSpriteByMessage(string msg)
    {
        string fileName = FileName(msg);
        Sticker sticker = FindSticker(fileName);
        return sticker != null ? LoadSprite(sticker.theme, fileName) : null;
    }

    private static string FileName(string msg)
    {
        if (string.IsNullOrEmpty(msg) || msg.Length < 3 || msg[0] != '[' || msg[msg.Length - 1] != ']')
        {
            return null;
        }
        return msg.Substring(1, msg.Length - 2);
    }

    private static Sticker FindSticker(string fileName)
    {
        if (fileName == null)
        {
            return null;
        }
        return Stickers.Find(sticker => sticker.filename.Contains(fileName));
    }

    private static Sprite LoadSprite(Stickertheme theme, string fileName)
    {
        return Resources.Load<Sprite>(SpritePath + theme.ToString() + "/" + fileName);
    }

    /// <summary>
    /// Puts the sticker tabs into the theme list of the chat room that this belongs to; once.
    /// </summary>
    public void Init()
    {
        if (m_isInit)
        {
            return;
        }
        m_isInit = true;

        for (Transform t = transform; t != null && m_ChatRoom == null; t = t.parent)
        {
            ChatRoomUI[] rooms = t.GetComponents<ChatRoomUI>();
            if (rooms.Length > 0)
            {
                m_ChatRoom = rooms[0];
            }
        }
        if (m_ChatRoom == null)
        {
            return;
        }

        Transform themeList = m_ChatRoom.transform.Find("InputContainer/StickerThemeList/Scroll View/Viewport/StickerThemeListContent");
        AddTab(themeList, "History", null, delegate { ShowStickers(ChatWindow.LoadStickerHistory()); });
        foreach (Sticker sticker in Stickers)
        {
            Sticker themeStickers = sticker;
            Sprite icon = LoadSprite(sticker.theme, sticker.theme.ToString().ToLowerInvariant() + "_theme");
            AddTab(themeList, sticker.theme.ToString(), icon, delegate { ShowStickers(themeStickers.filename); });
        }
    }

    private void AddTab(Transform themeList, string tabName, Sprite icon, EventTriggerListener.VoidDelegate onClick)
    {
        GameObject tab = new GameObject(tabName, typeof(RectTransform));
        tab.transform.SetParent(themeList, false);
        tab.AddComponent<Image>().sprite = icon;
        EventTriggerListener.Get(tab).onClick += onClick;
        ButtonEffectSoundListener.SetButtonSound(tab, EffectSound.UI_Pick, EffectSound.None);
    }

    /// <summary>
    /// Shows the sticker page with these stickers in place of the room's other input pages.
    /// </summary>
    private void ShowStickers(List<string> fileNames)
    {
        Transform input = m_ChatRoom.transform.Find("InputContainer");
        Transform emoticons = input.Find("AllEmoticonContainer");
        if (emoticons != null)
        {
            emoticons.gameObject.SetActive(false);
        }
        Transform redMoney = input.Find("RedMoneyPage");
        if (redMoney != null)
        {
            redMoney.gameObject.SetActive(false);
        }

        GameObject page = m_ChatRoom.StickerImageContainer;
        page.SetActive(true);
        for (int i = page.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(page.transform.GetChild(i).gameObject);
        }

        foreach (string fileName in fileNames)
        {
            Sticker sticker = FindSticker(fileName);
            if (sticker == null)
            {
                continue;
            }
            string stickerName = fileName;
            Sprite sprite = LoadSprite(sticker.theme, fileName);
            GameObject item = new GameObject(stickerName, typeof(RectTransform));
            item.transform.SetParent(page.transform, false);
            item.AddComponent<Image>().sprite = sprite;
            EventTriggerListener.Get(item).onClick += delegate
            {
                UIManager.instance.GetUI<ChatWindow>().SetPreviewImage(sprite, stickerName, m_ChatRoom.m_ChatRoomType);
            };
            ButtonEffectSoundListener.SetButtonSound(item, EffectSound.UI_Pick, EffectSound.None);
        }
    }
}
