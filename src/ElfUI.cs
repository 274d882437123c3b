/// <summary>
/// The screen of the ELF slot game (古墓之森). The game's own files are not part of the project;
/// the lobby opens this screen on a seat and hides it when the seat is left.
/// </summary>
public class ElfUI : BgSlotUI
{
    public ElfUI() : base(global::Layer.Last)
    {
    }
}
