/// <summary>
/// Two notification types share identical StringValue message text but have distinct, explicitly
/// assigned large numeric values.
/// </summary>
public enum LocalNotificationType
{
    [StringValue("Red envelopes activity is ready to start! Please come to log in and collect right now!")]
    RedMoneyPreview10Mins = 210210000,
    [StringValue("Red envelopes activity is ready to start! Please come to log in and collect right now!")]
    RedMoneyPreview10Mins_1 = 220120000,
}
