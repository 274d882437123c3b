/// <summary>
/// Asks for the bank book entries between two server times.
/// </summary>
public class CBankBookDetailsRequest
{
    private long startTime;
    private long endTime;

    public CBankBookDetailsRequest()
    {
    }

    public long getStartTime()
    {
        return startTime;
    }

    public void setStartTime(long startTime)
    {
        this.startTime = startTime;
    }

    public long getEndTime()
    {
        return endTime;
    }

    public void setEndTime(long endTime)
    {
        this.endTime = endTime;
    }
}
