/*
 * Holds SpriteSheetOld values as a State, passing the change callback to the base.
 */
using UnityEngine;
using System;

namespace Xiang
{
    [Serializable]
    public class StateSpriteSheet : State<SpriteSheetOld>
    {
        public StateSpriteSheet(Action<SpriteSheetOld> onChange) : base(onChange) { }

    }
}
