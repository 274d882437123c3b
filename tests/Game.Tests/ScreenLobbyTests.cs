/*
 * A trial login shows the trial coins passed to LogIn rather than userData.Money, with the trial
 * background and the register button shown and certification hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class ScreenLobbyTests : SceneTests
{
	[Fact]
	public void ATrialPlayerSeesTrialCoinsAndTheRegisterButton()
	{
		TestScene.LogIn("Guest", 0, "3000", trial: true);
		User.instance.userData.Money = 99;
		Transform info = UIManager.instance.ShowUI<MainStageUI>().UIGameObject.transform.Find("GameInfoUI");
		Assert.Equal("3,000", info.Find("Money/txt").GetComponent<Text>().text);
		Assert.True(info.Find("Money/TrailAccountBG").gameObject.activeSelf);
		Assert.True(info.Find("RegisterNow").gameObject.activeSelf);
		Assert.False(info.Find("Certification").gameObject.activeSelf);
	}
}
