/*
 * Checks how StageManager moves between the login and create-player stages: which UI each stage
 * shows, and that a kept stage can be resumed. It also checks that a stage type naming no stage is
 * refused while the current stage stays. Each test starts from a fresh login config set by the
 * constructor.
 */
using System;
using Xunit;

public class FrameworkStageTests : SceneTests
{
	public FrameworkStageTests()
	{
		LoginConfig.InitConfig();   // an account with no character yet
	}

	[Fact]
	public void AChangeSuspendsTheStageAndEntersTheNextOrResumesAKeptOne()
	{
		StageManager stages = StageManager.instance;
		stages.changeStage(StageType.STAGE_LOGIN);
		BasicStage login = stages.getNowStage();
		Assert.IsType<LoginStage>(login);
		Assert.True(UIManager.instance.IsUIExistAndActive<LoginUI>());

		// The param names the stage being left, with NONE as its value. The test expects the
		// create-player UI to be shown and the login UI to be hidden.
		stages.changeStage(StageType.STAGE_CREATE_PLAYER, new ChangeStageParamater(StageType.STAGE_LOGIN, ChangeStageParamater.Value.NONE));
		Assert.Equal(StageType.STAGE_CREATE_PLAYER, stages.getNowStageType());
		Assert.True(UIManager.instance.IsUIExistAndActive<CreatePlayerUI>());
		Assert.False(UIManager.instance.IsUIExistAndActive<LoginUI>());

		// Resumed, the kept login stage shows its screen again; entered anew with this param, it
		// would show the loading screen of a reconnect instead.
		stages.changeStage(StageType.STAGE_LOGIN, new ChangeStageParamater(StageType.STAGE_CREATE_PLAYER, ChangeStageParamater.Value.OPEN_LOADINGUI), true);
		// The test expects the very same login object to come back. The create-player stage must
		// still be held by type even though its UI is hidden, and no loading screen may show.
		Assert.Same(login, stages.getNowStage());
		Assert.IsType<CreatePlayerStage>(stages.getStageByType(StageType.STAGE_CREATE_PLAYER));
		Assert.False(UIManager.instance.IsUIExistAndActive<CreatePlayerUI>());
		Assert.True(UIManager.instance.IsUIExistAndActive<LoginUI>());
		Assert.False(UIManager.instance.IsUIExistAndActive<LoadingUI>());
	}

	[Fact]
	public void AStageTypeThatNamesNoStageIsRefusedAndTheStageStays()
	{
		StageManager.instance.changeStage(StageType.STAGE_LOGIN);
		BasicStage login = StageManager.instance.getNowStage();

		// 99 cast to StageType names no stage. The change must throw ArgumentException or a
		// subclass of it and leave the login stage current.
		Assert.ThrowsAny<ArgumentException>(() => StageManager.instance.changeStage((StageType)99));
		Assert.Same(login, StageManager.instance.getNowStage());
		Assert.Equal(StageType.STAGE_LOGIN, StageManager.instance.getNowStageType());
	}
}
