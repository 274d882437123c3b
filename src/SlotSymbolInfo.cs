/// <summary>
/// One symbol of a slot table (SGBasicBin), copied from the table by field name.
/// </summary>
public class SlotSymbolInfo
{
    public int symbolId;
}
