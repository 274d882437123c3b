using Xunit;

public class GameHalloweenTests
{
	[Fact]
	public void TheOverallWinPlaysEveryCellOfTheThreeByThreeShowsTheScoreAndStopsThemAfterThreeSeconds()
	{
		TestScene.Open();
		HalloweenSlotMachine machine = OldReels.Machine<HalloweenSlotMachine>(3, 4, 12);
		Hallloween_OverallAnimation overall = TestScene.Make<Hallloween_OverallAnimation>(o => o.m_slotMachine = machine);

		machine.StartCoroutine(overall.ShowOverall("12,11,10_MIX", 800));
		for (int cell = 0; cell < 9; cell++)
			Assert.True(OldReels.Playing(machine, cell % 3, cell / 3), "cell " + cell);
		Assert.False(OldReels.Playing(machine, 0, 3));
		Assert.Equal(800, overall.slotMenu.Score);

		TestScene.Run(3.1f);
		for (int cell = 0; cell < 9; cell++)
		{
			Assert.False(OldReels.Playing(machine, cell % 3, cell / 3));
			Assert.Equal(0, machine.listSlot[cell % 3].stateSpriteSheets[cell / 3].gears.Gear.gears.Index);
		}
		Assert.False(overall.gameObject.activeSelf);
		TestScene.Close(machine, overall);
	}

	[Fact]
	public void TheWitchSaysHerLinesInTurnIgnoresCallsWithinTwoSecondsAndStartsOverAfterFour()
	{
		TestScene.Open();
		Witch_Controller witch = TestScene.Make<Witch_Controller>(w => w.magic_aluren.gameObject.SetActive(false));
		// Lines 1 to 8, three seconds apart; the call one second after line 2 is ignored.
		for (int line = 1; line <= 8; line++)
		{
			witch.Voice();
			Assert.Equal(line == 1 || line == 4 || line == 7, witch.anim.IsPlaying("Idle_talk"));
			if (line == 8)
				break;
			if (line == 2)
			{
				TestScene.Run(1f);
				witch.Voice();
				TestScene.Run(2f);
			}
			else
				TestScene.Run(3f);
		}
		Assert.True(witch.anim.IsPlaying("Idle_Touch01"));
		TestScene.Run(5f);
		witch.Voice();
		Assert.True(witch.anim.IsPlaying("Idle_talk"));
		TestScene.Close(witch);
	}
}
