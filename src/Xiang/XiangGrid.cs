/*
 * Spins one reel column of XiangSymbol children by sliding Symbols down one symbol height, then
 * snapping it back while shifting each symbol's index down one slot. Repeating this gives an
 * endless scroll. SpinStart begins the spin, SetAnswer supplies the index to land on, and SpinStop
 * ends the remaining count. After the last step it eases to a stop and calls the onEnd given to
 * SpinStart.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

namespace Xiang
{
    public class XiangGrid : MonoBehaviour
    {
        public RectTransform Symbols;
        public float Speed = 0.1f;
        private List<XiangSymbol> m_list;
        private RectTransform m_rectTransform;
        private int m_count;
        private Action m_onEnd;

        private int m_answer;

        private void Awake()
        {
            m_list = new List<XiangSymbol>(GetComponentsInChildren<XiangSymbol>());
            m_rectTransform = GetComponent<RectTransform>();
        }

        /// <summary>
        /// Resets this instance.
        /// </summary>
        private void Reset()
        {
            // Index i takes index i - 1, from last to first, so nothing is overwritten before it
            // is copied. The top slot gets the answer once it is set and the count is used up;
            // otherwise it gets a random sheet.
            for (int i = m_list.Count - 1; i > 0; i--)
            {
                m_list[i].State.Index = m_list[i - 1].State.Index;
            }
            m_list[0].State.Index = m_answer >= 0 && m_count <= 0 ? m_answer : UnityEngine.Random.Range(0, m_list[0].State.List.Count);
            Symbols.anchoredPosition = Vector2.zero;
        }

        public void SpinStart(int count, Action onEnd)
        {
            m_onEnd = onEnd;
            m_count = count;
            Symbols.DoMoveY(-m_list[0].GetRectTransform().rect.height, Speed * 3, Spining, DG.Tweening.Ease.InBack);
            m_answer = -1;
            m_list[1].State.List[m_list[1].State.Index].StopAt(10);
        }

        public void SpinStop()
        {
            m_count = 0;
        }

        private void Spining()
        {
            Action onEnd = () =>
            {
                Spining();
            };
            Reset();

            // This is a post-decrement, so with count 2 the checks see 2, 1, 0 and then -1, giving
            // three linear steps before ending. The reel keeps spinning while no answer is set.
            if (m_count-- < 0 && m_answer >= 0)
            {
                onEnd = () =>
                {
                    SpinEnd();
                };
            }

            Symbols.DoMoveY(-m_list[0].GetRectTransform().rect.height, Speed, new UIManager.VoidDelegate(onEnd.Invoke), DG.Tweening.Ease.Linear);
        }

        private void SpinEnd()
        {
            Reset();
            Symbols.DoMoveY(-m_list[0].GetRectTransform().rect.height, Speed * 3, delegate ()
           {
               Reset();
               m_onEnd();
           }, DG.Tweening.Ease.OutBack);
        }

        public void SetAnswer(int index)
        {
            m_answer = index;
        }

        public void PlaySpriteSheet()
        {
            m_list[1].State.List[m_list[1].State.Index].Play();
        }
    }
}
