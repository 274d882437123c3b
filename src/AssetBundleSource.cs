/*
 * Lists the asset bundle sources, each member tagged with a StringValue string. MAIN carries
 * "lobby", and every other member's tag is its own name in lower case, such as "mgdh" for MGDH.
 */
using UnityEngine;

/// <summary>
/// Members take implicit values from 0 in declared order, so MAIN is 0 and NONE is 21. Inserting a
/// member shifts every later value.
/// </summary>
public enum AssetBundleSource {
	[StringValue("lobby")]
	MAIN,
	[StringValue("mgdh")]
	MGDH,
	[StringValue("sgjs")]
	SGJS,
	[StringValue("halloween")]
	HALLOWEEN,
	[StringValue("fruit")]
	FRUIT,
	[StringValue("bacr")]
	BACR,
	[StringValue("kowc")]
	KOWC,
	[StringValue("lnsn")]
	LNSN,
	[StringValue("zcjb")]
	ZCJB,
	[StringValue("yzwz")]
	YZWZ,
	[StringValue("magic")]
	MAGIC,
	[StringValue("ball")]
	BALL,
	[StringValue("quanotra")]
	QUANOTRA,
	[StringValue("farm")]
	FARM,
	[StringValue("boxing")]
	BOXING,
	[StringValue("warship")]
	WARSHIP,
	[StringValue("hunter")]
	HUNTER,
	[StringValue("holmes")]
	HOLMES,
	[StringValue("doggy")]
	DOGGY,
	[StringValue("elf")]
	ELF,
	[StringValue("runtime")]
	RUNTIME,
	[StringValue("none")]
	NONE,
}
