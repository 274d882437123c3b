/// <summary>
/// GUID type data structure definition.
/// It is warpped with 3 int type numbers.
/// </summary>
public class GUID
{
    /// <summary>
    /// The First number of the guid.
    /// </summary>
    public int firstId;
    /// <summary>
    /// The Second number of the guid.
    /// </summary>
    public int secId;
    /// <summary>
    /// The Third number of the guid.
    /// </summary>
    public int lastId;

    public GUID() { }

    /*
        set data , use int array
    */
    public void SetValueByArray(int[] value)
    {
        // The array needs at least three entries, or an IndexOutOfRangeException is thrown; any
        // extra entries are ignored, and a null array throws.
        firstId = value[0];
        secId = value[1];
        lastId = value[2];
    }

    public void SetValueByGUID(GUID value)
    {
        // Copies the three numbers instead of sharing the reference; a null value throws.
        firstId = value.firstId;
        secId = value.secId;
        lastId = value.lastId;
    }

    public override string ToString()
    {
        // Joins the three numbers with pipe characters; for example 1, 2, 3 gives "1|2|3".
        return firstId + "|" + secId + "|" + lastId;
    }
}
