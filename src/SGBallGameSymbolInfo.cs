/// <summary>
/// One symbol of the SG slot ball game (SGBasicBin); SGBasicBin_AMFConfig copies the table's
/// members into it by field name, and nothing reads them yet.
/// </summary>
public class SGBallGameSymbolInfo
{
}
