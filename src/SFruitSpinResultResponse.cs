/// <summary>
/// Holds the fruit slot's spin score data behind a getter and a setter.
/// </summary>
public class SFruitSpinResultResponse{
	private FruitSpinScoreData scoredata;
    public SFruitSpinResultResponse(){

    }

    public FruitSpinScoreData getScoredata(){
        return scoredata;
    }

    public void setScoredata(FruitSpinScoreData scoredata){
        this.scoredata = scoredata;
    }

}
