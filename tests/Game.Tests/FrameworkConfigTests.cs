/*
 * Checks the config tables that the game reads from bin files. These are the string table of the
 * language, the login's platform error texts and per-country phone patterns, the lobby's game
 * names and server modules, and the VIP level rows. Every lookup of a key the table lacks gives an
 * empty string. A loader that names an absent file throws FileNotFoundException.
 */
using System.IO;
using UnityEngine;
using Xunit;

public class FrameworkConfigTests
{
	[Fact]
	public void AStringIsLookedUpByIdInTheTableOfTheLanguage()
	{
		Assert.Equal("連線逾時，請稍後再試", StringTable_AMFConfig.instance.GetString(1002001));
		Assert.StartsWith("累積經驗 {0}\nVIP {1}\n", StringTable_AMFConfig.instance.GetString(1301040));   // the table's \n is a new line
	}

	[Fact]
	public void AnIdThatTheTableLacksGivesNoTextAndIsNotFound()
	{
		string text;
		// For an absent id, GetString gives an empty string and TryGetString gives false, so a
		// caller can tell a missing entry apart from one whose text is empty.
		Assert.Equal("", StringTable_AMFConfig.instance.GetString(42));
		Assert.False(StringTable_AMFConfig.instance.TryGetString(42, out text));
	}

	[Fact]
	public void TheLoginGetsItsTextForAPlatformErrorAndThePhonePatternOfACountry()
	{
		Assert.Equal("帳號或密碼錯誤", MultiCountry_DataConfig.Platform_ErrorMsgGet("1002"));
		Assert.Equal("", MultiCountry_DataConfig.Platform_ErrorMsgGet("9999"));   // the platform's own text is shown
		// The pattern for country code 886 accepts the ten digits of 0912345678. The next line
		// shows it rejects the nine digits of 091234567.
		Assert.Matches(RegularExp.Mobile("886"), "0912345678");
		Assert.DoesNotMatch(RegularExp.Mobile("886"), "091234567");
	}

	[Fact]
	public void TheLobbyGetsTheNameAndServerModuleOfEachGame()
	{
		Assert.Equal("水果機", BasicSetting_AMFConfig.instance.GetGameName("FRUIT"));
		Assert.Equal("fruitmodule", BasicSetting_AMFConfig.instance.GetModuleID("FRUIT"));
		// An unknown game code gives an empty name rather than an error.
		Assert.Equal("", BasicSetting_AMFConfig.instance.GetGameName("NO_SUCH_GAME"));
	}

	[Fact]
	public void TheHighestVipLevelLeavesTheRowThatALevelReaches()
	{
		Assert.Equal(9, LevelInfo_AMFConfig.instance.GetMaxVipLevel());
		Assert.Equal(1, LevelInfo_AMFConfig.instance.GetVIPInfoByLevel(3).getLevel());   // the row of player level 1, the highest that 3 reaches
	}

	/// <summary>
	/// A loader whose constructor names a file that does not exist. The test expects the
	/// constructor itself to throw, with the file name in the message.
	/// </summary>
	class MissingTable : AMFConfigLoader
	{
		public MissingTable()
		{
			LoadFromPath("NoSuchBin.bin");
		}
	}

	[Fact]
	public void AMissingTableFileIsAnError()
	{
		FileNotFoundException e = Assert.Throws<FileNotFoundException>(() => new MissingTable());
		Assert.Contains("NoSuchBin.bin", e.Message);
	}
}
