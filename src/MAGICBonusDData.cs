using System.Collections.Generic;

/// <summary>
/// Bonus D, the magic number round (MagicBonusD): the multipliers on offer and the boxes in the
/// order they open (negative: the next multiplier, 0: empty, positive: the prize that ends the
/// round, then the unopened boxes), and the money of the round.
/// </summary>
public class MAGICBonusDData
{
    private List<int> multipleList;
    private List<int> resultList;
    private int totalScore;

    public List<int> getMultipleList()
    {
        return multipleList;
    }

    public void setMultipleList(List<int> multipleList)
    {
        this.multipleList = multipleList;
    }

    public List<int> getResultList()
    {
        return resultList;
    }

    public void setResultList(List<int> resultList)
    {
        this.resultList = resultList;
    }

    public int getTotalScore()
    {
        return totalScore;
    }

    public void setTotalScore(int totalScore)
    {
        this.totalScore = totalScore;
    }
}
