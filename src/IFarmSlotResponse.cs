/*
 * Describes a farm slot result as normal and free stages plus counts and an order id. Each stage
 * holds its index, a screen made of integer stacks, and a list of ways.
 */
using System.Collections;
using System.Collections.Generic;


public interface IFarmSlotResponse {
	IFarmStage[] getStages();

	IFarmStage[] getFreeStages();

	string getOrderId();

	int getUnfullCount();

	int getFreegameMin();

	int getFreegameMax();
}

public interface IFarmStage {
	int getStageIndex();
	System.Collections.Generic.Stack<int>[] getScreen();

	System.Collections.IList getWays();
}
