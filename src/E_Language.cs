/*
 * Lists languages with locale tags. The numbers equal E_Country's, though they are declared out of
 * numeric order.
 */
using StringEnum;

public enum E_Language {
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
