using System;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenBankTests : IDisposable
{
	public ScreenBankTests() { ScreenScene.Open(); }

	public void Dispose() { ScreenScene.Close(); }

	[Fact]
	public void TheBankChecksTheAmountBeforeItAsksForThePassword()
	{
		ScreenScene.LogIn("Amy", 5, "5000");
		LoginConfig.IsSetPassword = true;
		Transform bank = UIManager.instance.ShowUI<BankUI>().UIGameObject.transform;
		GameObject pwdWindow = bank.Find("PasswordWindow").gameObject;
		ScreenScene.Click(bank.Find("PasswordWindow/CancelBtn").gameObject);   // closed, as in the prefab

		foreach (string amount in new[] { "", "0" })
		{
			ScreenScene.Type(bank, "GoldTool/GoldInput", amount);
			ScreenScene.Click(bank.Find("GoldTool/DepositBtn").gameObject);
			Assert.Equal(ScreenScene.Text(21925), ScreenScene.Message());
			Assert.False(pwdWindow.activeSelf);
			ScreenScene.CloseMessage();
		}

		ScreenScene.Type(bank, "GoldTool/GoldInput", "1,000");
		ScreenScene.Click(bank.Find("GoldTool/DepositBtn").gameObject);
		Assert.True(pwdWindow.activeSelf);
		Assert.Null(ScreenScene.Message());

		// The password window sends nothing without a password.
		ScreenScene.Click(bank.Find("PasswordWindow/ConfirmBtn").gameObject);
		Assert.Equal(ScreenScene.Text(21923), ScreenScene.Message());
		Assert.True(pwdWindow.activeSelf);
	}

	[Fact]
	public void WithoutABankPasswordTheBankOffersToSetOne()
	{
		ScreenScene.LogIn("Amy", 5, "5000");
		UIManager.instance.ShowUI<BankUI>();
		Assert.Equal(ScreenScene.Text(1204008), ScreenScene.Message());
	}

	[Fact]
	public void ANewBankPasswordIsTypedInCapitalsAndTheServersYesSetsIt()
	{
		ScreenScene.LogIn("Amy", 5, "5000");
		CreateBankPasswordUI create = UIManager.instance.ShowUI<CreateBankPasswordUI>();
		Transform screen = create.UIGameObject.transform;
		ScreenScene.Type(screen, "Input_Password", "abc1");
		Assert.Equal("ABC1", screen.Find("Input_Password").GetComponent<InputField>().text);

		ScreenScene.Receive(MessageTypeID.S_BANK_CREATE_PASSWORD_INLOBBY_RESPONSE, new BankResponse { errorCode = (int)MessageErrorCode.SUCCESS });
		ScreenScene.Frame();
		Assert.True(LoginConfig.IsSetPassword);
		Assert.Equal(ScreenScene.Text(21926), ScreenScene.Message());
		ScreenScene.Click(UIManager.instance.GetUI<MessageBoxUI>().UIGameObject.transform.Find("System/Window_OK/OKBtn").gameObject);
		Assert.True(create.IsHide());
	}

	[Fact]
	public void ChangingThePasswordNeedsAllThreeFieldsAndALockoutTellsHowLongItLasts()
	{
		ScreenScene.LogIn("Amy", 5, "5000");
		Transform screen = UIManager.instance.ShowUI<ChangeBankPasswordUI>().UIGameObject.transform;
		ScreenScene.Type(screen, "Input_prePassword", "old1");
		ScreenScene.Type(screen, "Input_Password", "new1");
		ScreenScene.Click(screen.Find("ConfirmBtn").gameObject);
		Assert.NotNull(HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter]);
		ScreenScene.Type(screen, "Input_rePassword", "new1");
		ScreenScene.Click(screen.Find("ConfirmBtn").gameObject);
		Assert.Null(HotKeyManager.GameHotKey[HotKeyManager.HotKey.Enter]);

		long until = 1700000000000L;
		ScreenScene.Receive(MessageTypeID.S_BANK_CHANGE_PASSWORD_INLOBBY_RESPONSE,
			new BankResponse { errorCode = (int)MessageErrorCode.PASSWORD_ERROR_DISABLE_TIME, disableTime = until });
		ScreenScene.Frame();
		Assert.Equal(ScreenScene.Text(11217) + "\n" + TimerManager.instance.TransStringTimeTotal(until), ScreenScene.Message());
	}
}
