/*
 * Runs the dog-digging bonus round as a coroutine. Dogs take turns in order, and each digs a hole
 * chosen by the player or, in autoplay, the next hole in child order. The round replays the awards
 * in digData.digProcess and updates each dog's score. After that it reveals the leftover awards in
 * the holes nobody opened. OnClick hands the chosen hole to the coroutine, and btnlock keeps
 * clicks out while a dig animation is running.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// 挖狗
/// </summary>
public class DoggyBonusDig : MonoBehaviour {
    [Serializable]
    public class DoggyDigItemPool : Pool<DoggyDigItem>
    {

    }
    public float autoplayReat = 1f;

    [SerializeField]
    UnityEngine.UI.Text[] scores;//每个狗的分数

    [SerializeField]
    DoggySpine[] spines;//三个狗

    [SerializeField]
    Transform[] dogPositions;//狗的位置

    [SerializeField]
    Sprite[] itemSprites;

    RectTransform clickTransform;
    bool btnlock;
    [SerializeField]
    DoggyDigItemPool itemPool;//道具
    [SerializeField]
    GameObject mask;
    [SerializeField]
    float dogBackTime = 0.5f;
    public float waitEndOpen = 1;
    public float waitEndOpenShow = 2f;

	public IEnumerator StartGame (DOGGYDigGame digData, bool isAutoPlay) {//开始挖掘流程
        if(isAutoPlay)
            mask.SetActive(true);

        var items = GetComponentsInChildren<DoggyDigItem>(false);
        // In autoplay, holes are taken from the active items in the order they are listed as
        // children.
        var autoplayQueue = new Queue<RectTransform>(items.Select(b => (RectTransform)b.transform));

        for (var i = 0; i < digData.playerStartMoney.Count; i++)//重置狗的分数
        {
            scores[i].text = CoinConversion.ToString(digData.playerStartMoney[i]);
            // Reverses the ids: dog 0 gets 2, dog 2 gets 0.
            spines[i].dogID = 2-i;
        }

        for (var i = 0; i < digData.digProcess.Count; i++)
        {
            var info = digData.digProcess[i];
            
            // A skipped entry still uses up a turn, because the dog below comes from i and not
            // from a separate counter.
            if(info.awardType==0)//如果是null什么都不需要显示,不等待
                continue;
            // Example: with three dogs, entry 4 goes to dog 1.
            var dogID = (i % spines.Length);
            var spine = spines[dogID];
            spine.Select();
            AudioManager.instance.EffectSound_Play(190030, 0.8f);
            clickTransform = null;

            if (isAutoPlay)
            {
                yield return new WaitForSeconds(autoplayReat);
                // In autoplay clickTransform is set here, so the wait below ends at once.
                clickTransform = autoplayQueue.Dequeue();
            }
            btnlock = false;
            // Waits until OnClick stores a hole. Unlocking only here means clicks count only while
            // a dog is waiting to dig.
            yield return new WaitWhile(() => clickTransform == null);//等待点击
            btnlock = true;
            var gears = clickTransform.GetComponent<GearsSprite>();
            spine.transform.SetParent(clickTransform, false);
            AudioManager.instance.EffectSound_Play(190029, 0.8f);
            spine.Dig();
            yield return new WaitForSeconds(1.5f);

            var item = itemPool.Get();
            item.transform.SetParent(clickTransform, false);
            // itemSprites is indexed by award type, so it needs entries up to the highest type
            // used, which is 3.
            item.item.sprite = itemSprites[info.awardType];
            item.item.SetNativeSize();
            /*不同道具显示不同*/
            switch (info.awardType)
            {
                case 1:
                    break;
                case 2:
                    // Formats addMoney with group separators, for example 12345 as 12,345.
                    item.text.text = info.addMoney.ToString("N0");
                    break;
                case 3:
                    item.text.text = "X2";
                    break;

            }

            item.item.gameObject.SetActive(true);
            
            // Marks the clicked hole's GearsSprite as opened.
            gears.index = 1;
            // Award type 1 makes the dog die and leaves its score unchanged; other types put it to
            // sleep and show afterMoney.
            if (info.awardType != 1)
            {
                AudioManager.instance.EffectSound_Play(190032, 0.8f);
                yield return new WaitForSeconds(dogBackTime);
                spine.Sleep();
                scores[dogID].text = CoinConversion.ToString(info.afterMoney);
            }
            else
            {
                AudioManager.instance.EffectSound_Play(190031, 0.8f);
                yield return new WaitForSeconds(dogBackTime);
                spine.Die();
            }
            
            spine.transform.SetParent(dogPositions[dogID], false);
            yield return new WaitForSeconds(0.5f);
        }

        // Leftover awards are handed out in order to the holes that are still closed.
        var temp = new Queue<DOGGYDigAwardInfo>(digData.leftHoles);
        if(digData.leftHoles.Count>0)
            yield return new WaitForSeconds(waitEndOpen);
        foreach (var item in items)//剩余遍历的地图,已被点击的不处理
        {
            if (item.earth.index == 0)
            {
                // Any hole whose earth index is still 0 takes the next leftover award. If there
                // are more such holes than leftHoles entries, Dequeue throws.
                var digitem = itemPool.Get();
                /*剩余的地图依次赋值*/
                var info = temp.Dequeue();
                digitem.transform.SetParent(item.transform, false);
                digitem.item.sprite = itemSprites[info.awardType];
                digitem.item.SetNativeSize();
                switch (info.awardType)
                {
                    case 1:
                        break;
                    case 2:
                        digitem.text.text = info.addMoney.ToString("N0");
                        break;
                    case 3:
                        digitem.text.text = "X2";
                        break;

                }
                item.earth.index = 1;
                digitem.item.gameObject.SetActive(true);
            }
        }
        if (digData.leftHoles.Count > 0)
            yield return new WaitForSeconds(waitEndOpenShow);
    }


    public void OnClick(RectTransform eventClick)
    {
        if (btnlock)
        {
            return;
        }
        // Disabling the button stops the same hole from being picked twice.
        eventClick.GetComponent<UnityEngine.UI.Button>().interactable = false;

        clickTransform = eventClick;
    }
}
