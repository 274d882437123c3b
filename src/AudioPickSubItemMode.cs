using UnityEngine;

/// <summary>
/// Selects how an audio item picks among its sub-items; the declared order fixes each member's
/// integer value.
/// </summary>
public enum AudioPickSubItemMode {
	Disabled,					// 無效
	Random,						// 随机
	RandomNotSameTwice,			// 随机，但是不重复
	Sequence,					// 顺位
	SequenceWithRandomStart,	// 顺位，随机
	AllSimultaneously,			// 全部
	TwoSimultaneously,			// 2個

    /// <summary>
    /// Adding a mode after this one also needs its sub-items handled, per the note.
    /// </summary>
    StartLoopSequenceWithFirst, // 強制建立循環效果 若加入??? 記得要處理子元素們.
    RandomNotSameTwiceOddsEvens,
}
