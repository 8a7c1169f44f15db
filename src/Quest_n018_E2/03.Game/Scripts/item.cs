// アイテム番号(Layout_Game.itemName と同じ番号)
public enum item
{
    タンスの鍵 = 4,
    スマートフォンの取っ手 = 6,
    虫眼鏡 = 7,
    ボールペン = 8,
    ドライバー = 9,
    紐 = 11,
}
