/// <summary>
/// Item that adds a durationSec int to ItemBasic. The copy constructor leaves it at 0 until
/// setDurationSec runs.
/// </summary>
public class ItemSilentCard : ItemBasic
{
    private int durationSec;

    public ItemSilentCard(ItemBasic basic)
        : base(basic)
    {
    }
    public int getDurationSec()
    {
        return durationSec;
    }

    public void setDurationSec(int durationSec)
    {
        this.durationSec = durationSec;
    }
}
