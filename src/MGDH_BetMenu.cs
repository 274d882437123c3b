using System.Collections;
using UnityEngine;

/// <summary>
/// The bet panel of the MGDH mahjong game. The game's own file is not part of the project; this
/// holds what the lobby uses: the table it bets at, the auto play that a back press stops first,
/// and the step of the DMG game (left only from its idle step).
/// </summary>
public class MGDH_BetMenu : MonoBehaviour
{
    /// <summary>
    /// The steps of the DMG game; it can be left only while idle.
    /// </summary>
    public enum E_DMGGamestate
    {
        InDMGIdle,
    }

    [SerializeField]
    private MGDH_Controller controller;

    /// <summary>
    /// The DMG game's step; the game sets it.
    /// </summary>
    public E_DMGGamestate DMGState { get; set; }

    public MGDH_Controller GetController()
    {
        return controller;
    }

    /// <summary>
    /// Auto play is the table's: true while the game plays the player's hand.
    /// </summary>
    public bool IsAutoPlay
    {
        get { return controller != null && controller.IsAutoPlay; }
    }

    /// <summary>
    /// Turns the table's auto play over (on to off, off to on) and ends at once.
    /// </summary>
    public IEnumerator SendSetAutoPlay()
    {
        controller.IsAutoPlay = !controller.IsAutoPlay;
        yield break;
    }
}
