using UnityEngine;

/// <summary>
/// The blurred backdrop of a bonus screen: when the screen shows, the backdrop moves under it, right
/// behind it in drawing order, and it goes away when the screen closes.
/// </summary>
public class UIBlurBG : MonoBehaviour
{
    private GameObject m_Target;

    public void OnBounsUIShow(GameObject ui)
    {
        m_Target = ui;
        transform.SetParent(ui.transform.parent, false);
        transform.SetSiblingIndex(ui.transform.GetSiblingIndex());
        gameObject.SetActive(true);
    }

    private void Update()
    {
        if (m_Target == null || !m_Target.activeInHierarchy)
        {
            m_Target = null;
            gameObject.SetActive(false);
        }
    }
}
