using UnityEngine;

/// <summary>
/// Values are dialing codes and each StringValue is a display-name key; US holds 62, not 1.
/// </summary>
public enum CountryCode
{
	[StringValue("60200184")] // 繁體中文
	TW =  886,

	[StringValue("60200185")] // 简体中文
	CN = 86,

	[StringValue("60200186")] // 日本
	JP = 81,

	[StringValue("60200301")] // 馬來西亞
	MY = 60,

	[StringValue("60200188")] // 巴西
	BR = 55,

	[StringValue("60200298")] // 香港
	HK = 852,

	[StringValue("60200299")] // 澳門
	MO = 853,

	[StringValue("60200300")] // 新加玻
	SG = 65,

	[StringValue("60200187")] // 美國
	US = 62,
}
