/*
 * Checks the login and register screens' input rules and their handling of platform replies.
 * PlayerPlatform's password, email and mobile-number checks are called directly. LoginUI and
 * RegisterUI are shown through UIManager, and TestScene types into their fields, clicks their
 * buttons and reads the message box, whose text is compared with string-table entries. The result
 * callbacks CallLoginResult and CallRegisterResult are fed JSON replies, so the mapping from
 * errcode to text is tested without a connection. OpenPhonePage closes any open message before
 * each attempt, so an assertion reads the text of its own attempt.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenLoginTests : SceneTests
{
	[Fact]
	public void APasswordNeedsBothLettersAndDigitsAndNothingElse()
	{
		PlayerPlatform platform = PlayerPlatform.Instance;
		// "abc123" holds both letters and digits. The next two fail for lacking one kind. The last
		// fails for the space, which shows that any other character is refused even when both
		// kinds are present.
		Assert.True(platform.IsPassword("abc123"));
		Assert.False(platform.IsPassword("abcdef"));
		Assert.False(platform.IsPassword("123456"));
		Assert.False(platform.IsPassword("abc 123"));
	}

	[Fact]
	public void AnEmailNeedsAUserADomainAndADottedEnding()
	{
		PlayerPlatform platform = PlayerPlatform.Instance;
		// A dotted domain passes. A domain with no dot fails, and so does trailing text after a
		// valid address, so the whole string must match.
		Assert.True(platform.IsEmail("amy.lee@mail.example.com"));
		Assert.False(platform.IsEmail("amy@example"));
		Assert.False(platform.IsEmail("amy@example.com and more"));
	}

	[Fact]
	public void AMobileNumberMustMatchTheWholeRuleOfItsCountry()
	{
		PlayerPlatform platform = PlayerPlatform.Instance;
		// Under the "886" rule a ten-digit number passes and the same number with one more digit
		// fails, so the rule must match the whole string and not just a prefix. Under the "853"
		// rule an eight-digit number passes and the ten-digit number is refused.
		Assert.True(platform.IsMatch("0912345678", RegularExp.Mobile("886")));
		Assert.False(platform.IsMatch("09123456789", RegularExp.Mobile("886")));
		Assert.True(platform.IsMatch("61234567", RegularExp.Mobile("853")));
		Assert.False(platform.IsMatch("0912345678", RegularExp.Mobile("853")));
	}

	[Fact]
	public void LoginAsksForTheAccountThenThePasswordBeforeItCallsThePlatform()
	{
		Transform login = UIManager.instance.ShowUI<LoginUI>().UIGameObject.transform;
		GameObject loginBtn = login.Find("LoginPage/LoginBtn").gameObject;

		// An empty account is refused with the account text even though the password is valid, so
		// the account is checked first.
		TestScene.Type(login, "LoginPage/Account_Input", "");
		TestScene.Type(login, "LoginPage/Password_Input", "abc123");
		TestScene.Click(loginBtn);
		Assert.Equal(TestScene.Text(1102013), TestScene.Message());

		TestScene.Type(login, "LoginPage/Account_Input", "amy");
		TestScene.Type(login, "LoginPage/Password_Input", "");
		TestScene.Click(loginBtn);
		// With an account given, the empty password gets its own text, and the button is still
		// interactable after the refusal.
		Assert.Equal(TestScene.Text(21923), TestScene.Message());
		Assert.True(loginBtn.GetComponent<Button>().interactable);
	}

	[Fact]
	public void APlatformErrorShowsTheTableTextOfItsCodeOrElseThePlatformsOwnText()
	{
		LoginUI login = UIManager.instance.ShowUI<LoginUI>();
		// Code 1002 has an entry in the table. Code 9999 has none, so the platform's errmsg is
		// shown as it stands. Code 0 with an empty open_id still ends in an error text rather than
		// a login.
		login.CallLoginResult("{\"errcode\":\"1002\",\"errmsg\":\"bad account\"}");
		Assert.Equal(TestScene.Text(1103005), TestScene.Message());
		login.CallLoginResult("{\"errcode\":\"9999\",\"errmsg\":\"platform closed\"}");
		Assert.Equal("platform closed", TestScene.Message());
		login.CallLoginResult("{\"errcode\":\"0\",\"errmsg\":\"\",\"open_id\":\"\"}");
		Assert.Equal(TestScene.Text(1103004), TestScene.Message());
	}

	/// <summary>
	/// Shows the register screen's phone page with the three fields filled and runs one frame so
	/// the page reacts to the input.
	/// </summary>
	static Transform OpenPhonePage(string number, string password, string confirm)
	{
		// Closes the previous message first, so that TestScene.Message reads only what the next
		// click produces.
		TestScene.CloseMessage();
		Transform page = UIManager.instance.ShowUI<RegisterUI>().UIGameObject.transform.Find("Phone_RegisterPage");
		TestScene.Type(page, "Register_Number_Input", number);
		TestScene.Type(page, "Password_Setting_Input", password);
		TestScene.Type(page, "Password_Confirm_Input", confirm);
		TestScene.Frame();   // the SMS button turns on once the three fields are filled
		return page;
	}

	[Fact]
	public void TheSmsCodeIsAskedOnlyForANumberOfTheCountryAndAMatchingLettersAndDigitsPassword()
	{
		// "12345" does not fit the number rule, yet the page stays open and shows the number text.
		Transform page = OpenPhonePage("12345", "abc123", "abc123");
		Assert.True(page.gameObject.activeInHierarchy);
		TestScene.Click(page.Find("SMSBtn").gameObject);
		Assert.Equal(TestScene.Text(1405019), TestScene.Message());

		// The test keeps using the page from the first call, so it relies on ShowUI giving back
		// the same screen objects.
		OpenPhonePage("0912345678", "abc123", "abc124");
		TestScene.Click(page.Find("SMSBtn").gameObject);
		Assert.Equal(TestScene.Text(1102017), TestScene.Message());

		OpenPhonePage("0912345678", "123456", "123456");
		TestScene.Click(page.Find("SMSBtn").gameObject);
		Assert.Equal(TestScene.Text(1405022), TestScene.Message());
		// After a refusal the number field is still editable.
		Assert.True(page.Find("Register_Number_Input").GetComponent<InputField>().interactable);
	}

	[Fact]
	public void ThePasswordRulePagesBackgroundClosesItAloneAndTakesItsEscWithIt()
	{
		Transform page = OpenPhonePage("", "", "");
		// The Esc handler count is taken before the rule page opens. An equal count afterwards
		// shows that closing the page through its background removed the Esc entry it added.
		int escs = HotKeyManager.Escmanger.Count;
		TestScene.Click(page.Find("PasswordRuleBtn").gameObject);
		TestScene.Click(page.parent.Find("PasswordRulePage/BG/BlockPage").gameObject);
		Assert.False(page.parent.Find("PasswordRulePage").gameObject.activeSelf);
		Assert.True(page.gameObject.activeSelf);
		Assert.Null(TestScene.Message());
		Assert.Equal(escs, HotKeyManager.Escmanger.Count);
	}

	[Fact]
	public void ATakenAccountShowsTheTableTextOfTheRegisterError()
	{
		RegisterUI register = UIManager.instance.ShowUI<RegisterUI>();
		// Code 1003 maps to a table text. AccountKey is still empty afterwards, so a failed
		// register stores no account.
		register.CallRegisterResult("{\"errcode\":\"1003\",\"errmsg\":\"taken\"}");
		Assert.Equal(TestScene.Text(1103006), TestScene.Message());
		Assert.Equal("", PlayerPrefs.GetString("AccountKey", ""));
	}
}
