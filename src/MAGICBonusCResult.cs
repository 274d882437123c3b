using System.Collections.Generic;

/// <summary>
/// One pick round of bonus C: the money picked and the money of the boxes not picked.
/// </summary>
public class MAGICBonusCResult
{
    private int selectMoney;
    private List<int> otherMoneys;

    public int getSelectMoney()
    {
        return selectMoney;
    }

    public void setSelectMoney(int selectMoney)
    {
        this.selectMoney = selectMoney;
    }

    public List<int> getOtherMoneys()
    {
        return otherMoneys;
    }

    public void setOtherMoneys(List<int> otherMoneys)
    {
        this.otherMoneys = otherMoneys;
    }
}
