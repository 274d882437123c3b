/*
 * Draws one chip stack from a head and a body image. SetNum stores the count and derives both the
 * body fill and the head height from it. Colour kind, shadow and sprites are set separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class Bacr_ChipControl : MonoBehaviour
{
    public Image head;
    public Image body;
    public Image shadow;
    private byte Num;
    public byte SelfPos;
    private byte Kind;
    public float Local_x;
    public float Local_y;
    private bool ignoreUpdate = false;
    public byte ColorKind { get { return Kind; } set { Kind = value; } }
    public byte GetNum()
    {
        return Num;
    }
    /// <summary>
    /// Both visuals grow linearly with num. For example, num 5 gives fill 0.2 + 0.275 = 0.475 and
    /// head y of -31 + 35 = 4.
    /// </summary>
    public void SetNum(byte num)
    {       
        Num = num;
        body.fillAmount = 0.2f + 0.055f * num; //20~75:(55)(15~17:x.x%) 約18度
        head.transform.localPosition = new Vector3(0, (-31) + 7 * num, 0); 
    }
    public void SetShadow(bool toggle)
    {
        shadow.enabled = toggle;
    }
    public void SetSprite(Sprite s_head, Sprite s_body)
    {
        head.sprite = s_head;
        body.sprite = s_body;
    }
}
