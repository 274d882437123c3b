/*
 * Checks that parseContacts turns a comma list of name|phone pairs into contacts, skips empty or
 * phone-less entries, and returns null rather than an empty list when there is no message.
 */
using System.Collections.Generic;
using Assets.Script;
using Xunit;

public class ParsePhoneNumberTests
{
	[Fact]
	public void ContactsAreNamePhonePairsAndEntriesWithoutAPhoneAreSkipped()
	{
		List<Contact> contacts = ParsePhoneNumber.parseContacts("Amy|0912345678,,Bob|0922333444,Carl|");
		Assert.Equal(new[] { "Amy=0912345678", "Bob=0922333444" }, contacts.ConvertAll(c => c.ToString()));
	}

	[Fact]
	public void NoMessageGivesNoList()
	{
		Assert.Null(ParsePhoneNumber.parseContacts(""));
		Assert.Null(ParsePhoneNumber.parseContacts(null));
	}
}
