/// <summary>
/// The symbols that the LNSN win shows break apart, by their symbol ids (LNSN_SMB): the wild, the
/// dragon (the first special symbol) and the jasper (the second).
/// </summary>
public enum LNSNSymbol
{
    Wild = LNSN_SMB.WILD,
    Dragon = LNSN_SMB.SA,
    Jasper = LNSN_SMB.SB,
}
