/*
 * Runs a pick-a-box bonus round as a coroutine driven by a list of preset results. Play fills the
 * multiplier labels right away and returns the play iterator, which loops one pick per round: the
 * pick is the button stored by ItemClick or, when autoPlayGetter returns true, items[0]. Each pick
 * takes the next queued result: zero plays an empty-box sound, a negative flies an "X?" to the
 * next multiplier label and sets multiple, and a positive shows the score, passes it to
 * setBonusScore, stores itemScore and reveals leftover results on the unpicked boxes. The loop
 * ends only after a positive result, and picked buttons are removed from items as it goes.
 */
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 魔數模式
/// </summary>
public class MagicBonusD : MonoBehaviour
{
    /// <summary>
    /// Play reads multiplesList[i] for every label, so multiplesList needs at least
    /// multiples.Length entries; the n-th negative result flies to multiples[n-1].
    /// </summary>
    public Text[] multiples;
    /// <summary>
    /// Shrinks by one per round because picked buttons are removed; whatever is left when a
    /// positive result arrives gets the reveal.
    /// </summary>
    public List<Button> items;
    public Color unselect;
    public Color select;
    public Color unselectShadow;
    public Color selectShadow;
    public float selectDelay = 0.5f;
    /// <summary>
    /// Null while waiting for a pick; play clears it after each pick so one click is consumed once.
    /// </summary>
    Button clickItem;
    /// <summary>
    /// For example, with multiplesList {2,3,5}, the first negative result sets 2 and the second
    /// sets 3.
    /// </summary>
    public int multiple { get; private set; }
    public int itemScore { get; private set; }

    /// <summary>
    /// Only records the button; the wait in play polls this field, so a click counts only while
    /// that wait is active.
    /// </summary>
    public void ItemClick(Button item)
    {
        clickItem = item;
    }

    /// <summary>
    /// Play has no yield, so the labels are written when it is called, before the returned
    /// coroutine is started.
    /// </summary>
    public IEnumerator Play(List<int> multiplesList, List<int> resultList, Func<bool> autoPlayGetter, Action<int> setBonusScore)
    {
        for (int i = 0; i < multiples.Length; i++)
        {
            multiples[i].text = "X" + multiplesList[i];
        }
        return play(multiplesList, resultList, autoPlayGetter, setBonusScore);
    }

    IEnumerator play(List<int> multiplesList, List<int> resultList, Func<bool> autoPlayGetter, Action<int> setBonusScore)
    {
        var resultQueue = new Queue<int>(resultList);
        // Index of the next multiplier label to award; it advances once per negative result.
        int multiplesI = 0;
        bool isEnd = false;
        while (!isEnd)
        {
            foreach (var item in items) { item.interactable = true; }
            yield return new WaitWhile(() => clickItem == null && !autoPlayGetter());            //當播至多次魔數進度中時，由於單次魔數的子選項仍存在，會呼叫EventButton的BaseBtnClickListener，
            AudioManager.instance.EffectSound_Play(EffectSound.Play_UI_BET, false, 0, 0.8f);     //因此加入autoPlayGetter來判斷是否自動撥放，以免撥放出兩次的click結果。
            // In auto mode the first remaining button is taken even if a click was stored, and the
            // stored click is still cleared below.
            var selectItem = autoPlayGetter() ? items[0] : clickItem;
            clickItem = null;
            var flash = selectItem.GetComponentInChildren<MagicFlash>();
            flash.enabled = false;
            flash.image.color = new Color(1, 1, 1, 0.5f);
            // Locks every box until the next round re-enables them at the top of the loop.
            foreach (var item in items) { item.interactable = false; }
            // Removed before the reveal loop so the picked box is not given a leftover result.
            items.Remove(selectItem);
            // The box stays at scale zero for a zero result; only the negative and positive
            // branches restore it to full size.
            yield return selectItem.transform.DOScale(0, 0.5f).Coroutine();

            int result = resultQueue.Dequeue();
            yield return new WaitForSeconds(selectDelay);
            if (result == 0)
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Magic_emptybox, false, 0, 0.8f);
            if (result < 0)
            {
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_Magic_whisper01, false, 0, 0.8f);
                selectItem.transform.localScale = Vector3.one;
                // Hides the box images so only its text shows on the restored button.
                foreach (var item in selectItem.gameObject.GetComponentsInChildren<Image>()) item.enabled = false;
                selectItem.GetComponentInChildren<Text>().text = "X?";
                selectItem.GetComponentInChildren<Text>().color = Color.green;

                yield return DOTween.To(() => selectItem.image.rectTransform.anchoredPosition.y,
                   y => selectItem.image.rectTransform.SetPositionY(y),
                   selectItem.image.rectTransform.anchoredPosition.y + 10, 0.5f).Coroutine();

                yield return new WaitForSeconds(0.5f);
                // Moves the revealed "X?" to the current multiplier label's world position, then
                // hides the box.
                yield return selectItem.transform.DOMove(multiples[multiplesI].transform.position, 1).Coroutine();
                selectItem.gameObject.SetActive(false);
                AudioManager.instance.EffectSound_Play(EffectSound.Play_event_DoubleLight, false, 0, 0.8f);

                for (int i = 0; i < multiples.Length; i++)
                    if (i == multiplesI)
                    {
                        multiples[i].DOColor(select, 1);
                        // Takes the second Shadow component, so each label needs at least two.
                        var shadow = multiples[i].GetComponents<Shadow>()[1];
                        DOTween.To(() => shadow.effectColor, c => shadow.effectColor = c, selectShadow, 1);
                        // Two yoyo loops scale the label to 1.2 and back within 0.4 s.
                        multiples[i].transform.DOScale(1.2f, 0.2f).SetLoops(2, LoopType.Yoyo);
                    }
                    else
                    {
                        multiples[i].DOColor(unselect, 1);
                        var shadow = multiples[i].GetComponents<Shadow>()[1];
                        DOTween.To(() => shadow.effectColor, c => shadow.effectColor = c, unselectShadow, 1);
                    }
                multiple = multiplesList[multiplesI];
                multiplesI++;
            }
            if (result > 0)
            {
                AudioManager.instance.EffectSound_Play(EffectSound.Play_UI_Mega_Win, false, 0, 0.8f);
                selectItem.transform.localScale = Vector3.one;
                foreach (var item in selectItem.gameObject.GetComponentsInChildren<Image>()) item.enabled = false;
                var text = selectItem.gameObject.GetComponentInChildren<Text>();
                text.text = string.Format("{0}", result);
                // Receives the raw result before the score text finishes animating.
                setBonusScore(result);
                text.transform.DOScale(1.5f, 0.5f);
                yield return DOTween.To(() => selectItem.image.rectTransform.anchoredPosition.y,
                  y => selectItem.image.rectTransform.SetPositionY(y),
                  selectItem.image.rectTransform.anchoredPosition.y + 10, 0.5f).Coroutine();
                itemScore = result;
                yield return new WaitForSeconds(2);
                // Locks each remaining box whose Image is still enabled and shows the next queued
                // result on it; negatives show "X?" in green, and once the queue is empty the rest
                // keep their text.
                foreach (var item in items)
                {
                    if (item.GetComponentInChildren<Image>().enabled)
                    {
                        item.interactable = false;
                        if (resultQueue.Count > 0)
                        {
                            int result2 = resultQueue.Dequeue();
                            item.GetComponentInChildren<Text>().text = result2 < 0 ? "X?" : result2.ToString();
                            if (result2 < 0) item.GetComponentInChildren<Text>().color = Color.green;
                        }
                    }
                }
                yield return new WaitForSeconds(2);
                isEnd = true;
                // Leaving here skips the half-second pause at the end of the loop.
                break;
            }
            // Pause between rounds after a zero or negative result.
            yield return new WaitForSeconds(0.5f);
        }
    }
}
