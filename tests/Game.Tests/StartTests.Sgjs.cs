using Xunit;

/// <summary>
/// From the start: an SGJS seat taken from the lobby's seat list and left.
/// </summary>
public partial class StartTests
{
	[Fact]
	public void AnSgjsSeatIsTakenAndLeft()
	{
		GameServer.Character amy = Newcomer("amy01", "Amy");
		EnterLobby("amy01");
		Click("Grid/SGJS/Game");
		Assert.Equal("SGJS-3", SitAndLeave(amy, () => UIManager.instance.IsUIExistAndActive<newSangoUI>()).SeatId);
	}
}
