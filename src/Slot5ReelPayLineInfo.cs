/// <summary>
/// One pay line of a five-reel slot table (SGBasicBin); SGBasicBin_AMFConfig copies the table's
/// members into it by field name, and nothing reads them yet.
/// </summary>
public class Slot5ReelPayLineInfo
{
}
