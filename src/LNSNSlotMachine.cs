using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The LNSN machine on the game's screen: it holds the reels and the parts that the game's states
/// play on, and runs one state at a time (LNSNNormalState, LNSNBonusState). The game's screen
/// starts it with SetState, starts a spin with StartSpin and hands it the spin reply with
/// ReceiveSpinResponse.
/// </summary>
public class LNSNSlotMachine : MonoBehaviour
{
    public List<LNSNSlot> slotList = new List<LNSNSlot>();
    public LNSNGameData gameData;
    public DramaController dramaController;

    public Image[] slotAryBG_Image = new Image[0];
    /// <summary>
    /// The reel background of the normal game (0) and of the bonus game (1).
    /// </summary>
    public Sprite[] slotAryBG_Sprite = new Sprite[0];
    /// <summary>
    /// The dragon that swims over each reel.
    /// </summary>
    public Animator[] swimDragonAry = new Animator[0];
    public float swimDragonTime = 1.5f;

    public GameObject waitingBonusObj;
    public Image waitingImage;
    /// <summary>
    /// The waiting image of the normal game (0) and of the bonus game (1).
    /// </summary>
    public Sprite[] waitingSprite = new Sprite[0];

    public Animator dragonGod;
    public Animator bonusGameStart_Word;
    public Animator bonusGameStart;
    public Text bonusGameEnd_Text;
    public Transform bonusGameEnd_Transparent;
    public Transform bonusGameEnd_Word;

    public RectTransform[] dragonBreakSymbol_RectTransformAry = new RectTransform[0];
    public RectTransform[] wildBreakSymbol_RectTransformAry = new RectTransform[0];
    public RectTransform[] jasperBreakSymbol_RectTransformAry = new RectTransform[0];
    /// <summary>
    /// The sprite that a broken symbol shows.
    /// </summary>
    public Sprite extraSprite;
    public RectTransform WayScore_RectTransform;
    public Text WayScoreText;
    public GameObject bonusComboGroup;
    public Image bonusComboImage;
    public Text bonusComboIndexText;
    public Text bonusComboScoreText;

    public LNSNStateBase State { get; private set; }

    void Awake()
    {
        // The waiting sign is clicked to go on into the bonus game.
        waitingBonusObj.GetComponent<Button>().onClick.AddListener(delegate
        {
            gameData.isWaitingBonus = false;
            waitingBonusObj.SetActive(false);
        });
    }

    /// <summary>
    /// Makes state the running one: it gets the reply that it plays (null before the first spin)
    /// and the dramas' end, and begins with the screen answer (25 cells) and its dragons.
    /// </summary>
    public void SetState(LNSNStateBase state, int[] answer, List<LNSNDragonInfo> dragonList, SLNSNSpinResponse response)
    {
        State = state;
        state.spinResponse = response;
        dramaController.ResetSelf();
        dramaController.OnAllDramaExecuteFinished = state.AllDramaExecuteFinished;
        state.Begin(answer, dragonList);
    }

    public void StartSpin(int betCount)
    {
        State.StartSpin(betCount);
    }

    /// <summary>
    /// The spin reply; the running spin stops on it.
    /// </summary>
    public void ReceiveSpinResponse(SLNSNSpinResponse response)
    {
        State.ReceiveSpinResponse(response);
    }
}
