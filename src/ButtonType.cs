/// <summary>
/// Names dialog buttons and the black mask by values 0 to 8. Each carries a StringValue string,
/// such as "Button_OK" for BUTTON_OK and "BlackMask" for BLACK_MASK.
/// </summary>
public enum ButtonType
{
	[StringValue("Button_OK")]
	BUTTON_OK = 0,

	[StringValue("Button_YES")]
	BUTTON_YES = 1,

	[StringValue("Button_NO")]
	BUTTON_NO = 2,

	[StringValue("Button_SKIP")]
	BUTTON_SKIP = 3,

	[StringValue("Button_Cancel")]
	BUTTON_CANCEL = 4,

	[StringValue("BlackMask")]
	BLACK_MASK = 5,

	[StringValue("Button_Middle")]
	BUTTON_Middle = 6,

	[StringValue("Button_Left")]
	BUTTON_Left = 7,

	[StringValue("Button_Right")]
	BUTTON_Right = 8,
}
