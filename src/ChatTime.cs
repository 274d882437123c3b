/*
 * Fills one chat row's header: ChangeTimeText shows the send time as hours and minutes,
 * ChangeFacephoto sets the avatar, and a click on the avatar object asks the chat window to look
 * up the player named in NameText.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using System;

public class ChatTime : MonoBehaviour {
    public Text ChatTimeText;
    public Image ChatImage_Facephoto;
    public Text NameText;
    public GameObject Facephoto_GO;
    public int index;
	// Use this for initialization
	void Start () {
        // Rows without an avatar object get no click handler.
        if (Facephoto_GO != null)
        {
            EventTriggerListener.Get(Facephoto_GO).onClick += this.Show_PlayerInformation;
        }
	}
    private void Show_PlayerInformation(object obj)
    {
        UIManager.instance.GetUI<ChatWindow>().Search_Player_GetInformation(User.NickNamePure(NameText.text));
    }

    public void ChangeTimeText(long sendTime) 
    {
        DateTime dateTime_servertime = TimerManager.instance.transDateTime(sendTime,LoginConfig.localTimeZone,10000);
        ChatTimeText.text = dateTime_servertime.ToString("HH:mm");

    }

    public void ChangeFacephoto(string a_facephoto)
    {
        // A null or empty avatar name keeps the current sprite.
        if (string.IsNullOrEmpty(a_facephoto))
        {
            return;
        }

        ChatImage_Facephoto.sprite = User.instance.Get_Sprite_Facephoto(a_facephoto);
    }
    
}
