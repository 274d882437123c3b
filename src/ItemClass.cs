public class ItemClass
{
    /// <summary>
    /// These values identify item classes; None_Card uses 9999, away from the numbered range.
    /// </summary>
    public const int ANIMATION_CARD = 1;                // 0x01 Animation Card
    public const int CHANNEL_BROADCAST_CARD = 2;        // 0x02 Broadcast Card
    public const int SILENT_CARD = 3;                   // 0x03 Silent Card
    public const int BONUS_PACK = 4;                    // 0x04 Bonus Pack
    public const int GOLD_COIN = 5;                     // 0x05 Gold Coin
    public const int SLOT_CARD = 6;                     // 0x06 Slot Card
    public const int CRYSTAL_CARD = 7;                  // 0x07 Crystal card
    public const int LEVEL_UP_CARD = 8;                 // 0x08 Level up card
    public const int TREASURE_BOX = 9;                  // 0x09 Treasure box
    public const int GIFT_BOX = 10;                     // 0x0A Gift box
    public const int CHANGE_NAME = 11;                  // 0x0B Change name card
    public const int QUANOTRA = 12;                         // 0x0C QUANOTRA

    public const int None_Card = 9999;

    public ItemClass() { }
}
