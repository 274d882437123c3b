/// <summary>
/// One win score effect of the SG slot table (SGBasicBin); SGBasicBin_AMFConfig copies the table's
/// members into it by field name, and nothing reads them yet.
/// </summary>
public class SGWinScoreEffect
{
}
