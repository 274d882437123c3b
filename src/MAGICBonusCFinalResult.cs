/// <summary>
/// A box of bonus C's final pick: a multiplier of the rounds' money when multiple is set, else a
/// sum of money.
/// </summary>
public class MAGICBonusCFinalResult
{
    private bool multiple;
    private int value;

    public bool isMultiple()
    {
        return multiple;
    }

    public void setMultiple(bool multiple)
    {
        this.multiple = multiple;
    }

    public int getValue()
    {
        return value;
    }

    public void setValue(int value)
    {
        this.value = value;
    }
}
