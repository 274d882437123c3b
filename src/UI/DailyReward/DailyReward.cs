// The namespace that MainStageUI imports; no type of the game stands in it yet.
namespace UI.DailyReward
{
}
