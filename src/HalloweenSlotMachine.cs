using System.Collections.Generic;

/// <summary>
/// The Halloween 3X3 machine: three reels of three symbols. Cells are counted row by row (row j,
/// reel i is j * 3 + i), as SlotPlay2 counts them.
/// </summary>
public class HalloweenSlotMachine : SlotMechine
{
    /// <summary>
    /// Plays the win animation of the given cells and stops the others.
    /// </summary>
    public void SymbolAnimPlay(int[] symbols)
    {
        SlotPlay2(symbols);
    }

    /// <summary>
    /// Stops the given cells and shows their first frame.
    /// </summary>
    public void SymbolAnimStop(int[] symbols)
    {
        List<SlotOld> slots = listSlot;
        foreach (int cell in symbols)
        {
            StateSpriteSheet sheet = slots[cell % slots.Count].stateSpriteSheets[cell / slots.Count];
            sheet.gears.Gear.Play(false);
            sheet.gears.Gear.gears.Index = 0;
        }
    }
}
