/*
 * Plays item-use animations one at a time from a queue, and shows a button for cancelling a game
 * card. Callers pass ItemAnimData to AddAnimationEvent. CheckAnimEventPlay then dequeues one
 * entry, looks up its ItemData and sends it to a spin reward, a card reveal or a named animation.
 * Every route ends in TimeUp, which clears the shared visuals, resets m_bAnimIsPlaying and checks
 * the queue again, so entries play back to back. The window hides itself only when the queue is
 * empty and neither the animation flag nor the game-card flag is set. init must run before any
 * other member, because it resolves every child object.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ItemAnimUI : UIBase
{
    private GameObject m_goLucky;
    private GameObject m_goSpeakerSilence;
    private Text m_textInfo;

    private GameObject m_Mask;
    private GameObject m_Card;
    private ItemAnimInfoControl m_ItemInfoControl;
    private ItemAnimSpinControl m_ItemSpinControl;

    //取消道具按鈕
    private GameObject m_CancelGameCardBtn;
    private Image m_CancelGameCardBtn_Icon;

    /// <summary>
    /// Pending animation requests, played in arrival order: AddAnimationEvent adds to it and
    /// CheckAnimEventPlay takes from it.
    /// </summary>
    private Queue<ItemAnimData> m_qAnimEvent = new Queue<ItemAnimData>();

    /// <summary>
    /// True from dequeue until TimeUp; while it is set, new requests only wait in the queue.
    /// </summary>
    private bool m_bAnimIsPlaying = false;
    /// <summary>
    /// Set while the cancel game-card button is shown, and keeps hideUI from closing the window.
    /// </summary>
    private bool m_bGameCardIsPlaying=false;

    /// <summary>
    /// 建構
    /// </summary>
    public ItemAnimUI() : base(Layer.Second)
    {

    }

    /// <summary>
    /// 初始化
    /// </summary>
    public override void init()
    {
        m_goLucky = this.UIGameObject.transform.Find("root/Lucky").gameObject;
        m_goSpeakerSilence = this.UIGameObject.transform.Find("root/SpeakerSilence").gameObject;
        m_textInfo = this.UIGameObject.transform.Find("root/TextInfo/Text").GetComponent<Text>();

        m_Mask = this.UIGameObject.transform.Find("Mask").gameObject;
        m_Card = this.UIGameObject.transform.Find("Card").gameObject;

        m_ItemInfoControl = this.UIGameObject.transform.Find("ItemInfo").GetComponent<ItemAnimInfoControl>();
        m_ItemSpinControl = this.UIGameObject.transform.Find("SpinReward").GetComponent<ItemAnimSpinControl>();
        m_CancelGameCardBtn = this.UIGameObject.transform.Find("CancelGameCard").gameObject;
        // The cancel button starts hidden and appears only through OpenCancelGameCardBtn.
        m_CancelGameCardBtn.SetActive(false);
        m_CancelGameCardBtn_Icon = m_CancelGameCardBtn.transform.Find("Image/Icon").GetComponent<Image>();
        EventTriggerListener.Get(m_CancelGameCardBtn).onClick += CancelGameCardClick;
        ButtonEffectSoundListener.SetButtonSound(m_CancelGameCardBtn, EffectSound.UI_Page, EffectSound.UI_Choose);
    }

    public override void hideUI()
    {
        // Either flag keeps the window open, so a hide request during an animation or while the
        // cancel button is up does nothing; TimeUp (through CheckAnimEventPlay) and
        // CloseCancelGameCardBtn call hideUI again once their flag is cleared.
        if (m_bAnimIsPlaying==false&&m_bGameCardIsPlaying==false)
        {
            UIManager.instance.UnloadUIGObj(typeof(ItemAnimUI));
            base.hideUI();
        }
    }

    public override void showUI()
    {
        base.showUI();
    }

    public override bool HandleEvent(GameEventArgs evt)
    {
        return true;
    }

    public void AddAnimationEvent(ItemAnimData data)
    {
        m_qAnimEvent.Enqueue(data);
        // Playback starts at once if nothing is playing; otherwise the entry waits for the current
        // animation's TimeUp.
        CheckAnimEventPlay();
    }

    private void CheckAnimEventPlay()
    {

        // Runs only when idle with work queued; an idle call with an empty queue falls through and
        // hides the window.
        if (m_bAnimIsPlaying == false && m_qAnimEvent.Count != 0)
        {
            m_bAnimIsPlaying = true;
            ItemAnimData animData = m_qAnimEvent.Dequeue();

            ItemData itemData = null;
            if (animData != null)
            {
                itemData = ItemBoxController.Instance.GetItem(animData.ItemID);
            }

            // A null entry or an unknown item ID drops the request and hides the window; any
            // remaining entries wait until the next AddAnimationEvent.
            if (itemData == null)
            {
                m_bAnimIsPlaying = false;
                this.hideUI();
                return;
            }

            if (IsHide())
            {
                this.showUI();
            }

            // usecardplay picks the card or spin-reward route; otherwise the item's animationId
            // decides.
            if (animData.usecardplay)
            {
                if (animData.IsSpinReward)
                {
                    SpinRewardPlay(itemData);
                }
                else
                {
                    CardPlay(itemData, animData.ItemValue);
                }
            }
            else
            {
                string animationId = itemData.animationId;
                // Items without an animationId play nothing: the flag is cleared and the window
                // hidden, without checking the rest of the queue.
                if (string.IsNullOrEmpty(animationId))
                {
                    m_bAnimIsPlaying = false;
                    this.hideUI();
                }
                else
                {
                    // animationId must exactly name an ItemAnimType member, because Enum.Parse
                    // throws on anything else.
                    ItemAnimType eAnimType = (ItemAnimType)System.Enum.Parse(typeof(ItemAnimType), itemData.animationId);

                    string sName = itemData.name;
                    ItemPlay(eAnimType, sName, animData.SourcePlayerName);
                }
            }
        }
        else if (m_bAnimIsPlaying == false && m_qAnimEvent.Count == 0)
        {
            this.hideUI();
        }
    }

    private void ItemPlay(ItemAnimType type, string itemName, string sSource)
    {
        GameObject goPlay = null;
        EffectSound soundType = EffectSound.None;
        float fShowTime = 0f;

        string sName = string.Empty;

        string sTemp = StringTable_AMFConfig.instance.GetString(21113);
        string sTemp2 = StringTable_AMFConfig.instance.GetString(21114);

        // Only LUCKY and SPEAKERSILENCE select an object to play; the other cases set at most a
        // sound, and those entries end at the null check below without playing it.
        switch (type)
        {
            case ItemAnimType.LUCKY:
                goPlay = m_goLucky;
                m_textInfo.transform.parent.gameObject.SetActive(true);
                soundType = EffectSound.Play_JP;
                sName = itemName;
                break;
            case ItemAnimType.BOOM:

                break;
            case ItemAnimType.SPEAKERLOUD:

                break;
            case ItemAnimType.SPEAKERSILENCE:
                goPlay = m_goSpeakerSilence;
                m_textInfo.transform.parent.gameObject.SetActive(true);
                soundType = EffectSound.Card_Silence;
                sName = itemName;
                break;
            case ItemAnimType.SCRATCH:
                soundType = EffectSound.Card_Scratch;
                break;
            case ItemAnimType.SCRATCH_MONTH:
                soundType = EffectSound.Card_Scratch_Month;
                break;
        }

        if (goPlay == null)
        {
            TimeUp(null);
            return;
        }

        // An item from another player uses the first format, with the source player's name and the
        // item name; the local user's own item uses the second format, with the item name only.
        if (sSource != User.instance.userData.NickName)
            m_textInfo.text = string.Format(sTemp, sSource, sName);
        else
            m_textInfo.text = string.Format(sTemp2, sName);

        if (type == ItemAnimType.SPEAKERLOUD)
            m_textInfo.transform.parent.gameObject.SetActive(false);

        goPlay.SetActive(true);
        Animator animator = goPlay.GetComponent<Animator>();
        if (animator != null)
        {
            animator.enabled = true;

            RuntimeAnimatorController rac = animator.runtimeAnimatorController;
            string sStateName = string.Empty;
            if (rac != null)
            {
                // Only the controller's first clip is used: its length sets how long the animation
                // stays up, and its name is the state that is played.
                AnimationClip ac = rac.animationClips[0];

                ac.legacy = false;

                fShowTime = ac.length;
                sStateName = ac.name;
            }

            animator.Play(sStateName);

            if (soundType != EffectSound.None)
                AudioManager.instance.EffectSound_Play(soundType); ;
        }

        // With no controller, fShowTime stays 0 and the state name stays empty, so TimeUp is
        // scheduled with no delay.
        TimerManager.instance.addEvent(fShowTime, TimeUp, 1);
    }

    private void SpinRewardPlay(ItemData itemData)
    {
        m_textInfo.transform.parent.gameObject.SetActive(false);
        // The spin control gets a callback that runs TimeUp when it finishes, which frees the
        // queue.
        m_ItemSpinControl.SetInfo(itemData, () => TimeUp(null));
    }

    private void CardPlay(ItemData itemData,int itemValue)
    {
        m_textInfo.transform.parent.gameObject.SetActive(false);

        m_ItemInfoControl.setInfo(itemData, itemValue);

        m_Mask.SetActive(true);
        // Turning the card off and then on makes its OnDisable and OnEnable run again, even if it
        // was still active from an earlier reward.
        m_Card.SetActive(false);
        m_Card.SetActive(true);

        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_RewardItem);
    }

    /// <summary>
    /// Reveals the item info; the completion callback takes the card down and continues the queue.
    /// </summary>
    public void CardPlayAnimationEvent()
    {
        m_ItemInfoControl.activeInfo(true, CardPlayCompleteCallBack);
    }

    private void CardPlayCompleteCallBack()
    {
        m_ItemInfoControl.activeInfo(false, null);
        m_Card.SetActive(false);
        m_Mask.SetActive(false);

        TimeUp(null);
    }

    /// <summary>
    /// Shared end of every route: hides both animation objects and the text panel, clears the
    /// playing flag, then moves on to the next queued entry or hides the window.
    /// </summary>
    private void TimeUp(object obj)
    {
        m_goLucky.SetActive(false);
        m_goSpeakerSilence.SetActive(false);
        m_textInfo.transform.parent.gameObject.SetActive(false);

        m_bAnimIsPlaying = false;
        CheckAnimEventPlay();
    }

    //開啟取消道具按鈕
    public void OpenCancelGameCardBtn(SSimpleItem ItemData)
    {
        // The hotkey flag stays set while the button is up; CloseCancelGameCardBtn resets it.
        HotKeyManager.CloseSystemHotKey = true;
        if (IsHide()) {
            showUI();
        }
        ItemData itemData = ItemBoxController.Instance.GetItem(ItemData.getItemId());
        // The star display takes the refine level from the passed SSimpleItem, while the icon
        // comes from the looked-up ItemData.
        m_CancelGameCardBtn.GetComponent<ItemCardStar>().SetLv(ItemData.getRefineLevel());
        Sprite iconImage = ItemBoxController.Instance.getItemIcon(itemData.iconId);
        if (iconImage!=null)
        {
            m_CancelGameCardBtn_Icon.sprite = iconImage;
        }
        // This flag keeps hideUI from closing the window until CloseCancelGameCardBtn clears it.
        m_bGameCardIsPlaying = true;
        m_CancelGameCardBtn.SetActive(true);
    }

    //關閉取消道具按鈕
    public void CloseCancelGameCardBtn()
    {
        HotKeyManager.CloseSystemHotKey=false;
        m_CancelGameCardBtn.SetActive(false);
        m_bGameCardIsPlaying = false;
        // The window still stays open if an animation is playing; the last TimeUp hides it later.
        hideUI();
    }

    //取消道具
    private void CancelGameCardClick(System.Object obj)
    {
        // The click is passed on to ItemBoxController instead of closing the button here.
        ItemBoxController.Instance.CloseCancelGameCardBtn(false);
    }
}
