/// <summary>
/// The trailing comments give the field name matching each setting.
/// </summary>
public enum CommonSettingsType
{
    SEND_GIFT_FEE = 1, //fee

    SEND_GIFT_MONEY = 2, //send_min

    SEND_GIFT_LEVEL = 3, //lv

    DOUBLE_NAME_CHECK = 4,
}
