/*
 * Sizes a system-message chat row to its text: Awake caches the child text and background, and
 * ChangeContent resizes both from the text's preferred size.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
public class ChatSystemMessage : MonoBehaviour
{
    private Text m_Content;
    private GameObject m_BG;
    private void Awake()
    {
        m_Content = transform.Find("Context").GetComponent<Text>();
        m_BG = transform.Find("BG").gameObject;
    }
    public void ChangeContent(string text)
    {
        m_Content.text = text;
        float m_Content_width = LayoutUtility.GetPreferredWidth(m_Content.GetComponent<RectTransform>());
        float m_Content_height = LayoutUtility.GetPreferredHeight(m_Content.GetComponent<RectTransform>());
        // Pads the background by 30 wide and 15 tall, so 200x40 text gives 230x55.
        m_BG.GetComponent<RectTransform>().sizeDelta = new Vector2(m_Content_width + Mathf.FloorToInt(30), m_Content_height + Mathf.FloorToInt(15));
        // Row min and preferred height add 12 more, so 40-high text gives 67.
        GetComponent<LayoutElement>().preferredHeight = Mathf.FloorToInt(m_Content_height + 15 + 12);
        GetComponent<LayoutElement>().minHeight = Mathf.FloorToInt(m_Content_height + 15 + 12);
    }
}
