using UnityEngine;

/// <summary>
/// Marks a sub-item as a single clip or as a nested item with its own sub-items.
/// </summary>
public enum AudioSubItemType {
	Clip,	// 音效
	Item,	// 子大項
}
