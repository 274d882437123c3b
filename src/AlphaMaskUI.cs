/*
 * Full-screen mask for scene transitions: Toggle either fades img's alpha (Normal) or scales
 * CircleObj with DOTween (Circle), then runs an optional callback. The first instance to wake
 * registers itself in the static Instance. defultColor is the tint used by the next transition and
 * goes back to black once a closing circle or any fade finishes, so SetColor only affects the
 * transition that follows it.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

/// <summary>
/// 遮罩類型
/// </summary>
public class AlphaMaskUI : MonoBehaviour{
    public static AlphaMaskUI Instance;
    public GameObject CircleObj;
    public Image img;
    bool isPlaying;
    Color defultColor= Color.black;

    void Awake() {
        // Only the first instance becomes Instance; later ones keep their own state but are not
        // registered.
        if (Instance == null) {
            isPlaying = false;
            Instance = this;
            SetColor(Color.black); 
            
        }
    }

    /// <summary>
    /// 預設黑,狀態紀錄一次便不再改變
    /// </summary>
    public void SetColor(Color _color) {
        defultColor = _color;
    }

    /// <summary>
    /// 設定遮罩透明度
    /// </summary>
    /// <param name="a">透明度</param>
    public void SteMask(float a) {
        img.color = new Color(img.color.r,img.color.g, img.color.b,a);
    }

    public enum MaskType
    {
        Normal,
        Circle
    }


    /// <summary>
    /// 遮罩
    /// </summary>
    /// <param name="open">開關</param>
    /// <param name="time">動畫時間</param>
    /// <param name="type">遮罩型態</param>
    /// <param name="callBack">結束執行</param>
    public void Toggle(bool open, float time,MaskType type, Action callBack = null) {
        switch (type)
        {
            case MaskType.Circle://當無動畫時
                // While a circle animation plays, another Circle request is dropped and its
                // callBack never runs.
                if (!isPlaying) {
                    // Opening grows CircleObj to scale 4000 and then disables img; closing shrinks
                    // it to 1, then hides it and resets the tint.
                    float end = open ? 4000 : 1;
                    img.enabled = true;
                    CircleObj.SetActive(true);
                    isPlaying = true;
                    img.color = defultColor;
                    CircleObj.transform.DOScale(end, time).SetEase(Ease.OutQuad).OnComplete(() => {
                        isPlaying = false;
                        if (open)
                            img.enabled = false;
                        else {
                            CircleObj.SetActive(false);
                            defultColor = Color.black;
                        }
                        if (callBack != null)
                            callBack();
                    }).Play();
                }
                break;
            case MaskType.Normal:
                img.enabled = true;
                // Opening fades alpha from 1 to 0 and closing from 0 to 1: open gives end1 = 0, so
                // the start alpha is 1 - 0 = 1.
                float end1 = open ? 0 : 1;
                CircleObj.SetActive(false);
                img.color = new Color(defultColor.r, defultColor.g, defultColor.b, 1-end1 );
                // Killing the running tween on img keeps an earlier fade from finishing later and
                // overwriting this one's alpha, since Normal has no isPlaying guard.
                img.DOKill();
                img.DOFade(end1, time).OnComplete(() =>
                {
                    defultColor = Color.black;
                    if (callBack != null)
                        callBack();
                })
                    .Play();

                break;
            default:
                break;

        }
    }
	
}
