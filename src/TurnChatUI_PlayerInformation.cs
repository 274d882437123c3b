/*
 * Moves this panel and its Mask child between the placement captured by Init, used for landscape,
 * and fixed portrait values. While enabled, it keeps an escape handler registered with
 * HotKeyManager.Escmanger that hides the panel.
 */
using System.Collections.Generic;
using UnityEngine;

public class TurnChatUI_PlayerInformation : TurnChatUI
{
    private GameObject m_Mask;

    private bool m_isInit = false;
    
    private Vector3 m_Info_Pos_Ori = new Vector3(), m_Info_Pos_Por = new Vector3(68, -110);
    private Vector3 m_Mask_Pos_Ori = new Vector3(), m_Mask_Pos_Por = new Vector3(-1068, -167);
    private Vector2 m_Mask_Size_Ori = new Vector2(), m_Mask_Size_Por = new Vector2(720,1280);

    // Use this for initialization
    override public void Init()
    {
        if (m_isInit == false)
        {
            m_isInit = true;

            m_Mask = transform.Find("Mask").gameObject;

            // Captures this object's own position, not a child's, so Set_Portrait moves the whole
            // panel to (68, -110, 0).
            m_Info_Pos_Ori = transform.localPosition;
            m_Mask_Pos_Ori = m_Mask.transform.localPosition;
            m_Mask_Size_Ori = m_Mask.GetComponent<RectTransform>().sizeDelta;
        }
    }

    override public void SetTurnType(MobileTurnType type)
    {
        switch (type)
        {
            case MobileTurnType.LANDSCAPE:
                Set_Landscape();
                break;
            case MobileTurnType.PORTRAIT:
                Set_Portrait();
                break;
        }
    }

    private void Set_Landscape()
    {
        transform.localPosition = m_Info_Pos_Ori;
        m_Mask.transform.localPosition = m_Mask_Pos_Ori;
        m_Mask.GetComponent<RectTransform>().sizeDelta = m_Mask_Size_Ori;
    }

    private void Set_Portrait()
    {
        transform.localPosition = m_Info_Pos_Por;
        m_Mask.transform.localPosition = m_Mask_Pos_Por;
        m_Mask.GetComponent<RectTransform>().sizeDelta = m_Mask_Size_Por;
    }

    /// <summary>
    /// Deactivating the object triggers Unity's OnDisable, which removes this same handler, so one
    /// escape both hides the panel and unregisters it.
    /// </summary>
    void esc()
    {
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// The handler is added on each enable and removed on each disable, so registration follows the
    /// panel's active state.
    /// </summary>
    void OnEnable()
    {
        HotKeyManager.Escmanger.Add(esc);
    }

    void OnDisable()
    {
        HotKeyManager.Escmanger.Remove(esc);
    }
}
