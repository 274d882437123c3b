/*
 * Each frame while m_Target_UI is active, moves m_Target_Scrollbar by half the mouse wheel axis,
 * so a reading of 0.2 adds 0.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScrollbarControl : MonoBehaviour {

    public GameObject m_Target_UI;

    public Scrollbar m_Target_Scrollbar;

    void Update()
    {
        if (m_Target_UI.activeSelf)
        {
            m_Target_Scrollbar.value += Input.GetAxis("Mouse ScrollWheel") * 0.5f;
        }
    }
}
