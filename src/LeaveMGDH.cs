/// <summary>
/// The reply queue that the lobby screen keeps for leaving an MGDH seat: its callbacks run when
/// MainStageUI drains it each frame with MessageDequeue.
/// </summary>
public class LeaveMGDH : MessageReceive
{
}
