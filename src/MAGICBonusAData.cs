using System.Collections.Generic;

/// <summary>
/// Bonus A, the wild round: a second 18-cell screen, the wild cubes placed on it, the cells that
/// the wilds turn wild and the lines that screen pays.
/// </summary>
public class MAGICBonusAData
{
    private List<int> screen;
    private List<int> wild;
    private List<int> bonusWildIdxList;
    private MAGICLineResult lineResult;

    public List<int> getScreen()
    {
        return screen;
    }

    public void setScreen(List<int> screen)
    {
        this.screen = screen;
    }

    public List<int> getWild()
    {
        return wild;
    }

    public void setWild(List<int> wild)
    {
        this.wild = wild;
    }

    public List<int> getBonusWildIdxList()
    {
        return bonusWildIdxList;
    }

    public void setBonusWildIdxList(List<int> bonusWildIdxList)
    {
        this.bonusWildIdxList = bonusWildIdxList;
    }

    public MAGICLineResult getLineResult()
    {
        return lineResult;
    }

    public void setLineResult(MAGICLineResult lineResult)
    {
        this.lineResult = lineResult;
    }
}
