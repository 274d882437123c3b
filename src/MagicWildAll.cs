/*
 * Animates one wild piece moving onto another. After a witch animation and a delay, the piece at
 * target appears, shakes, flashes white, travels to the position of the piece at to, and flashes
 * white again, staying lit. PlayEnd fades it out, hides it and restores the position Play saved,
 * so each Play needs its PlayEnd for the same target before another Play overwrites pos.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MagicWildAll : MonoBehaviour
{
    public Transform[] wildTransform;
    public Image[] wildWhite;
    private Vector3 pos;
    public float[] delay;
    public float[] shake;
    public Vector3 shakeLevel;
    public float[] light1;
    public float[] unlight1;
    public float[] move;
    public Ease[] moveEase;
    public float[] moveEndDelay;
    public float[] light2;
    public float[] unlight2;
    public float[] level;

    public IEnumerator Play(int target, int to)
    {
        // 開始魔方位移特效
        if (target == 0)
        {
            Witch_Controller.Instance.PlayAnim("Wild_Right");
        }
        else
        {
            Witch_Controller.Instance.PlayAnim("Wild_Left");
        }

        // Every timing array is indexed by target, so each one needs an entry for every target
        // that is used.
        yield return new WaitForSeconds(delay[target]);
        wildTransform[target].gameObject.SetActive(true);
        yield return wildTransform[target].DOShakePosition(shake[target], shakeLevel).Coroutine();
        yield return wildWhite[target].DOFade(1, light1[target]).Coroutine();
        // This fade-out is not yielded, so it runs while the move below begins.
        wildWhite[target].DOFade(0, unlight1[target]);
        pos = wildTransform[target].position;
        // The overshoot is 1.70158, the usual DOTween default, scaled by level[target]; a level of
        // 2 gives 3.40316 for Back-type eases.
        yield return wildTransform[target].DOMove(wildTransform[to].position, move[target]).SetEase(moveEase[target], 1.70158f * level[target]).Coroutine();
        yield return new WaitForSeconds(moveEndDelay[target]);
        yield return wildWhite[target].DOFade(1, light2[target]).Coroutine();
    }
    public IEnumerator PlayEnd(int target, int to)
    {
        // Kills any fade still running on the white image so that the closing fade starts from its
        // current alpha.
        wildWhite[target].DOKill();
        yield return wildWhite[target].DOFade(0, unlight2[target]).Coroutine();
        wildTransform[target].gameObject.SetActive(false);
        wildTransform[target].position = pos;
    }
    private void Update()
    {

    }
}
