/*
 * Shows a symbol effect at a stage. Stage 0 hides the object, and stages 1 to 3 show it and set
 * the animator's stage integer. Any other value shows it without touching the animator.
 */
using UnityEngine;
using UnityEngine.UI;

public class Warship_symbolEffect : MonoBehaviour
{
    public Animator m_Animator;
    public Image m_Mask;
    public void setEffectStage(int stage)
    {
        if (stage == 0)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
        }
        switch (stage)
        {
            case 0:
                break;
            case 1:
                m_Animator.SetInteger("stage", 1);
                break;
            case 2:
                m_Animator.SetInteger("stage", 2);
                break;
            case 3:
                m_Animator.SetInteger("stage", 3);
                break;
        }
    }
}
