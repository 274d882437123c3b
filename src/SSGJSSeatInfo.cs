/// <summary>
/// One seat of an SGJS hall as the seat list shows it: the machine, who sits there and in what state
/// (0 free, 1 taken, 2 and 3 kept, 4 flagged), and the spins between its bonuses.
/// </summary>
public class SSGJSSeatInfo : MGDHSeatData
{
}
