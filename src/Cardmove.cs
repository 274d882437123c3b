using System;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One card on the Quanotra table. A click draws it; it turns over to show its prize and can be
/// sent back (turned face down) once it has finished turning.
/// </summary>
public class Cardmove : MonoBehaviour
{
    public QuanotraController m_Controller;
    public GameObject m_Front;
    public GameObject m_Back;
    public float flipTime = 0.4f;

    private bool isOpen = false;
    private bool isCanBack = false;

    public bool getisCanBack
    {
        get { return isCanBack; }
    }

    /// <summary>
    /// The card's button: a card that is already turned over is not drawn again.
    /// </summary>
    public void Click()
    {
        if (isOpen)
        {
            return;
        }
        m_Controller.DrawCard(this);
    }

    /// <summary>
    /// Turns the card face up; onOpen runs once it lies open.
    /// </summary>
    public void CardOpen(Action onOpen)
    {
        isOpen = true;
        Flip(true, () =>
        {
            isCanBack = true;
            if (onOpen != null)
            {
                onOpen();
            }
        });
    }

    /// <summary>
    /// Turns the card face down again.
    /// </summary>
    public void CardBack()
    {
        isCanBack = false;
        Flip(false, () =>
        {
            isOpen = false;
        });
    }

    /// <summary>
    /// Narrows the card to nothing, swaps its side, and widens it again.
    /// </summary>
    private void Flip(bool faceUp, Action onEnd)
    {
        transform.DOKill();
        transform.DOScale(new Vector3(0f, 1f, 1f), flipTime / 2f).OnComplete(() =>
        {
            m_Front.SetActive(faceUp);
            m_Back.SetActive(!faceUp);
            transform.DOScale(Vector3.one, flipTime / 2f).OnComplete(() => onEnd());
        });
    }
}
