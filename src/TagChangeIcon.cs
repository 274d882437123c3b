/*
 * Switches a tab between focused and unfocused looks.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagChangeIcon : MonoBehaviour {
    public Image m_Image;
    public Text m_Text;
    public Sprite[] m_sprites = new Sprite[2]; //0 Focus,1 Unfocus
    
    /// <summary>
    /// Focused uses sprite 0 with black text; unfocused uses sprite 1 with grey text at 0.7.
    /// </summary>
    public void SetTage(bool IsFocus)
    {
        if (IsFocus)
        {
            m_Image.sprite = m_sprites[0];
            m_Text.color = new Color(0.0f, 0.0f, 0.0f, 1.0f);
        }
        else
        {
            m_Image.sprite = m_sprites[1];
            m_Text.color = new Color(0.7f, 0.7f, 0.7f, 1.0f);
        }
    }
}
