/*
 * Holds fruit-game data: an AutoPlayData instance created with the controller and the
 * SFruitSpinResponse a spin returns.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public class FruitController : InstanceMaker<FruitController>
{
	/// <summary>
	/// 自動遊玩資料
	/// </summary>
	private AutoPlayData m_FruitTrayAutoPlayData;

    public AutoPlayData AutoPlayData = new AutoPlayData();

	/// <summary>
	/// Spin返回的結果
	/// </summary>
	public SFruitSpinResponse SpinResult;
}
