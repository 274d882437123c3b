using System.Collections.Generic;

/// <summary>
/// Bonus C: the pick rounds, the final pick with the boxes not picked, and the money of the whole
/// bonus.
/// </summary>
public class MAGICBonusCData
{
    private List<MAGICBonusCResult> resultList;
    private MAGICBonusCFinalResult finalSelect;
    private List<MAGICBonusCFinalResult> finalOtherList;
    private int totalScore;

    public List<MAGICBonusCResult> getResultList()
    {
        return resultList;
    }

    public void setResultList(List<MAGICBonusCResult> resultList)
    {
        this.resultList = resultList;
    }

    public MAGICBonusCFinalResult getFinalSelect()
    {
        return finalSelect;
    }

    public void setFinalSelect(MAGICBonusCFinalResult finalSelect)
    {
        this.finalSelect = finalSelect;
    }

    public List<MAGICBonusCFinalResult> getFinalOtherList()
    {
        return finalOtherList;
    }

    public void setFinalOtherList(List<MAGICBonusCFinalResult> finalOtherList)
    {
        this.finalOtherList = finalOtherList;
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
