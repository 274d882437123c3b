/// <summary>
/// The screen of the SGJS (三國) slot game. Its own file is not part of the project; the seat
/// list opens it with the seat check's answer (SSgjsGameSeatVerifyResult), and the lobby hides it
/// when the seat is left.
/// </summary>
public class newSangoUI : BgSlotUI
{
    public newSangoUI() : base(global::Layer.Last)
    {
    }
}
