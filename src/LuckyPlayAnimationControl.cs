/*
 * Drops this RectTransform from anchored Y 450 to −45 over 0.5 s, then settles it at 0 over 0.2 s,
 * snapping to whole units, and then shows BG if one is set.
 */
using DG.Tweening;



using UnityEngine;





public class LuckyPlayAnimationControl : MonoBehaviour
{



    private const float fStartPosition = 450;

    private const float fDownPosition = -45;

    private const float fEndPosition = 0;

    public GameObject BG;//手機的灰階背景







    public void AnimAnimPlay()
    {

            RectTransform oRectTransform = this.GetComponent<RectTransform>();

            oRectTransform.anchoredPosition = new Vector2(0, fStartPosition);

            Sequence oSequence = DOTween.Sequence();

            oSequence.Append(oRectTransform.DOAnchorPosY(fDownPosition, 0.5f, true));
            // Append returns the sequence, so OnComplete fires after the whole 0.7 s drop.
            oSequence.Append(oRectTransform.DOAnchorPosY(fEndPosition, 0.2f, true))
                .OnComplete(  () => { if (BG != null) BG.SetActive(true); }  );
            oSequence.Rewind();
            oSequence.Play();


    }   

}
