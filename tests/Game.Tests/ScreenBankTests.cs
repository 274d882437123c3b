/*
 * Drives the bank screens through the test scene: the deposit amount check, the offer to set a
 * password, creating one and changing one. Each test logs in, types into fields and clicks buttons
 * by their hierarchy path, and feeds server replies with Receive followed by a frame before it
 * checks the result. Messages are compared with the game's text table by ID.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenBankTests : SceneTests
{
	[Fact]
	public void TheBankChecksTheAmountBeforeItAsksForThePassword()
	{
		TestScene.LogIn("Amy", 5, "5000");
		// Marks the password as set, so opening the bank goes straight to the amount check instead
		// of the offer that the test without it expects.
		LoginConfig.IsSetPassword = true;
		Transform bank = UIManager.instance.ShowUI<BankUI>().UIGameObject.transform;
		GameObject pwdWindow = bank.Find("PasswordWindow").gameObject;

		// Empty, zero and fractional amounts are each refused with the same text and the password
		// window never opens; the message is closed so the next try starts clear.
		foreach (string amount in new[] { "", "0", "1.5" })
		{
			TestScene.Type(bank, "GoldTool/GoldInput", amount);
			TestScene.Click(bank.Find("GoldTool/DepositBtn").gameObject);
			Assert.Equal(TestScene.Text(21925), TestScene.Message());
			Assert.False(pwdWindow.activeSelf);
			TestScene.CloseMessage();
		}

		// A comma-grouped amount such as "1,000" is accepted: the password window opens and no
		// message shows.
		TestScene.Type(bank, "GoldTool/GoldInput", "1,000");
		TestScene.Click(bank.Find("GoldTool/DepositBtn").gameObject);
		Assert.True(pwdWindow.activeSelf);
		Assert.Null(TestScene.Message());

		// The password window sends nothing without a password.
		TestScene.Click(bank.Find("PasswordWindow/ConfirmBtn").gameObject);
		Assert.Equal(TestScene.Text(21923), TestScene.Message());
		Assert.True(pwdWindow.activeSelf);
	}

	[Fact]
	public void WithoutABankPasswordTheBankOffersToSetOne()
	{
		// Without IsSetPassword set, just showing the bank puts up the text that offers to set a
		// password.
		TestScene.LogIn("Amy", 5, "5000");
		UIManager.instance.ShowUI<BankUI>();
		Assert.Equal(TestScene.Text(1204008), TestScene.Message());
	}

	[Fact]
	public void ANewBankPasswordIsTypedInCapitalsAndTheServersYesSetsIt()
	{
		TestScene.LogIn("Amy", 5, "5000");
		CreateBankPasswordUI create = UIManager.instance.ShowUI<CreateBankPasswordUI>();
		Transform screen = create.UIGameObject.transform;
		TestScene.Type(screen, "Input_Password", "abc1");
		// Lower-case letters typed into the field come back in capitals in the field itself.
		Assert.Equal("ABC1", screen.Find("Input_Password").GetComponent<InputField>().text);

		// An errorCode of SUCCESS in the create reply sets the flag and shows the success text;
		// pressing its OK button then hides the create screen.
		TestScene.Receive(MessageTypeID.S_BANK_CREATE_PASSWORD_INLOBBY_RESPONSE, new BankResponse { errorCode = (int)MessageErrorCode.SUCCESS });
		TestScene.Frame();
		Assert.True(LoginConfig.IsSetPassword);
		Assert.Equal(TestScene.Text(21926), TestScene.Message());
		TestScene.Click(UIManager.instance.GetUI<MessageBoxUI>().UIGameObject.transform.Find("System/Window_OK/OKBtn").gameObject);
		Assert.True(create.IsHide());
	}

	[Fact]
	public void ChangingThePasswordNeedsAllThreeFieldsAndALockoutTellsHowLongItLasts()
	{
		TestScene.LogIn("Amy", 5, "5000");
		Transform screen = UIManager.instance.ShowUI<ChangeBankPasswordUI>().UIGameObject.transform;
		TestScene.Type(screen, "Input_prePassword", "old1");
		TestScene.Type(screen, "Input_Password", "new1");
		// While the confirm field is empty nothing is sent and the screen still holds the Enter
		// hot key; once all three fields are filled the request goes out and the key is released.
		TestScene.Click(screen.Find("ConfirmBtn").gameObject);
		Assert.NotNull(HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter]);
		TestScene.Type(screen, "Input_rePassword", "new1");
		TestScene.Click(screen.Find("ConfirmBtn").gameObject);
		Assert.Null(HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter]);

		// A lockout reply carries the time it ends; the message is the lockout text, a line break,
		// then that time as TimerManager formats it.
		long until = 1700000000000L;
		TestScene.Receive(MessageTypeID.S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE,
			new BankResponse { errorCode = (int)MessageErrorCode.PASSWORD_ERROR_DISABLE_TIME, disableTime = until });
		TestScene.Frame();
		Assert.Equal(TestScene.Text(11217) + "\n" + TimerManager.instance.TransStringTimeTotal(until), TestScene.Message());
	}
}
