/*
 * Tests the settings screen and the audio manager through the scene harness. The cases are
 * sound-effect playback, the chat-notify and sound switches being stored and redrawn when the
 * screen is reopened, the character button being disabled for a trial account, and UIManager's
 * asynchronous loading passing each screen to its own callback. Dispose turns sound back on before
 * the base teardown, because a test here turns it off on the shared AudioManager.instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenSettingsTests : SceneTests
{
	public override void Dispose()
	{
		AudioManager.instance.EnableSound = true;
		base.Dispose();
	}

	[Fact]
	public void WithTheSoundOnAnEffectPlaysTheFirstTimeItIsAsked()
	{
		AudioManager.instance.EnableSound = true;
		// Removes any cached entry for the effect, so the next call is the first request for it.
		AudioManager.instance.RemoveItem(EffectSound.UI_Confirm.ToString());
		// When the effect plays, EffectSound_Play returns the effect's enum value as a uint.
		Assert.Equal((uint)EffectSound.UI_Confirm, AudioManager.instance.EffectSound_Play(EffectSound.UI_Confirm));
		Assert.True(AudioManager.instance.IsPlaying(EffectSound.UI_Confirm.ToString()));
	}

	[Fact]
	public void EachSwitchFlipsItsSettingKeepsItAndShowsOnlyTheMatchingState()
	{
		TestScene.LogIn("Amy", 5, "5000");
		AudioManager.instance.EnableSound = true;
		SystemSettingUI settings = UIManager.instance.ShowUI<SystemSettingUI>();
		Transform panel = settings.UIGameObject.transform;

		// A click on the visible "Open" child switches the setting off. The default of 1 passed to
		// GetInt means the 0 proves a value was actually written.
		TestScene.Click(panel.Find("ChatNotifyBtn/Open").gameObject);
		Assert.False(ChatWindow.ChatSound);
		Assert.Equal(0, PlayerPrefs.GetInt("SERVER_NOTIFY_CHAT", 1));
		TestScene.Click(panel.Find("SoundBtn/Open").gameObject);
		Assert.False(AudioManager.instance.EnableSound);

		// Hiding and showing again makes the screen redraw each switch from the stored state: Open
		// is hidden and Close is shown for both.
		settings.hideUI();
		UIManager.instance.ShowUI<SystemSettingUI>();
		Assert.False(panel.Find("ChatNotifyBtn/Open").gameObject.activeSelf);
		Assert.True(panel.Find("ChatNotifyBtn/Close").gameObject.activeSelf);
		Assert.False(panel.Find("SoundBtn/Open").gameObject.activeSelf);
		Assert.True(panel.Find("SoundBtn/Close").gameObject.activeSelf);

		// Clicking Close turns the chat sound back on and brings Open back.
		TestScene.Click(panel.Find("ChatNotifyBtn/Close").gameObject);
		Assert.True(ChatWindow.ChatSound);
		Assert.True(panel.Find("ChatNotifyBtn/Open").gameObject.activeSelf);
	}

	[Fact]
	public void ATrialAccountCannotSwitchCharacter()
	{
		TestScene.LogIn("Guest", 0, "3000", trial: true);
		User.instance.trialAccount = true;   // the account's flag, which the screen reads
		Transform panel = UIManager.instance.ShowUI<SystemSettingUI>().UIGameObject.transform;
		// The button is both non-interactable and not a raycast target, so clicks do not reach it.
		Assert.False(panel.Find("CharacterBtn").GetComponent<Button>().interactable);
		Assert.False(panel.Find("CharacterBtn").GetComponent<Image>().raycastTarget);
	}

	[Fact]
	public void TwoScreensAskedForWhileLoadingEachReachTheirOwnCaller()
	{
		TestScene.LogIn("Amy", 5, "5000");
		List<UIBase> a = new List<UIBase>(), b = new List<UIBase>();
		// Both screens are requested before either has loaded. Run gives them up to 1 s, and
		// Single checks that each list got exactly one screen of the matching type.
		UIManager.instance.AsyShowUI<SystemSettingUI>(a.Add);
		UIManager.instance.AsyShowUI<MainStageUI>(b.Add);
		TestScene.Run(1f, () => a.Count + b.Count >= 2);
		Assert.IsType<SystemSettingUI>(Assert.Single(a));
		Assert.IsType<MainStageUI>(Assert.Single(b));
	}
}
