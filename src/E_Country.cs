using StringEnum;

/// <summary>
/// The countries' numbers match E_Language exactly, so a country converts between the two enums
/// unchanged.
/// </summary>
public enum E_Country {
	/// <summary>
	/// No country chosen: the screens use their common layout.
	/// </summary>
	DEFAULT = 0,

	[StringValue("zh_TW")]
	TRADITIONAL_CHINESE = 41,

	[StringValue("zh_CN")]
	SIMPLIFIED_CHINESE = 40,

	[StringValue("en_US")]
	ENGLISH = 10,

	[StringValue("ja_JP")]
	JAPAN = 22,

	[StringValue("ko_KR")]
	KOREA = 23,

	/// <summary>
	/// Past the last country; the screens treat it as DEFAULT.
	/// </summary>
	COUNT = 42,
}
