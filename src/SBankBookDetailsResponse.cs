using System.Collections.Generic;

/// <summary>
/// A page of bank book entries; hasDetailLeft tells whether older entries remain.
/// </summary>
public class SBankBookDetailsResponse
{
    public int errorCode;
    public bool hasDetailLeft;
    public List<SSimpleBankLog> bankBookDetails;
}
