/*
 * Plain data object for the fruit slot's seat-verify response, with getter and setter pairs for
 * the symbols, cherry and bell lines, machine jackpot, unfull value, used item id, gain-rate id
 * and gain-rate data. No value is checked or converted. It exposes this data through the slot-game
 * and gain-rate interfaces it implements.
 */
using System.Collections.Generic;
public class SFruitDoSeatVerifyResponse : ISlotGameDoSeatVerifyResponse, IGainRateDatas, IGainRateID{
	
	private List<int> symbol;
	private List<string> cherryline;
	private List<string> bellline;
	private int machineJp;
	private int unfull;
    private string useItemId;
    private int gainRateID;
    private List<SGainRateData> gainRateDatas;

    public SFruitDoSeatVerifyResponse()
    {
    }

    public int getUnfull()
    {
        return this.unfull;
    }

    public void setUnfull(int unfull)
    {
        this.unfull = unfull;
    }

    public List<int> getSymbol()
    {
        return this.symbol;
    }

    public void setSymbol(List<int> symbol)
    {
        // The list reference itself is stored, so later changes the caller makes to that list show
        // through getSymbol; the other list setters behave the same way.
        this.symbol = symbol;
    }

    public List<string> getCherryline()
    {
        return this.cherryline;
    }

    public void setCherryline(List<string> cherryline)
    {
        this.cherryline = cherryline;
    }

    public List<string> getBellline()
    {
        return this.bellline;
    }

    public void setBellline(List<string> bellline)
    {
        this.bellline = bellline;
    }

    public int getMachineJp()
    {
        return this.machineJp;
    }

    public void setMachineJp(int machineJp)
    {
        this.machineJp = machineJp;
    }

    public string getUseItemId()
    {
        return this.useItemId;
    }

    public void setUseItemId(string useItemId)
    {
        this.useItemId = useItemId;
    }

    public int getGainRateID()
    {
        return this.gainRateID;
    }

    public void setGainRateID(int gainRateID)
    {
        this.gainRateID = gainRateID;
    }

    public List<SGainRateData> getGainRateDatas()
    {
        return this.gainRateDatas;
    }

    public void setGainRateDatas(List<SGainRateData> gainRateDatas)
    {
        this.gainRateDatas = gainRateDatas;
    }
}
