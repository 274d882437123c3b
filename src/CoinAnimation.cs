/*
 * Drives one coin's spray-and-collect effect. CoineffectInit builds a DOTween sequence that grows
 * the coin, scatters it randomly and flies it to Coinpool.goal. When the sequence ends, the coin
 * shrinks, notifies the Coinpool component and destroys itself, while Update spins it throughout.
 */
using UnityEngine;
using DG.Tweening;
using Sprites;          // SpriteAnimation class
using System;

public class CoinAnimation : MonoBehaviour
{
    DG.Tweening.Sequence seq = null;

    [SerializeField]
    public float Yturningspeed;		//修改轉速快慢
    [SerializeField]
    public float Xturningspeed;
    [SerializeField]
    public float Xrange;            //X擴散幅度
    [SerializeField]
    public float Yrange;           //Y擴散幅度

    private void Awake()
    {
        seq = DOTween.Sequence();
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Speeds are scaled by 10 degrees per second, so an Xturningspeed of 36 turns 360 degrees
        // per second about X.
        this.transform.Rotate(10 * Xturningspeed * Time.deltaTime, 10 * Yturningspeed * Time.deltaTime, 0);
    }

    //金幣噴入效果
    public void CoineffectInit(Transform popout)
    {
        this.transform.localScale = new Vector3(0, 0, 0);
        this.transform.position = new Vector3(popout.transform.position.x, popout.transform.position.y, 10);
        seq.Append(transform.DOScale(new Vector3(0.15f, 0.15f, 0.15f), 0.5f));
        // The scatter offset is random within ±Xrange and ±Yrange around the spawn point set
        // above.
        Vector3 targetpop = new Vector3(this.transform.position.x + UnityEngine.Random.Range(-Xrange, Xrange), this.transform.position.y + UnityEngine.Random.Range(-Yrange, Yrange), this.transform.position.z);
        seq.Join(transform.DOMove(targetpop, 1f).SetEase(Ease.OutQuint));
        Vector3 targetcoinpos = new Vector3(Coinpool.goal.position.x, Coinpool.goal.position.y, this.transform.position.z);
        // The timeline runs scale from 0 to 0.5 s and scatter from 0 to 1 s together, then the
        // flight to the goal from 1 to 1.4 s, then a 0.2 s pause.
        seq.Append(transform.DOMove(targetcoinpos, 0.4f));
        seq.AppendInterval(0.2f);
        seq.Rewind();
        CoinPlay();
    }

    //金幣噴入效果
    void CoinPlay()
    {
        seq.OnComplete(() => CoinCB());
        seq.Play();
    }

    //飛到後消失
    void CoinCB()
    {
        this.transform.DOScale(new Vector3(0, 0, 0), 0.2f).OnComplete(() => DestroySelf());
        UIManager.instance.GetUI<MainStageUI>().Coinpool.GetComponent<Coinpool>().CoinCB();
    }

    void DestroySelf()
    {
        UnityEngine.GameObject.Destroy(this.gameObject);
    }
}
