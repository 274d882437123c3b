using UnityEngine;

/// <summary>
/// An id of -1 marks an empty symbol; kind takes 0 to 4 as listed below it.
/// </summary>
public struct GUIRoll_Piece {
	public int id;		// 代表符號， -1 代表空符號
	public bool target;
	//0:symbol 1:wild2x 2:wild3x 3:wildMirror 4:symbolLock
	public byte kind;	// 目前的 slot 裡沒有此參數，但是 凡事會現東Ｘ必該留一個餘地
}
