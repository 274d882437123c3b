/// <summary>
/// Leaves a machine, keeping the seat for the player when iskeep is set.
/// </summary>
public class SlotGameLeaveRequest : SlotBasicGameMessageRequest, IIsKeep
{
    private bool iskeep;

    public bool Iskeep()
    {
        return iskeep;
    }

    public void setIskeep(bool iskeep)
    {
        this.iskeep = iskeep;
    }
}
