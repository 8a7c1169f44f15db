/*
 * Holds every hint in a static table keyed 1 to 22 and serves them one at a time or seven to a
 * page. The static constructor fills the table before any member is first used, so callers never
 * see it empty. GetHintData hands out one entry, while GetHintDataList and GetMaxPage both depend
 * on the keys running from 1 with no gaps. That is because they treat the entry count as the
 * highest key.
 */
using System.Collections.Generic;
using UnityEngine;

public class HintSetting : MonoBehaviour
{
    /// <summary>
    /// Assigned only at the end of the static constructor. Keys must stay contiguous from 1 for the
    /// paging below to work.
    /// </summary>
    private static Dictionary<int, HintSettingBase> hintSetting;
    /// <summary>
    /// Returns a new object holding the same three strings, so changing its fields does not change
    /// the table. An id outside 1 to 22 throws KeyNotFoundException from the dictionary indexer.
    /// </summary>
    public static HintSettingBase GetHintData(int hintID)
    {
        return new HintSettingBase { hintTitle = hintSetting[hintID].hintTitle, hintDetail = hintSetting[hintID].hintDetail
                ,hintMoreDetail = hintSetting[hintID].hintMoreDetail };
    }

    /// <summary>
    /// Pages are 1-based with seven hints each. Page 2 gives firstNum 8 and lastNum 14. Page 0
    /// gives firstNum -6, which is not a key, so the lookup throws.
    /// </summary>
    public static Dictionary<int, HintSettingBase> GetHintDataList(int page)
    {
        int firstNum = 7 * (page - 1) + 1;
        int lastNum = firstNum + 6;

        Dictionary<int, HintSettingBase> allHintDictionary = new Dictionary<int, HintSettingBase>();
        // Copies the table so the loop below reads a separate dictionary with the same keys.
        foreach(KeyValuePair<int, HintSettingBase> KV in hintSetting)
        {
            allHintDictionary[KV.Key] = KV.Value;
        }

        Dictionary<int, HintSettingBase> pageHintDictionary = new Dictionary<int, HintSettingBase>();
        for (int count = firstNum; count <= lastNum; count++)
        {
            // Stops at the last key because keys run 1..Count. With 22 hints, page 4 starts at 22,
            // and the loop breaks at 23, so the page holds a single hint.
            if (count > allHintDictionary.Count) break;
            pageHintDictionary[count] = allHintDictionary[count];
        }

        return pageHintDictionary;
    }

    /// <summary>
    /// Returns the page count as the entry count divided by seven, rounded up.
    /// </summary>
    public static int GetMaxPage()
    {
        int max;

        Dictionary<int, HintSettingBase> allHintDictionary = new Dictionary<int, HintSettingBase>();
        foreach (KeyValuePair<int, HintSettingBase> KV in hintSetting)
        {
            allHintDictionary[KV.Key] = KV.Value;
        }

        max = allHintDictionary.Count;

        // Ceiling division. 21 hints give 21 % 7 == 0 and 3 pages. 22 hints give 22 / 7 + 1 = 4
        // pages.
        if (max % 7 == 0)
        {
            max = max / 7;
        }
        else
        {
            max = max / 7 + 1;
        }

        return max;
    }

    static HintSetting()
    {

        // This local shadows the static field of the same name. Every Add below goes into the
        // local, and the field is set only once the whole table is built.
        Dictionary<int, HintSettingBase> hintSetting = new Dictionary<int, HintSettingBase>();

        // Each entry keeps the same split: hintTitle is the list heading, hintDetail the first
        // hint, and hintMoreDetail the fuller answer. Embedded \n characters are the line breaks
        // shown on screen.
        hintSetting.Add(1, new HintSettingBase {
            hintTitle = "始めにやること",
            hintDetail = "部屋1の床から「カードキー」を入手し、\n部屋3の鉄の扉に使用します。",
            hintMoreDetail = "鉄の扉から入手した「棒」を\n部屋2の壁にある矢印オブジェの中央に\n使います。その「棒」に部屋2の床に\n落ちている「赤い玉」を使います。"
        });

        hintSetting.Add(2, new HintSettingBase {
            hintTitle = "矢印パッドの謎",
            hintDetail = "部屋1にヒントが隠されています。",
            hintMoreDetail = "電話帳の下の紙がヒントになります。\n答えは「上・上・左・左」"
        });

        hintSetting.Add(3, new HintSettingBase {
            hintTitle = "矢印パッドの謎を解いた後",
            hintDetail = "矢印パッドの謎を解き、真下の\n引き出しから「鍵」を入手します。\n部屋3のタンスの下段引き出しに\n使いましょう。",
            hintMoreDetail = "部屋1の机の引き出しから「スマホ」\nを入手します。\nタンスの中段引き出しの「取っ手」\nをタップして入手し、\n部屋4の壁の穴に使いましょう。"
        });

        hintSetting.Add(4, new HintSettingBase {
            hintTitle = "部屋3の壁の謎",
            hintDetail = "形に注目してください。",
            hintMoreDetail = "部屋1の机の足、部屋4の机の足\nがヒントになります。\n答えは、四角は「右下」丸は「左上」\nをタップして黒くしましょう。"
        });

        hintSetting.Add(5, new HintSettingBase {
            hintTitle = "壁の謎を解いた後",
            hintDetail = "部屋4の赤いボタンが青色に変わって\n押せるようになっています。",
            hintMoreDetail = "タンスの上段が開くようになったので、\n「虫眼鏡」を入手しましょう。"
        });

        hintSetting.Add(6, new HintSettingBase {
            hintTitle = "部屋2の壁の謎",
            hintDetail = "花瓶の黄色い花に「虫眼鏡」を\n使いましょう。",
            hintMoreDetail = "時計の数字とあわせてみます。\n「7・8・12・2」これを壁の数字と\n計算すると答えは\n「8・7・9・1」になります。"
        });

        hintSetting.Add(7, new HintSettingBase {
            hintTitle = "部屋1の壁の謎",
            hintDetail = "電話の下の紙に「黒マジック」を\n使いましょう。",
            hintMoreDetail = "青い星は時計の中心です。\n答えは、\n「9・3・6・9」になります。"
        });

        hintSetting.Add(8, new HintSettingBase {
            hintTitle = "ドライバーを入手したら",
            hintDetail = "部屋2の矢印パッドに「ドライバー」を\n使いましょう。",
            hintMoreDetail = "部屋4の青いボタンの上の穴に\n「ドライバー」を使いましょう。"
        });

        hintSetting.Add(9, new HintSettingBase {
            hintTitle = "時計の謎1",
            hintDetail = "壁に刺さった「ドライバー」の手元に\nある電源をオンにしましょう。",
            hintMoreDetail = "部屋2の階段一番下の引き出しから\n「鉄の板」を入手しましょう。"
        });

        hintSetting.Add(10, new HintSettingBase {
            hintTitle = "時計の謎2",
            hintDetail = "「鉄の板」を時計に使用すると\n謎ができるようになります。\n時計の中心は青色で形は丸。",
            hintMoreDetail = "部屋4の壁のボタンがヒントになります。\n答えは、\n「03：45」「15：45」の2通りです。"
        });

        hintSetting.Add(11, new HintSettingBase {
            hintTitle = "開かない扉の謎1",
            hintDetail = "暗号がどこかにあります。\n「虫眼鏡」で探しましょう。",
            hintMoreDetail = "ドアノブに「虫眼鏡」を使います。\n白い花に「黒マジック」を使います。\n答えは\n「白：0、黒：1、黄色：3」"
        });

        hintSetting.Add(12, new HintSettingBase {
            hintTitle = "開かない扉の謎2",
            hintDetail = "扉の白黒黄パネルの謎を解き\n「ロープ」を入手します。\nロープの跡が残っている場所が\nどこかにあったはずです。",
            hintMoreDetail = "部屋4の壁、タンスの取っ手にロープを\n使います。\nその後、開かない扉の取っ手にロープ\nを使います（順序逆も可）"
        });

        hintSetting.Add(13, new HintSettingBase {
            hintTitle = "新しい部屋に入ったら",
            hintDetail = "部屋6の緑色のボタンを押します。\n部屋5に現れたハシゴから\n「リボン」を入手します。\nリボンは何色？",
            hintMoreDetail = "部屋5の天井を見ると\n左端が赤くなっています。\n部屋6の5フックの一番左端に\n「リボン」を使いましょう。"
        });

        hintSetting.Add(14, new HintSettingBase {
            hintTitle = "ケースに入った天秤",
            hintDetail = "部屋5の床に落ちている「鍵」を\n入手します。\n部屋6のケースに使いましょう。",
            hintMoreDetail = "天秤の右皿に「スマホ」を使います。\n部屋5の床に落ちた「針金」を入手。"
        });

        hintSetting.Add(15, new HintSettingBase {
            hintTitle = "針金の用途",
            hintDetail = "ヒントは絵画です。",
            hintMoreDetail = "部屋6の緑色のボタンか、\nフックの左から2番目・4番目、\nどれかに「針金」を使いましょう。"

        });

        hintSetting.Add(16, new HintSettingBase {
            hintTitle = "カードキーの入手と用途",
            hintDetail = "部屋5の床に落ちた絵画の裏から\n「カードキー」を入手。\n天秤の台座に使いましょう。\n近くで変化があったはずです。",
            hintMoreDetail = "部屋6の緑色のボタンが\n青色に変わってます。\n部屋5の床から「赤インク」を\n入手しましょう。"
        });

        hintSetting.Add(17, new HintSettingBase {
            hintTitle = "赤インクの用途",
            hintDetail = "赤インクを使ったような形跡は\nどこかにありませんか？",
            hintMoreDetail = "天秤の中央に使います"
        });

        hintSetting.Add(18, new HintSettingBase {
            hintTitle = "天秤の謎",
            hintDetail = "部屋5の地面と天井の文字\nどっちが上でどちらが下になる？",
            hintMoreDetail = "部屋5の時計を逆に見ます。\n答えは「62：10」"
        });

        hintSetting.Add(19, new HintSettingBase {
            hintTitle = "天秤の謎を解いた後",
            hintDetail = "部屋5の天井から垂れている\nロープを引っ張りましょう。",
            hintMoreDetail = "エレベーターの左のボタンを\n押しましょう。"
        });

        // Entries 20 to 22 build hintMoreDetail by joining string literals with +, which yields
        // one string just like the single-literal entries.
        hintSetting.Add(20, new HintSettingBase {
            hintTitle = "ED1ルート",
            hintDetail = "部屋の床にある黒い部分をタップ",
            hintMoreDetail = "「マッチ」を入手したら、\n" +
                "画面中央の紙が拡大できるので、\n" +
                "使用しましょう。"
        });

        hintSetting.Add(21, new HintSettingBase {
            hintTitle = "ED2ルート 1",
            hintDetail = "部屋3のタンスの左側の開いた扉を\n見ると文字がかすれて書いてある部\n分がある。虫眼鏡を使うと暗号が\n読めます。\n※注意\nある程度進んでいると、この内容は\nできなくなります。",
            hintMoreDetail = "暗号を逆から読むと\n" +
                "「アシノイロヲハンタイ」\n" +
                "部屋③の壁の謎の白黒を反対にします。\n" +
                "答えは、四角は「右下」丸は「左上」\n" +
                "をタップして白くし、それ以外を黒く\nしましょう。\n" +
                "中から「ダイヤ」を入手しましょう。"
        });

        hintSetting.Add(22, new HintSettingBase {
            hintTitle = "ED2ルート 2",
            hintDetail = "部屋7をマッチで燃やした後の壁を\nしっかり探してください",
            hintMoreDetail = "右側の壁の右下を確認してください。\n" +
                "窪みがあるので、ダイヤを使用します。\n" +
                "スイッチをOFFにしましょう。\n" +
                "この状態で扉を開けるとクリア"
        });

        // Publishing the finished table here means any use of GetHintData or paging sees all 22
        // entries.
        HintSetting.hintSetting = hintSetting;
    }

}

/// <summary>
/// Plain holder for the three text fields of one hint. It has no behaviour of its own.
/// </summary>
public class HintSettingBase
{
    public string hintTitle, hintDetail, hintMoreDetail;
}
