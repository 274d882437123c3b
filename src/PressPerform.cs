/*
 * Gives a UI object press feedback: on pointer down it shrinks to 95% size, and on release it
 * returns to full size.
 */
using UnityEngine;
using DG.Tweening;
public class PressPerform : MonoBehaviour {
    private float m_speed = 0.1f;
    private Vector3 m_PressScale = new Vector3(0.95f, 0.95f);
    // Use this for initialization
    void Start () {
        EventTriggerListener.Get(this.gameObject).onDown += Down;
        EventTriggerListener.Get(this.gameObject).onUp += Up;
    }
    void Down(object obj){
        // Tweens from the current scale to 0.95 over m_speed (0.1 s) at a constant rate.
        Tween t = transform.DOScale(m_PressScale, m_speed);
        t.SetEase(Ease.Linear);
    }
    void Up(object obj) {
        Tween t = transform.DOScale(Vector3.one, m_speed);
        t.SetEase(Ease.Linear);
    }
}
