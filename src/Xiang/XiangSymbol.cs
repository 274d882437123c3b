/*
 * A single reel symbol that shows one of several SpriteSheetOld components, chosen through State.
 * Setting symbol stores the enum value and uses its number as the sheet index. State.List must
 * therefore hold one sheet per Symbol value in enum order, as CreateSpriteSheets builds it. Each
 * index change calls OnChange, which enables only the chosen sheet. Awake picks a random symbol.
 */
using UnityEngine;
using System;
using System.IO;

namespace Xiang
{
    public class XiangSymbol : MonoBehaviour, IStateRectransform
    {
        private RectTransform m_rectTransform;
        public StateSpriteSheet State;
        private XiangSymbol.Symbol m_symbol;
        public string SymbolPath = "Art/Texture_Android/Xiang/symbol";
        public string SearchPattern = "*.png";

        public enum Symbol
        {
            armor,
            axe,
            canon,
            helmet,
            Liuban,
            Scatter,
            shield,
            Xiang,
            Yugi
        }

        public XiangSymbol()
        {
            State = new StateSpriteSheet(OnChange);
        }

        /// <summary>
        /// Runs ResetOnDirty before writing the index; for example, Xiang (value 7) selects
        /// State.List[7].
        /// </summary>
        public Symbol symbol
        {
            get { return m_symbol; }
            set
            {
                ResetOnDirty();
                State.Index = (int)(m_symbol = value);
            }
        }

        /// <summary>
        /// Calls Reset when the sheet list's count differs from the number of Symbol values, or
        /// when any entry is null.
        /// </summary>
        private void ResetOnDirty()
        {
            var symbol = Enum.GetValues(typeof(Symbol));

            if (symbol.Length != State.List.Count)
            {
                Reset();
                return;
            }

            foreach (var i in State.List)
            {
                if (i == null)
                {
                    Reset();
                    break;
                }
            }
        }

        private void Reset()
        {
        }

        /// <summary>
        /// Starts a new State with the same callback. It then destroys the SpriteSheetOld
        /// components on this object one at a time until none remain.
        /// </summary>
        private void ClearSpriteSheets()
        {
            State = new StateSpriteSheet(OnChange);
            SpriteSheetOld spriteSheet;
            while ((spriteSheet = GetComponent<SpriteSheetOld>()) != null)
            {
                DestroyImmediate(spriteSheet);
            }
        }

        private void CreateSpriteSheets()
        {
            foreach (var i in Enum.GetValues(typeof(Symbol)))
            {
                State.List.Add(CreateSpriteSheet((Symbol)i));
            }
        }

        private SpriteSheetOld CreateSpriteSheet(Symbol symbol)
        {
            var spriteSheet = gameObject.AddComponent<SpriteSheetOld>();

            var path = string.Format("{0}/{1}", SymbolPath, symbol.ToString());


            DirectoryInfo info = new DirectoryInfo(string.Format("{0}/{1}/", Application.dataPath, path));


            return spriteSheet;
        }

        /// <summary>
        /// Enables only the newly selected sheet and disables the rest, then calls StopAt(10) on
        /// it.
        /// </summary>
        private void OnChange(SpriteSheetOld spriteSheet)
        {
            foreach (var i in State.List)
            {
                i.enabled = i == spriteSheet;
            }
            spriteSheet.StopAt(10);
        }

        public void SetIndex(int index)
        {
            State.Index = index;
        }

        /// <summary>
        /// Fetches the RectTransform on first use and caches it.
        /// </summary>
        public RectTransform GetRectTransform()
        {
            return m_rectTransform ?? (m_rectTransform = GetComponent<RectTransform>());
        }

        private void Awake()
        {
            symbol = (XiangSymbol.Symbol)UnityEngine.Random.Range(0, Enum.GetValues(typeof(Symbol)).Length);
        }
    }
}
