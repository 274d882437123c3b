/*
 * Show fires the animator's ShowAllLine trigger for this symbol.
 */
using UnityEngine;
using UnityEngine.UI;

public class Warship_SymbolAnim : MonoBehaviour
{
    public Animator m_animator;
    public void Show()
    {
        m_animator.SetTrigger("ShowAllLine");
    }
}
