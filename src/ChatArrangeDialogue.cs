/*
 * Lays out one chat row in the UI: given the row's RectTransform and a message, it finds the
 * bubble's child elements by path, chooses text or sticker mode, and resizes the bubble and the
 * row to fit the content. Arrange_Setting must run first, because it stores the message, the child
 * references and the sticker sprite in fields that SetChatLayout then reads. Text content is
 * measured by the text element's preferred size, while a sticker is shown at native size and the
 * image is measured instead. Server and private-chat rows also size a name label and place the
 * time to the right of the bubble, while Client rows place the time and read marker at negative x.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Text;

public class ChatArrangeDialogue : MonoBehaviour {
	RectTransform m_chatObj;
	string m_name;
	chatType m_type;
	float m_how_width;
	float m_how_height;
    ChatMessageType m_msgtype;

	RectTransform BubbleRect;
	RectTransform textRect;
	RectTransform timeRect;
	RectTransform readRect;
    RectTransform imageRect;
    RectTransform nameRect;

    //原始消息
    ChatMsg m_ChatMsg;
    EmoticonText m_EmoticonText;
    Sprite m_sticker;

    StringBuilder m_sb = new StringBuilder();
	
    /// <summary>
    /// Any msgtype other than Sticker is stored as Text. nameRect is looked up only for Server and
    /// ServerChat_PrivateChat, which are the only types whose layout uses it.
    /// </summary>
    public void Arrange_Setting ( RectTransform chatObj, ChatMsg msg, chatType type, ChatMessageType msgtype = ChatMessageType.Text)
    {
		m_chatObj = chatObj;
        m_name = msg.UseName;
        m_type = type;
        m_ChatMsg = msg;

		BubbleRect = chatObj.Find ("Bubble") as RectTransform;
		textRect = chatObj.Find ("Bubble/Text") as RectTransform;
		timeRect = chatObj.Find ("Bubble/Time") as RectTransform;
		readRect = chatObj.Find ("Bubble/Read") as RectTransform;
        imageRect = chatObj.Find("Bubble/Image") as RectTransform;

        if (type == chatType.Server || type == chatType.ServerChat_PrivateChat)
			nameRect = chatObj.Find ("Name") as RectTransform;

        if (msgtype == ChatMessageType.Sticker)
        {
            m_msgtype = ChatMessageType.Sticker;
        }
        else
        {
            m_msgtype = ChatMessageType.Text;
        }
        
        if (m_msgtype == ChatMessageType.Sticker)
        {
            // The sprite is resolved from the message content before layout, because SetChatLayout
            // assigns it to the bubble's image.
            m_sticker = StickerManager.LoadSpriteByMessage(msg.Content);
        }
        
        m_EmoticonText = chatObj.Find("Bubble/Text").GetComponent<EmoticonText>();

        m_sb.Append(msg.Content);

        SetChatLayout (m_chatObj,m_name,m_type);
    }

    void SetChatLayout(RectTransform chatObj, string name, chatType type)
    {
		if (chatObj != null) {
            // The measured content width is clamped to this value, while the measured height is
            // used as it is.
            float bubbleMaxWidth = 500;

            // 內距
            float sidePadding = 25;
			float paddingLeft = 54; // 左邊的內距 (調整字離左邊邊緣的距離)
			float paddingTop = 40; // 上面的內距
            float textWidth=0, textHeight=0;

            if (m_msgtype == ChatMessageType.Text)
            {
                if (imageRect.gameObject.activeSelf)
                    imageRect.gameObject.SetActive(false);

                if (!textRect.gameObject.activeSelf)
                    textRect.gameObject.SetActive(true);

				textWidth = LayoutUtility.GetPreferredWidth(textRect); // 用此 API 取得文字長度
                textHeight = LayoutUtility.GetPreferredHeight(textRect);
            }
            //貼圖
            else if (m_msgtype == ChatMessageType.Sticker)
            {
                imageRect.GetComponent<Image>().sprite = m_sticker;
                imageRect.GetComponent<Image>().SetNativeSize();
                
                if (!imageRect.gameObject.activeSelf)
                    imageRect.gameObject.SetActive(true);

                if (textRect.gameObject.activeInHierarchy)
                    textRect.gameObject.SetActive(false);

                // Measurement runs after SetNativeSize, so the size comes from the sticker's
                // sprite and not the hidden text.
                textWidth = LayoutUtility.GetPreferredWidth(imageRect);
                textHeight = LayoutUtility.GetPreferredHeight(imageRect);
            }

			if(type == chatType.Server || type == chatType.ServerChat_PrivateChat)
			{
				// 名稱 (用 RT 的 Rect 取得寬度大小 ，即自動調整適合名稱的寬度(讓聊天氣泡自動換行))
	            nameRect.GetComponent<Text>().text = User.NickNameFormat ( name , "#83e0f1" , 16);
				// The name label's width is set to its preferred width for the formatted nickname,
				// and its height is kept.
				float nameWidth = LayoutUtility.GetPreferredWidth (nameRect);
				nameRect.sizeDelta = new Vector2 (nameWidth,nameRect.sizeDelta.y);
			}

            // 聊天氣泡高
            float bubbleHeight = textHeight + paddingTop;

            float lineHeight = 0;

            // 設定容器集泡和時間的位置
            if (type == chatType.Server || type == chatType.ServerChat_PrivateChat)
            {
                // 聊天氣泡寬
                textRect.sizeDelta = new Vector2 (Mathf.Min (textWidth, bubbleMaxWidth), textHeight); // textWidth/textHeight為 文字長度
                // Example: a content width of 620 is clamped to 500, which gives a bubble width of
                // 554.
                float bubbleWidth = textRect.sizeDelta.x + paddingLeft;

                // 聊天氣泡 寬高
                BubbleRect.sizeDelta = new Vector2(bubbleWidth, bubbleHeight);

                // 每行的高度
                lineHeight = bubbleHeight;

                // Private-chat rows get 20 units of extra row height and other server rows get 35,
                // so a bubble of 100 gives 120 or 135.
                if(type==chatType.ServerChat_PrivateChat)
                {
                    chatObj.GetComponent<LayoutElement>().preferredHeight = lineHeight + 20;
                    chatObj.GetComponent<LayoutElement>().minHeight = lineHeight + 20;
                }else
                {
                    chatObj.GetComponent<LayoutElement>().preferredHeight = lineHeight + 35;
                    chatObj.GetComponent<LayoutElement>().minHeight = lineHeight + 35;
                }

                // This reads rect.width after the sizeDelta assignment, so the time sits 10 units
                // beyond the bubble's new width.
                timeRect.localPosition = new Vector3(BubbleRect.rect.width + 10, timeRect.localPosition.y, timeRect.localPosition.z);
            }
            // Client則在左側
            else if (type == chatType.Client)
            {
				textRect.sizeDelta = new Vector2 (Mathf.Min (textWidth, bubbleMaxWidth), textHeight);
                int bubbleWidth_int;
                int bubbleHeight_int;
                
                // 聊天氣泡 寬高
                bubbleWidth_int = (int)(textRect.sizeDelta.x + paddingLeft);
                bubbleHeight_int = (int)(bubbleHeight);

                // 設定氣泡寬高
                BubbleRect.sizeDelta = new Vector2(bubbleWidth_int, bubbleHeight_int);

                chatObj.GetComponent<LayoutElement>().preferredHeight = bubbleHeight_int+5;
                chatObj.GetComponent<LayoutElement>().minHeight = bubbleHeight_int + 5;

                // The time is mirrored to -(width) - 10, and the read marker shares its x and sits
                // sidePadding (25) above it.
                timeRect.localPosition = new Vector3(BubbleRect.rect.width*-1 - 10, timeRect.localPosition.y, timeRect.localPosition.z);
				readRect.localPosition = new Vector3( timeRect.localPosition.x , timeRect.localPosition.y + sidePadding , timeRect.localPosition.z);
            }
        }
    }
}
