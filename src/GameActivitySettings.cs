/*
 * Holds two lists of activity time containers, a regular one and an extra one, through get and set
 * pairs. The setters store the given list reference, and the getters return it or null until it is
 * set.
 */
using System.Collections.Generic;

public class GameActivitySettings
{
	List<GameActivityTimeContainer> activityTimes;
	List<GameActivityTimeContainer> extraActivityTimes;

	public GameActivitySettings ()
	{
	}


	public List<GameActivityTimeContainer> getActivityTimes ()
	{
		return activityTimes;
	}

	public void setActivityTimes (List<GameActivityTimeContainer> activityTimes)
	{
		this.activityTimes = activityTimes;
	}

	public List<GameActivityTimeContainer> getExtraActivityTimes ()
	{
		return extraActivityTimes;
	}

	public void setExtraActivityTimes (List<GameActivityTimeContainer> extraActivityTimes)
	{
		this.extraActivityTimes = extraActivityTimes;
	}

}
