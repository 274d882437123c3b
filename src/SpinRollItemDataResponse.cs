/*
 * Reply pairing an int error code with an SSimpleItem list. The list is null until setItemlist
 * runs and is stored by reference.
 */
using System.Collections.Generic;
public class SpinRollItemDataResponse
{
    private List<SSimpleItem> itemlist;
    private int errorCode;

    public SpinRollItemDataResponse()
    {
    }

    public int getErrorCode()
    {
        return errorCode;
    }

    public void setErrorCode(int errorCode)
    {
        this.errorCode = errorCode;
    }

    public List<SSimpleItem> getItemlist()
    {
        return itemlist;
    }

    public void setItemlist(List<SSimpleItem> itemlist)
    {
        this.itemlist = itemlist;
    }
}
