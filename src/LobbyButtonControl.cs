/*
 * Ties a button's click to an animator and to a temporary lock. A click plays "Normal" and makes
 * the button non-interactable. Each frame, the button is made interactable again once either mouse
 * axis reading differs from the values stored when "Pressed" last played.
 */
using UnityEngine;

using Sirenix.Serialization;






using DG.Tweening;


using UnityEngine.UI;



/// <summary>

/// Lobby Button Controll

/// </summary>

public class LobbyButtonControl : MonoBehaviour
{
    [SerializeField]
    public Animator AffectTarget; //動畫節點
    public Button buttonComponent; //按鈕元件
    private float mousex;
    private float mousey;
    // Use this for initialization

    void Start()
    {
        if (buttonComponent != null)
        {
            // Registered only when a button is assigned; without one the button is never locked or
            // unlocked.
            buttonComponent.onClick.AddListener(Highlighted_enable_Change);
        }
    }

    void AffectTarget_Animation_Normal()
    {
        AffectTarget.Play("Normal");
    }

    void AffectTarget_Animation_Highlighted()
    {
        // The check on interactable keeps the highlight from playing while the button is locked
        // after a click.
        if (buttonComponent != null && buttonComponent.interactable == true)
        {
            AffectTarget.Play("Highlighted");
        }
    }

    void AffectTarget_Animation_Pressed()
    {
        mousex = Input.GetAxis("Mouse X");
        mousey = Input.GetAxis("Mouse Y");
        AffectTarget.Play("Pressed");
    }

    // Update is called once per frame
    void Update()
    {
        if (buttonComponent != null && buttonComponent.interactable == false)
        {
            // The stored readings start at 0, so if "Pressed" never played, any frame with mouse
            // movement unlocks the button.
            if (mousex !=Input.GetAxis("Mouse X") || mousey != Input.GetAxis("Mouse Y"))
            {
                buttonComponent.interactable=true;
            }
        }
    }

    public void Highlighted_enable_Change()
    {
        AffectTarget.Play("Normal");
        buttonComponent.interactable = false;
    }
}
