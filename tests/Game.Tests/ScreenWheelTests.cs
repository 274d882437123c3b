/*
 * Tests the daily wheel screen opened with a day's state of eight slots and a winning index.
 * OpenWheel builds that state and passes it to ShowUI, and the tests run frames of set lengths so
 * the spin can be followed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class ScreenWheelTests : SceneTests
{
	/// <summary>The daily wheel as the day's state opens it: eight slots, the spin landing on slot 3.</summary>
	static Transform OpenWheel()
	{
		SRewardDailyRouletteResponse day = new SRewardDailyRouletteResponse();
		day.setRoulette(new List<string> { "100", "200", "300", "400", "500", "600", "700", "800" });
		day.setBingoIDX(3);
		day.setisCanSpin(true);
		day.setisCanGetReward(false);
		day.setOrderID("order-1");
		return UIManager.instance.ShowUI<DailyWheelingRewardsUI>(day).UIGameObject.transform;
	}

	[Fact]
	public void ASpinTurnsTheWheelFullRoundsAndStopsWithTheGivenSlotUnderThePointer()
	{
		Transform wheelUI = OpenWheel();
		// The pre-word shows the slot at index 3, counting from 0, which is "400".
		Assert.Equal("400", wheelUI.Find("Word_PRE/Word/Text").GetComponent<Text>().text);
		Transform turn = wheelUI.Find("TurnController");
		Transform wheel = turn.Find("m_Wheel");
		Image spinButton = turn.Find("Btn").GetComponent<Image>();

		TestScene.Click(turn.Find("Btn").gameObject);
		// Once clicked, the button takes no more taps.
		Assert.False(spinButton.raycastTarget);   // the spin request went out
		TestScene.Frame(1f);
		float midway = wheel.localRotation.eulerAngles.z;
		// The angle is noted one second in; forty frames of 0.1 s later it must have moved and
		// stopped at 135 degrees, which is 3 × 360 / 8.
		for (int i = 0; i < 40; i++) TestScene.Frame(0.1f);
		Assert.NotEqual(midway, wheel.localRotation.eulerAngles.z, 1);
		Assert.Equal(135f, wheel.localRotation.eulerAngles.z, 1);   // slot 3 of 8
	}

	[Fact]
	public void AWeakSwipeOnlySaysThePowerIsLacking()
	{
		Transform turn = OpenWheel().Find("TurnController");
		TurnController wheel = turn.GetComponent<TurnController>();
		wheel.OnBeginDrag(new PointerEventData(null) { position = new Vector2(0, 0) });
		TestScene.Frame(0.5f);
		wheel.OnEndDrag(new PointerEventData(null) { position = new Vector2(0, 100) });   // 200 a second
		// The spin button still takes taps, so no spin started, and the message line shows the
		// lacking-power text.
		Assert.True(turn.Find("Btn").GetComponent<Image>().raycastTarget);
		Transform line = UIManager.instance.GetUI<MessageLineUI>().UIGameObject.transform;
		Assert.Contains(TestScene.Text(60200459), Array.ConvertAll(line.GetComponentsInChildren<Text>(), t => t.text));
	}
}
