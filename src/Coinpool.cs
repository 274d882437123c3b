/*
 * Spawns reward feedback on the UI and in the scene. Floating text popups are parented to the UI
 * root, fade in while rising by Yflow, fade out, and then destroy themselves. Coin objects are
 * created one at a time, interval seconds apart, and each is handed to CoinAnimation together with
 * the source transform. An end effect is built in Awake under the object named "Head" and stays
 * hidden until CoinCB shows it. Awake must run before CoinCB, and Start must run before either
 * popup method, because the popups use the canvas that Start reads.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using DG.Tweening;

public class Coinpool : MonoBehaviour
{
    /// <summary>
    /// Static, so it is shared by every Coinpool; each Awake overwrites it with the "Head"
    /// transform.
    /// </summary>
    public static Transform goal;
    public Object coinprefab;
    public int Coinnum;
    List<GameObject> coins = new List<GameObject>();
    List<Sequence> coinseqs = new List<Sequence>();
    List<Vector3> poses = new List<Vector3>();
    /// <summary>
    /// Delay in seconds between successive coins in the Coinpopout coroutine.
    /// </summary>
    public float interval;
    public Object CoinBorn;
    public Object CoinEnd;
    GameObject end;
    Animator coinendeffect;
    GameObject money;
    public Object moneytxtprefab;
    /// <summary>
    /// Distance in world units that the popup text rises during its fade-in.
    /// </summary>
    public float Yflow;
    GameObject canvas;
    // Use this for initialization
    void Awake()
    {
        // GameObject.Find returns null when no object is named "Head", and reading .transform then
        // throws.
        goal = GameObject.Find("Head").transform;

        // Parenting the effect to the head makes it follow the head; the local scale of 4 is
        // applied after parenting, so it is relative to the head.
        end = Instantiate(CoinEnd, goal.position, Quaternion.identity) as GameObject;
        end.transform.SetParent(goal);
        end.transform.localScale = new Vector3(4, 4, 4);
        coinendeffect = end.GetComponent<Animator>();
        // Hidden until CoinCB activates it and fires its "End" trigger.
        end.SetActive(false);
    }

    void Start()
    {
        // Both popup methods parent their text to this canvas, so they need Start to have run
        // first.
        canvas=UIManager.instance.UGUIRoot;

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void moneypopout(string content, Transform popout, bool ismoney)
    {
        Sequence moneyseq = DOTween.Sequence();
        GameObject moneytxt = Instantiate(moneytxtprefab, Vector3.zero, Quaternion.identity) as GameObject;
        moneytxt.transform.SetParent(canvas.transform);
        //進UI層
        InstanceMaker<DepthManager>.Instance.Add(moneytxt, Layer.Effect);
        // The text is created at the origin and then parented, so scale and position are set
        // afterwards; the position is in world space and puts the text over popout.
        moneytxt.transform.localScale = Vector3.one;
        moneytxt.transform.position = popout.position;
        if (ismoney)
        {
            // For example, content "500" with ismoney true shows "+500".
            moneytxt.GetComponent<Text>().text = "+" + content;
        }
        else
        {
            moneytxt.GetComponent<Text>().text = content;
        }
        moneyseq.Append(moneytxt.transform.GetComponent<Text>().DOFade(1, 0.5f));
        // The target Y is computed once, when the sequence is built. Over 0–0.5 s the text fades
        // to alpha 1 while rising Yflow; over 0.5–1.0 s it fades to 0.
        moneyseq.Join(moneytxt.transform.DOMoveY(moneytxt.transform.position.y + Yflow, 0.5f));
        moneyseq.Append(moneytxt.transform.GetComponent<Text>().DOFade(0, 0.5f));
        moneyseq.Rewind();
        // Each popup destroys its own text when its sequence completes, so no caller has to clean
        // up.
        moneyseq.OnComplete(() => { moneykill(moneytxt); });
        moneyseq.Play();
    }

    /// <summary>
    /// Same popup as moneypopout with an extra 0.5 s hold at full alpha (1.5 s in all). The
    /// returned object is destroyed when the sequence ends.
    /// </summary>
    public GameObject moneypopoutForItemBox(string content, Transform popout, bool ismoney)
    {
        Sequence moneyseq = DOTween.Sequence();
        GameObject moneytxt = Instantiate(moneytxtprefab, Vector3.zero, Quaternion.identity) as GameObject;
        moneytxt.transform.SetParent(canvas.transform);
        //進UI層
        InstanceMaker<DepthManager>.Instance.Add(moneytxt, Layer.Effect);
        moneytxt.transform.localScale = Vector3.one;
        moneytxt.transform.position = popout.position;
        if (ismoney)
        {
            moneytxt.GetComponent<Text>().text = "+" + content;
        }
        else
        {
            moneytxt.GetComponent<Text>().text = content;
        }
        moneyseq.Append(moneytxt.transform.GetComponent<Text>().DOFade(1, 0.5f));
        moneyseq.Join(moneytxt.transform.DOMoveY(moneytxt.transform.position.y + Yflow, 0.5f));
        moneyseq.Append(moneytxt.transform.GetComponent<Text>().DOFade(1f, 0.5f));
        moneyseq.Append(moneytxt.transform.GetComponent<Text>().DOFade(0, 0.5f));
        moneyseq.Rewind();
        moneyseq.OnComplete(() => { moneykill(moneytxt); });
        moneyseq.Play();

        return moneytxt;
    }
    void moneykill(GameObject go)
    {
        Destroy(go);
    }

    void CoinCopy()
    {
        for (int i = 0; i < Coinnum; i++)
        {
            GameObject popcoin = Instantiate(coinprefab, Vector3.zero, Quaternion.identity) as GameObject;
            coins.Add(popcoin);
            Sequence coinseq = DOTween.Sequence();
            coinseqs.Add(coinseq);
        }
    }
    public void CoinInit(int money, Transform popout)
    {
        //播放音效
        AudioManager.instance.EffectSound_Play(EffectSound.Play_event_coin, false, 0f, 0.8f);
        // The coin count comes from CheckCoinnum, and the coins are spawned over time by the
        // coroutine.
        StartCoroutine(Coinpopout(CheckCoinnum(money), popout));
    }
    int CheckCoinnum(int money)
    {
        // Every int falls into one branch, so the initial 0 is never returned: up to 1000 gives 3
        // coins, 1001–5000 gives 5, above 5000 gives 7. For example, 3000 gives 5 and a negative
        // amount gives 3.
        int num = 0;
        if (money <= 1000)
        {
            num = 3;
        }
        else if (money > 1000 && money <= 5000)
        {
            num = 5;
        }
        else if (money > 5000)
        {
            num = 7;
        }
        return num;
    }
    public void CoinCB()
    {
        end.SetActive(true);
        coinendeffect.SetTrigger("End");
    }
    void Coinpopout()
    {

    }
    IEnumerator Wait()
    {
        yield return new WaitForSeconds(interval);
    }
    IEnumerator Coinpopout(int num, Transform popout)
    {
        // The first coin appears at once and each later one interval seconds after the previous;
        // with num 5 and interval 0.1, coins appear at 0, 0.1, 0.2, 0.3 and 0.4 s.
        for (int i = 0; i < num; i++)
        {
            GameObject coin = Instantiate(coinprefab, Vector3.zero, Quaternion.identity) as GameObject;   
            coin.GetComponent<CoinAnimation>().CoineffectInit(popout);
            yield return new WaitForSeconds(interval);
        }

    }

    public void Borneffect(Transform popout)
    {
        // The effect is spawned at popout's world position and no reference is kept.
        GameObject borneffect = Instantiate(CoinBorn, popout.position, Quaternion.identity) as GameObject;
    }
}
