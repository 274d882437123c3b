/*
 * On Start, builds a DOTween sequence that scales this RectTransform to 6 over one second while
 * fading its Image to alpha 0 at the same time, and loops it endlessly (loop count -1), restarting
 * each time.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class DailyRewardEffect : MonoBehaviour {

	// Use this for initialization

    private Sequence seqeffect;
    private Sequence seqeffect2;
    private RectTransform round;

	void Start () {
        round = gameObject.GetComponent<RectTransform>();
        seqeffect = DOTween.Sequence();
        seqeffect.Append(round.DOScale(6, 1));
        seqeffect.Join(round.GetComponent<UnityEngine.UI.Image>().DOFade(0, 1));
        seqeffect.SetLoops(-1);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
