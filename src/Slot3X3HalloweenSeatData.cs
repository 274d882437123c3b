using System.Collections.Generic;

/// <summary>
/// One seat of a Halloween hall as the seat list shows it: the machine, who sits there and in what
/// state (0 free, 1 taken, 2 and 3 kept, 4 flagged), the spins between its bonuses and the lights
/// of its board.
/// </summary>
public class Slot3X3HalloweenSeatData : MGDHSeatData, IHalloweenLight
{
    /// <summary>
    /// The lights of the machine's board that the seat history shows lit.
    /// </summary>
    private List<Slot3X3HalloweenLightStat> light = new List<Slot3X3HalloweenLightStat>();

    public List<Slot3X3HalloweenLightStat> getLight()
    {
        return light;
    }

    public void setLight(List<Slot3X3HalloweenLightStat> light)
    {
        this.light = light;
    }
}
