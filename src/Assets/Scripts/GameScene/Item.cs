// アイテム番号(Layout_Game.itemName と同じ番号)
public enum Item
{
    カードキー = 1,
    棒 = 2,
    金色の鍵 = 4,
    女の子の写真 = 7,
    黒いペン = 8,
    時計の針 = 10,
    ロープ = 11,
}
