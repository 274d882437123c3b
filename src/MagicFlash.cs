/*
 * Pulses an Image's alpha forever with DOTween fades, starting again from transparent each time
 * the component is enabled.
 */
using DG.Tweening;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 閃爍
/// </summary>
public class MagicFlash : MonoBehaviour
{
    public float lightTime = 2.0f;
    public float unlightTime = 2.0f;
    public Ease lightEase;
    public Ease unlightEase;
    public float light = 0.5f;
    public float unlight = 0.2f;
    public float lightRate;
    public float unlightRate;
    public Image image;

    void Awake()
    {
        // Overwrites any image set in the inspector with the Image on this object.
        image = GetComponent<Image>();
    }

    void OnEnable()
    {
        // Stops the previous Flash loop so that enabling the component again does not run two
        // loops at once.
        this.StopAllCoroutines();
        image.color = new Color(1, 1, 1, 0);
        StartCoroutine(Flash());
    }

    IEnumerator Flash()
    {
        while (true)
        {
            // With the defaults, alpha fades to 0.5 over 2 s and then to 0.2 over 2 s, with waits
            // of lightRate and unlightRate after each fade.
            yield return image.DOFade(light, lightTime).SetEase(lightEase).Coroutine();
            yield return new WaitForSeconds(lightRate);
            yield return image.DOFade(unlight, unlightTime).SetEase(unlightEase).Coroutine();
            yield return new WaitForSeconds(unlightRate);
        }
    }
}
