using StringEnum;

/// <summary>
/// The numbers match E_Language exactly, so a value converts between the two enums unchanged.
/// </summary>
public enum E_Country {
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
}
