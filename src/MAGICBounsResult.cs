/// <summary>
/// The bonus rounds that a spin triggers; a round not triggered is null.
/// </summary>
public class MAGICBounsResult
{
    public MAGICBonusAData bonusA;
    public MAGICBonusBData bonusB;
    public MAGICBonusCData bonusC;
    public MAGICBonusDData bonusD;
}
