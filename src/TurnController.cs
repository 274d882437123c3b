using System;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// The daily wheel: a wheel of slots, one text each, that the player spins with a swipe or the spin
/// button. The slot that the wheel lands on is given beforehand (SetDragResult). A swipe that is
/// too short or too slow only reports the lack of power. A spin sends the spin request at once and
/// reports the landing when the wheel stops; SetSkipDragResult shows the landed wheel without a
/// spin.
/// </summary>
public class TurnController : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    /// <summary>
    /// The frame lit around the slot that the wheel landed on.
    /// </summary>
    public GameObject FrameLightObj;

    /// <summary>
    /// The wheel that turns, with one text per slot in slot order, clockwise from the pointer.
    /// </summary>
    [SerializeField]
    private Transform m_Wheel;

    [SerializeField]
    private Text[] m_SlotTexts = new Text[0];

    /// <summary>
    /// The swipe speed (units a second) that a spin needs.
    /// </summary>
    [SerializeField]
    private float m_MinDragPower = 600f;

    /// <summary>
    /// The full turns before the wheel comes to its slot, and the time of the whole spin.
    /// </summary>
    [SerializeField]
    private int m_SpinRounds = 5;

    [SerializeField]
    private float m_SpinTime = 4f;

    private Action m_OnNotEnoughPower;
    private Action m_OnLanded;
    private Action m_OnSendSpin;
    private int m_SlotCount = 1;
    private int m_ResultIndex;
    private bool m_CanSpin;
    private float m_Angle;
    private Vector2 m_DragStart;
    private float m_DragStartTime;

    /// <summary>
    /// notEnoughPower runs on a weak swipe, landed when the wheel has stopped on its slot, and
    /// sendSpin as a spin starts.
    /// </summary>
    public void Init(Action notEnoughPower, Action landed, Action sendSpin)
    {
        m_OnNotEnoughPower = notEnoughPower;
        m_OnLanded = landed;
        m_OnSendSpin = sendSpin;
        m_CanSpin = false;
    }

    public void SetTextS(List<string> texts)
    {
        m_SlotCount = Math.Max(1, texts.Count);
        for (int i = 0; i < m_SlotTexts.Length; i++)
        {
            m_SlotTexts[i].text = i < texts.Count ? texts[i] : string.Empty;
        }
    }

    /// <summary>
    /// The slot that the next spin lands on; the wheel can be spun from now on.
    /// </summary>
    public void SetDragResult(int index)
    {
        m_ResultIndex = index;
        SetAngle(0f);
        m_CanSpin = true;
    }

    /// <summary>
    /// Shows the wheel already stopped on the slot, with no spin.
    /// </summary>
    public void SetSkipDragResult(int index)
    {
        m_ResultIndex = index;
        m_CanSpin = false;
        SetAngle(SlotAngle(index));
    }

    /// <summary>
    /// The spin button: a spin at full power.
    /// </summary>
    public void TouchToDefultSpin()
    {
        Spin();
    }

    public void OnBeginDrag(PointerEventData eventData)
    {
        m_DragStart = eventData.position;
        m_DragStartTime = Time.realtimeSinceStartup;
    }

    public void OnDrag(PointerEventData eventData)
    {
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (!m_CanSpin)
        {
            return;
        }
        float time = Mathf.Max(Time.realtimeSinceStartup - m_DragStartTime, 0.01f);
        Vector2 swipe = eventData.position - m_DragStart;
        float power = (float)Math.Sqrt(swipe.x * swipe.x + swipe.y * swipe.y) / time;
        if (power < m_MinDragPower)
        {
            if (m_OnNotEnoughPower != null)
            {
                m_OnNotEnoughPower();
            }
            return;
        }
        Spin();
    }

    /// <summary>
    /// Turns the wheel clockwise by the full turns and on to the result slot, slowing at the end.
    /// </summary>
    private void Spin()
    {
        if (!m_CanSpin)
        {
            return;
        }
        m_CanSpin = false;
        if (m_OnSendSpin != null)
        {
            m_OnSendSpin();
        }

        float start = m_Angle % 360f;
        float end = 360f * m_SpinRounds + SlotAngle(m_ResultIndex);
        SetAngle(start);
        DOTween.To(() => m_Angle, SetAngle, end, m_SpinTime).SetEase(Ease.OutCubic).OnComplete(() =>
        {
            if (m_OnLanded != null)
            {
                m_OnLanded();
            }
        });
    }

    /// <summary>
    /// The turn that brings a slot under the pointer: slot 0 sits there unturned.
    /// </summary>
    private float SlotAngle(int index)
    {
        return 360f * index / m_SlotCount;
    }

    private void SetAngle(float angle)
    {
        m_Angle = angle;
        m_Wheel.localRotation = Quaternion.Euler(0f, 0f, angle);
    }
}
