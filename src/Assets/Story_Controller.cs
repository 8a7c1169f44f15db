/*
 * Plays one numbered chapter of a visual-novel style story as a tap-driven sequence of lines, each
 * line carrying voice, sound effect, background, portrait expression, icon and text.
 * OnActiveLayout caches scene objects by name, loads the three sprite sets and starts the chapter;
 * Tap then either finishes the typing of the current line or advances nowLine and calls
 * ProcessOneLine. ProcessOneLine picks the portrait layout or the icon/narration layout, then
 * hands the text to ViewMainText, which reveals it one character per scheduled animation step.
 * While a portrait is shown, Update runs the lip and blink animation every frame. After the last
 * line, Tap fades everything out and, depending on the static storyNumber, starts the tutorial,
 * switches layout, or does neither.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;

public class Story_Controller : L4_LayoutController
{
    //怪しい人を取得し、変数に入れて後々便利に使えるようにしている
    private SpriteManager character1SpriteManager;
    /// <summary>
    /// Used for every speaker whose charaName is not "Airi"; the sprite keys it serves follow the
    /// same "&lt;name&gt;_&lt;face&gt;_&lt;part&gt;" pattern as the first manager.
    /// </summary>
    private SpriteManager character2SpriteManager;
    /// <summary>
    /// Serves the small icons shown on narration lines, looked up as "Icon" plus the line's icon
    /// value, e.g. "IconPhone" or "IconSmartPhoneOff".
    /// </summary>
    private SpriteManager uiSpriteManager;

    //以下がストーリーの記録を保管してくれている物。
    //後々便利に使える様にしている。
    public static Story.StorySetting storySetting = new Story.StorySetting()
    {
        storyData = new Dictionary<int, Dictionary<int, Story.StoryLineSetting>>()
        {
            {
                1, new Dictionary<int, Story.StoryLineSetting>()
                {
                    { 1, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『メッセージを\u3000再生します』…", icon = "Phone", background = "Black", se = string.Empty } },
                    { 2, new Story.StoryLineSetting() { voiceFileName = "A_1", charaName = "Airi", face = "Normal", mainText = "「おはよ♪このメッセージを聴いてるって\nことは、目がさめたんだね！」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 3, new Story.StoryLineSetting() { voiceFileName = "A_2", charaName = "Airi", face = "Warai", mainText = "「重大発表でーす！」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 4, new Story.StoryLineSetting() { voiceFileName = "A_3", charaName = "Airi", face = "Normal", mainText = "「今いる部屋はね！ダーリンと愛里のス\nイートホームになるのっ！」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 5, new Story.StoryLineSetting() { voiceFileName = "A_4", charaName = "Airi", face = "Normal", mainText = "「二人で末永くいつまでも幸せに暮らす\nの！…………死ぬまでずーっと……」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 6, new Story.StoryLineSetting() { voiceFileName = "A_5", charaName = "Airi", face = "Warai", mainText = "「あっ、ごめんね！死ぬとか怖いこと\n言っちゃった！あははっ！」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 7, new Story.StoryLineSetting() { voiceFileName = "A_6", charaName = "Airi", face = "Normal", mainText = "「ねえ、お腹すいたよね？今ごはん作っ\nてくるから、ちょっとだけ待っててね！」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 8, new Story.StoryLineSetting() { voiceFileName = "A_7", charaName = "Airi", face = "Tere", mainText = "「何だか新婚さんって感じ……えへへっ♪\nちょっと照れちゃうね」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 9, new Story.StoryLineSetting() { voiceFileName = "A_8", charaName = "Airi", face = "Tere", mainText = "「…これからはず～っと一緒だよ、\nダーリン♪」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 10, new Story.StoryLineSetting() { voiceFileName = "A_9", charaName = "Airi", face = "Tere", mainText = "「逃げちゃダメだよ。だって、\n逃げたら…」", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 11, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『ガチャ\u3000…ツー\u3000ツー\u3000ツー』", icon = "Phone", background = "Black", se = "tel" } },
                }
            },
            {
                2, new Dictionary<int, Story.StoryLineSetting>()
                {
                    { 1, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『～♪゛』", icon = "SmartPhoneOn", background = string.Empty, se = "vibe" } },
                    { 2, new Story.StoryLineSetting() { voiceFileName = "k_1", charaName = "Kokonose", face = "Odoroki", mainText = "「もしもし？何回電話しても繋がらない\nから心配しましたよ！？」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 3, new Story.StoryLineSetting() { voiceFileName = "k_2", charaName = "Kokonose", face = "Komari", mainText = "「…電波が悪くて聞こえにくいですね…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 4, new Story.StoryLineSetting() { voiceFileName = "k_3", charaName = "Kokonose", face = "Odoroki", mainText = "「…どこかに…閉じ込められてる！？\n愛里ちゃんに！？」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 5, new Story.StoryLineSetting() { voiceFileName = "k_4", charaName = "Kokonose", face = "Kanashimi", mainText = "「そんな…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 6, new Story.StoryLineSetting() { voiceFileName = "k_5", charaName = "Kokonose", face = "Ikari", mainText = "「私、愛里ちゃんのこと探してみます！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 7, new Story.StoryLineSetting() { voiceFileName = "k_6", charaName = "Kokonose", face = "Normal", mainText = "「心配しないでください…\n絶対外に出られますから！\n私のこと、信じ…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 8, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『ブツッ！\u3000………』", icon = "SmartPhoneOff", background = string.Empty, se = string.Empty } },
                }
            },
            {
                3, new Dictionary<int, Story.StoryLineSetting>()
                {
                    { 1, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『～♪゛』", icon = "SmartPhoneOn", background = string.Empty, se = "vibe" } },
                    { 2, new Story.StoryLineSetting() { voiceFileName = "A_10", charaName = "Airi", face = "Ikari", mainText = "「…スマホ、見つけちゃったんだね…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 3, new Story.StoryLineSetting() { voiceFileName = "A_11", charaName = "Airi", face = "Ikari", mainText = "「奏ちゃんが教えてくれたの。\n電話、とることはできるんだね」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 4, new Story.StoryLineSetting() { voiceFileName = "A_12", charaName = "Airi", face = "Kanashimi", mainText = "「…ダーリンのスマホ、愛里とおそろい\nだからためらっちゃったけど…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 5, new Story.StoryLineSetting() { voiceFileName = "A_13", charaName = "Airi", face = "Ikari", mainText = "「っはぁ～あ！、\n完ッ全に壊しておけばよかった！！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 6, new Story.StoryLineSetting() { voiceFileName = "A_14", charaName = "Airi", face = "Kanashimi", mainText = "「……ねえ…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 7, new Story.StoryLineSetting() { voiceFileName = "A_15", charaName = "Airi", face = "Kanashimi", mainText = "「せっかく二人きりになれたのに…\nどうして愛里以外の電話なんてとるの？」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 8, new Story.StoryLineSetting() { voiceFileName = "A_16", charaName = "Airi", face = "Satsui", mainText = "「あああもうヤダヤダヤダヤダヤダ！\nダーリンは愛里だけのものなのに！！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 9, new Story.StoryLineSetting() { voiceFileName = "A_17", charaName = "Airi", face = "Satsui", mainText = "「ダーリンと私の間に汚い電波を使って\n入り込もうだなんて……\n絶対許さない！！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 10, new Story.StoryLineSetting() { voiceFileName = "A_18", charaName = "Airi", face = "Yandere", mainText = "「ダーリンはもう私だけのものなんだ\nから！！みんなみんな…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 11, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『ブツッ！\u3000………』", icon = "SmartPhoneOff", background = string.Empty, se = string.Empty } },
                }
            },
            {
                4, new Dictionary<int, Story.StoryLineSetting>()
                {
                    { 1, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『～♪゛』", icon = "SmartPhoneOn", background = string.Empty, se = "vibe" } },
                    { 2, new Story.StoryLineSetting() { voiceFileName = "k_7", charaName = "Kokonose", face = "Odoroki", mainText = "「！やっと繋がった…\n愛里ちゃん見つかりました！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 3, new Story.StoryLineSetting() { voiceFileName = "k_8", charaName = "Kokonose", face = "Komari", mainText = "「だけど、全然話を聞いてくれなくて…」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 4, new Story.StoryLineSetting() { voiceFileName = "A_19", charaName = "Airi", face = "Satsui", mainText = "「ちょっと！何、電話してるのよ！\nあんたにそんな権利ないでしょ！？」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 5, new Story.StoryLineSetting() { voiceFileName = "k_9", charaName = "Kokonose", face = "Ikari", mainText = "「愛里ちゃん、お願いだからやめて！\n自分が何してるかわかってるの！？」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 6, new Story.StoryLineSetting() { voiceFileName = "A_20", charaName = "Airi", face = "Yandere", mainText = "「わかった！ダーリンと私の幸せに嫉妬\nしてるんでしょ？」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 7, new Story.StoryLineSetting() { voiceFileName = "A_21", charaName = "Airi", face = "Satsui", mainText = "「見苦しいんだよ！！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 8, new Story.StoryLineSetting() { voiceFileName = "A_22", charaName = "Airi", face = "Yandere", mainText = "「バカバカバーカ！！\nさっさとゴミ処理場に帰れ！！！！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 9, new Story.StoryLineSetting() { voiceFileName = "k_10", charaName = "Kokonose", face = "Odoroki", mainText = "「何言ってるの、愛里ちゃん！\n私の話を…キャーッ！！」", icon = string.Empty, background = string.Empty, se = string.Empty } },
                    { 10, new Story.StoryLineSetting() { voiceFileName = string.Empty, charaName = string.Empty, face = string.Empty, mainText = "『ブツッ！\u3000………』", icon = "SmartPhoneOff", background = string.Empty, se = string.Empty } },
                }
            },
            {
                5, new Dictionary<int, Story.StoryLineSetting>()
                {
                    { 1, new Story.StoryLineSetting() { voiceFileName = "k_11", charaName = "Kokonose", face = "Kanashimi", mainText = "出れたんですね！\nもう会えないかと思いました…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 2, new Story.StoryLineSetting() { voiceFileName = "k_12", charaName = "Kokonose", face = "Kanashimi", mainText = "よかった…ほんとによかった…！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 3, new Story.StoryLineSetting() { voiceFileName = "k_13", charaName = "Kokonose", face = "Odoroki", mainText = "えっ？愛里ちゃんは何処かって？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 4, new Story.StoryLineSetting() { voiceFileName = "k_14", charaName = "Kokonose", face = "Normal", mainText = "…\u3000…\u3000…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 5, new Story.StoryLineSetting() { voiceFileName = "k_15", charaName = "Kokonose", face = "Normal", mainText = "愛里ならアナタと同じ目にあって\nもらってます…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 6, new Story.StoryLineSetting() { voiceFileName = "k_16", charaName = "Kokonose", face = "Warai", mainText = "わかりませんか？\nもう１回言いましょうか？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 7, new Story.StoryLineSetting() { voiceFileName = "k_17", charaName = "Kokonose", face = "Yandere", mainText = "愛里ならぁ、密室にブチこんで\nおきましたよ♪", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 8, new Story.StoryLineSetting() { voiceFileName = "k_18", charaName = "Kokonose", face = "Fuman", mainText = "ギャーギャーピーピーうるさかったけど、", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 9, new Story.StoryLineSetting() { voiceFileName = "k_19", charaName = "Kokonose", face = "Fuman", mainText = "しばらく放置しておけば少しはおとなし\nくなるかなってね？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 10, new Story.StoryLineSetting() { voiceFileName = "k_20", charaName = "Kokonose", face = "Yandere", mainText = "アハハハハハ！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 11, new Story.StoryLineSetting() { voiceFileName = "k_21", charaName = "Kokonose", face = "Yandere", mainText = "大丈夫！頑張れば必ず出られますよ！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 12, new Story.StoryLineSetting() { voiceFileName = "k_22", charaName = "Kokonose", face = "Fuman", mainText = "でも……あの子、あまり頭がよくないか\nら脱出するのは難しいかも？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 13, new Story.StoryLineSetting() { voiceFileName = "k_23", charaName = "Kokonose", face = "Yandere", mainText = "アハハハハハ！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 14, new Story.StoryLineSetting() { voiceFileName = "k_24", charaName = "Kokonose", face = "Yandere", mainText = "私…最初は穏便に解決しようとしたん\nですよ？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 15, new Story.StoryLineSetting() { voiceFileName = "k_25", charaName = "Kokonose", face = "Satsui", mainText = "それがあの子、バカの一つ覚えみたいに\n「ダーリンにはアタシしか必要ない」\nの一点張り！！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 16, new Story.StoryLineSetting() { voiceFileName = "k_26", charaName = "Kokonose", face = "Yandere", mainText = "もう全くお話にならなかったので、\n同じ目にあわせてやりました！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 17, new Story.StoryLineSetting() { voiceFileName = "k_27", charaName = "Kokonose", face = "Fuman", mainText = "と、言いますかあの子…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 18, new Story.StoryLineSetting() { voiceFileName = "k_28", charaName = "Kokonose", face = "Satsui", mainText = "あなたの周りをハエみたいにたかりまく\nってて、正直すごく目障りだったんです\nよね！！", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 19, new Story.StoryLineSetting() { voiceFileName = "k_29", charaName = "Kokonose", face = "Fuman", mainText = "…でももう、大丈夫。\nようやくあの女から解放されましたよ？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 20, new Story.StoryLineSetting() { voiceFileName = "k_30", charaName = "Kokonose", face = "Yandere", mainText = "嬉しいでしょ？もう…私とあなたを邪魔\nする奴は、いなくなったんだもん…♪", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 21, new Story.StoryLineSetting() { voiceFileName = "k_31", charaName = "Kokonose", face = "Yandere", mainText = "…これからはずっと、ずぅうう～っと\n一緒ですよ…♪あ・な・た。", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 22, new Story.StoryLineSetting() { voiceFileName = "k_32", charaName = "Kokonose", face = "Yandere", mainText = "……ぷっ！うふふ…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 23, new Story.StoryLineSetting() { voiceFileName = "k_33", charaName = string.Empty, face = string.Empty, mainText = "あははっ！あははははははは！…", icon = string.Empty, background = "Black", se = string.Empty } },
                }
            },
            {
                6, new Dictionary<int, Story.StoryLineSetting>()
                {
                    { 1, new Story.StoryLineSetting() { voiceFileName = "A_23", charaName = "Airi", face = "Kanashimi", mainText = "ダーリン…\n逃げちゃダメって言ったよね？", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 2, new Story.StoryLineSetting() { voiceFileName = "A_24", charaName = "Airi", face = "Kanashimi", mainText = "愛里の言う事聞かないから、\nこんな事になっちゃうんだよ…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 3, new Story.StoryLineSetting() { voiceFileName = "A_25", charaName = "Airi", face = "Kanashimi", mainText = "これは愛里を裏切ろうとした罰だよ", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 4, new Story.StoryLineSetting() { voiceFileName = "A_26", charaName = "Airi", face = "Tere", mainText = "でも安心して♪", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 5, new Story.StoryLineSetting() { voiceFileName = "A_27", charaName = "Airi", face = "Yandere", mainText = "愛里が一生一緒にいてあげる♪", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 6, new Story.StoryLineSetting() { voiceFileName = "A_28", charaName = "Airi", face = "Fuman", mainText = "だって、もう１人で生きていける状態\nじゃないもんね…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 7, new Story.StoryLineSetting() { voiceFileName = "A_29", charaName = "Airi", face = "Yandere", mainText = "フフっ", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 8, new Story.StoryLineSetting() { voiceFileName = "A_30", charaName = "Airi", face = "Yandere", mainText = "アハ、アハハハハ、アハハハハ！…", icon = string.Empty, background = "Black", se = string.Empty } },
                    { 9, new Story.StoryLineSetting() { voiceFileName = "A_31", charaName = "Airi", face = "Yandere", mainText = "愛してるよ、ダーリン♪", icon = string.Empty, background = "Black", se = string.Empty } },
                }
            },
        }
    };
    /// <summary>
    /// Name-to-object lookup for this layout, replaced in OnActiveLayout by Layout_Game.roomGO;
    /// every GO["..."] access below throws KeyNotFoundException if that name was not collected.
    /// </summary>
    private static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
    //ストーリー番号
    public static int storyNumber = 1;

    //ストーリーの表示具合によって分岐分けをしている。
    private bool onStory;

    //ストーリーのテキストが入っている物
    private TextMeshPro mainText;

    //上に同じ
    private TextMeshPro nameText;
    //チュートリアルを表示させるかどうか
    private bool setTutorialFlag;

    //以下は立ち絵の表情を変えるのに必要な物
    private SpriteRenderer body;
    /// <summary>
    /// The eye, lip and etc renderers are layered over body; LipAnimation and EyeAnimation swap
    /// only the eye and lip sprites, so body and etc stay fixed for the whole line.
    /// </summary>
    private SpriteRenderer eye;
    private SpriteRenderer etc;
    private SpriteRenderer lip;
    /// <summary>
    /// Only shown on lines with no face and a non-empty icon, through the IconText object.
    /// </summary>
    private SpriteRenderer icon;

    //表情について。
    private string expression;
    //ボイスに合わせて動いているのか、
    //今どっちを話しているか確認用
    private string animationCharacterName;

    //リップアニメさせる時間遅延用変数
    private float lipAnimationWait;
    //目アニメさせる時間遅延用変数
    private float eyeAnimationWait;
    //リップアニメ用フラグ
    private bool lipOpenFlag;
    //目アニメ用フラグ
    private bool eyeOpenFlag;

    //ストーリーのテキスト表示フラグと終了フラグ
    private bool mainTextAnimatingFlag;
    //正しく終わったか確認するフラグ
    private bool mainTextAnimatingFnished;
    //テキスト表示を文字毎に管理する為の変数
    private int mainTextAnimationStep;
    //テキス表示時に取得したストーリーのテキストを保管する変数
    private string mainTextString;
    //テキスト表示用
    private string viewText;

    /// <summary>
    /// Index of the line now on screen, matching the 1-based keys of storyData; -1 means input is
    /// ignored, which holds before StoryStart and after the chapter has ended.
    /// </summary>
    private int nowLine = -1;


    public override IEnumerator OnActiveLayout()
    {
        // A fresh dictionary is needed before GetAllGameObject runs, so names from a previously
        // shown layout do not remain in the lookup that GO now takes over.
        Layout_Game.roomGO = new Dictionary<string, GameObject>();

        Layout_Game.GetAllGameObject(this.gameObject);
        GO = Layout_Game.roomGO;

        // The three sprite managers come from prefabs; LipAnimation and EyeAnimation pick between
        // the two character managers by speaker name on each frame.
        character1SpriteManager = L4_Asset.LoadPrefab("Character1Sprite_SpriteManager").GetComponent<SpriteManager>();
        character2SpriteManager = L4_Asset.LoadPrefab("Character2Sprite_SpriteManager").GetComponent<SpriteManager>();
        uiSpriteManager = L4_Asset.LoadPrefab("UISprite_SpriteManager").GetComponent<SpriteManager>();

        body = GO["Body"].GetComponent<SpriteRenderer>();
        eye = GO["Eye"].GetComponent<SpriteRenderer>();
        etc = GO["Etc"].GetComponent<SpriteRenderer>();
        lip = GO["Lip"].GetComponent<SpriteRenderer>();
        icon = GO["Icon"].GetComponent<SpriteRenderer>();

        mainText = GO["StoryText"].GetComponent<TextMeshPro>();
        GO["Character"].SetActive(false);
        GO["StoryTextWindow"].SetActive(false);

        // Taps anywhere on the background drive the whole story; the handler only forwards to Tap,
        // which decides whether the tap completes the text or advances the line.
        L4_ClickEvent.SetOnClickEvent(Find("Background"), () =>
        {
            Tap();
        }, true, 0);

        // StoryStart sets nowLine to 1 before processing, which both enables Tap and triggers the
        // first-line fade-in branches in ProcessOneLine.
        StoryStart();
        yield return null; ;
    }

    /// <summary>
    /// onStory is true only while the current line has a face, so blinking and lip movement stop on
    /// narration and icon lines.
    /// </summary>
    public void Update()
    {
        //ストーリー画面の時しか使わない
        if (onStory)
            FaceAnimation();
    }

    /// <summary>
    /// Handles a tap in three stages: ignored while nowLine is -1, completes the text while it is
    /// still typing, and advances only once the text has fully appeared.
    /// </summary>
    void Tap()
    {
        // Blocks taps before the story starts and after it has ended, so the end-of-chapter branch
        // below cannot run twice.
        if (nowLine == -1)
            return;

        // A tap during typing does not advance; it only jumps the reveal to the end, which the
        // next scheduled MainTextAnimation tick then displays.
        if (mainTextAnimatingFlag)
        {
            MainTextAnimationForceFinish();
            return;
        }


        // After a forced finish the text still needs one more animation tick before this flag
        // turns true, so taps in that short gap do nothing.
        if (!mainTextAnimatingFnished)
            return;

        //一行づつ読み込む
        nowLine++;

        //↓ここに入った時にストーリー終了用の処理が行われる
        if (nowLine > storySetting.storyData[storyNumber].Count)
        {
            //終了後のタップは受け付けない
            nowLine = -1;

            //ストーリー終了後分岐用のメソッド
            if (GO["Character"].activeSelf)
                AlphaSetActiveFalse(GO["Character"]);
            // Fading out StoryTextWindow is the step that ends this controller, because its fade
            // completion destroys this game object.
            AlphaSetActiveFalse(GO["StoryTextWindow"]);

            // Cuts off any voice still playing from the last line, since the text window is
            // closing.
            L4_Sound.StopAllVoice();

            // Chapter 1 is the only chapter that leads to the tutorial, and setTutorialFlag keeps
            // it from being scheduled more than once by this controller.
            if (storyNumber == 1 && !setTutorialFlag)
            {
                setTutorialFlag = true;

                // The named "waitTutorial" animation is used only as a 0.5 delay; its start and
                // progress callbacks are empty and only the completion callback does work.
                SetAnimation("waitTutorial", 0.5f, 0f, 0f, 1f, L4_Easing.Linear,
                () =>
                {

                },
                (r, g) =>
                {
                },
                () =>
                {
                    // Runs after the wait, while the window and portrait fade out.
                    Layout_Game.SetTutorial();
                }
                );
            }
            else if(storyNumber == 5)
            {
                // Chapters 5 and 6 end by switching to different clear layouts; chapters 2 to 4
                // only fade out and do not change layout here.
                L4_LayoutController.ChangeLayout("Layout_ClearKokonose");
            }
            else if(storyNumber == 6)
            {
                L4_LayoutController.ChangeLayout("Layout_Clear");
            }
            // Returning here keeps ProcessOneLine from being called with a key beyond the chapter,
            // which would throw.
            return;
        }

        ProcessOneLine();
    }

    void StoryStart()
    {
        //ストーリー開始
        nowLine = 1;
        // Shows the first line right away, without waiting for a tap.
        ProcessOneLine();
    }

    /// <summary>
    /// Applies one line's settings in order (voice, background, sound effect, then portrait or icon
    /// layout) and finishes by starting the text reveal.
    /// </summary>
    void ProcessOneLine()
    {
        //一行ずつ読み込む
        var S = storySetting.storyData[storyNumber][nowLine];

        // Cleared before anything else so taps cannot advance until ViewMainText has revealed the
        // full text of this new line.
        mainTextAnimatingFnished = false;

        //ボイス用の記述
        if (S.voiceFileName != string.Empty)
        {
            // The speaker name is passed along with the voice file, e.g. charaName "Airi" with
            // "A_1"; lines with an empty voice name, such as the phone-call narration, play no
            // voice.
            L4_Sound.PlayVoice(S.charaName, S.voiceFileName, 1f);
        }
        //背景の変更が必要なら動く処理
        if (S.background != string.Empty)
        {
            // An empty background value keeps the previous background, so chapters 2 to 4, which
            // never set one, keep whatever was shown before.
            GO["Background"].GetComponent<SpriteRenderer>().sprite = L4_Asset.Load(S.background, typeof(Sprite)) as Sprite;
        }
        //SE用
        if (S.se != string.Empty)
        {
            // Sound effects fire on the same line as their text, e.g. "tel" on the last line of
            // chapter 1 and "vibe" on the first line of chapters 2 to 4.
            L4_Sound.PlaySE(S.se, 1f);
        }

       //顔の表情が入っていたら動く処理
        if (S.face != string.Empty)
        {
            // A face value marks a portrait line: it turns on the Update animation and records
            // which character and expression the animators must build sprite names from.
            onStory = true;
            expression = S.face;
            animationCharacterName = S.charaName;

            if (S.charaName == "Airi")
            {
                // Sprite names are built from speaker and face; for charaName "Airi" with face
                // "Warai" the eye sprite key is "Airi_Warai_Eye" and the body asset is
                // "Airi_Body".
                body.sprite = L4_Asset.Load(animationCharacterName + "_Body", typeof(Sprite)) as Sprite;
                eye.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Eye");
                etc.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Etc");
                lip.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Lip");
            }
            else
            {
                // Every other speaker uses the second manager; the body is loaded from assets by
                // name in both branches rather than from a manager.
                body.sprite = L4_Asset.Load(animationCharacterName + "_Body", typeof(Sprite)) as Sprite;
                eye.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Eye");
                etc.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Etc");
                lip.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Lip");
            }

            // mainText is reassigned here because an earlier icon line may have pointed it at the
            // StoryText_Icon component.
            mainText = GO["StoryText"].GetComponent<TextMeshPro>();
            nameText = GO["StoryName"].GetComponent<TextMeshPro>();

            GO["StoryText"].SetActive(true);
            GO["IconText"].SetActive(false);

            string S_charaName;
            // Any speaker other than "Airi" gets the second display name, so a new character would
            // need its own branch here and in the sprite manager selection.
            if (S.charaName == "Airi")
                S_charaName = "天宮 愛里";
            else
                S_charaName = "心瀬 奏";

            nameText.text = S_charaName;

            // The name plate is shown on portrait lines and hidden on icon lines, so it has to be
            // turned back on each time.
            GO["textName"].SetActive(true);

            //今ストーリーの１行目かどうか確認をしている所
            if (nowLine == 1)
            {
                // On the first line both the portrait and the window fade in together from hidden.
                AlphaSetActive(GO["Character"]);
                AlphaSetActive(GO["StoryTextWindow"]);
            }
            else
            {
                // After the first line, a portrait that was hidden by an earlier narration line
                // fades back in; otherwise both objects are simply kept active with no fade.
                if (!GO["Character"].activeSelf)
                    AlphaSetActive(GO["Character"]);
                else
                {
                    GO["Character"].SetActive(true);
                    GO["StoryTextWindow"].SetActive(true);
                }
            }
        }
        else
        {
            //アイコンを使うかを見て、テキストウィンドウを変えてあげています。
            if (S.icon != string.Empty)
            {
                mainText = GO["StoryText_Icon"].GetComponent<TextMeshPro>();
                icon.sprite = uiSpriteManager.GetSprite("Icon" + S.icon);

                GO["StoryText"].SetActive(false);
                GO["IconText"].SetActive(true);

                GO["textName"].SetActive(false);
            }
            else
            {
                // A line with neither face nor icon uses the plain text object; IconText and the
                // name plate keep whatever state the previous line left.
                mainText = GO["StoryText"].GetComponent<TextMeshPro>();
                GO["StoryText"].SetActive(true);
            }

            // Stops lip and blink updates, since no portrait is meant to be visible on this kind
            // of line.
            onStory = false;

            if (nowLine == 1)//今ストーリーの１行目かどうか確認をしている所
            {
                // On a first line with no face only the window fades in; the portrait stays
                // inactive as set in OnActiveLayout.
                AlphaSetActive(GO["StoryTextWindow"]);
            }
            else
            {
                // A portrait left from a previous line fades out here; if none is showing, the
                // window is made sure to be active.
                if (GO["Character"].activeSelf)
                    AlphaSetActiveFalse(GO["Character"]);
                else
                {
                    GO["Character"].SetActive(false);
                    GO["StoryTextWindow"].SetActive(true);
                }
            }
        }

        // Text is started last, after mainText has been pointed at the component this line uses.
        ViewMainText(S.mainText);
    }

    //文字列内の指定した文字の数を数える処理
    static int CountChar(string s, char c)
    {
        // Counts by removing every occurrence and comparing lengths; for "a\nb\nc" and '\n' that
        // gives 5 - 3 = 2.
        return s.Length - s.Replace(c.ToString(), string.Empty).Length;
    }

    //表情アニメ。ここにある物をUpdate内で使う
    void FaceAnimation()
    {
        // Both parts run each frame while onStory is true, each with its own countdown, so
        // blinking and mouth movement are not synchronised.
        LipAnimation();
        EyeAnimation();
    }

    //口アニメ
    void LipAnimation()
    {
        // The mouth moves only while the sound layer reports lip animation, so it stays still
        // between voices.
        if (!L4_Sound.isLipAnimation)
            return;

        // The wait counts down in seconds of frame time; at 0 or below the mouth toggles between
        // open and closed.
        lipAnimationWait -= Time.deltaTime;

        if (lipAnimationWait > 0)
            return;

        // An open mouth closes for a short random 0.05 to 0.1 seconds, then opens again for 0.15
        // to 0.4 seconds, giving an uneven talking rhythm.
        if (lipOpenFlag)
        {
            if (animationCharacterName == "Airi")
                lip.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Lip_Close");
            else
                lip.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Lip_Close");

            lipOpenFlag = false;
            // Random.Range with float bounds returns a value within both bounds inclusive, so the
            // closed time never drops below 0.05.
            lipAnimationWait = UnityEngine.Random.Range(0.05f, 0.1f);
        }
        else
        {
            if (animationCharacterName == "Airi")
                lip.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Lip");
            else
                lip.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Lip");
            // The open sprite is the same "_Lip" sprite ProcessOneLine sets, so the mouth opens on
            // that expression's default lip.
            lipOpenFlag = true;
            lipAnimationWait = UnityEngine.Random.Range(0.15f, 0.4f);
        }
    }

    //目アニメ
    void EyeAnimation()
    {
        // Unlike the lip, blinking runs whether or not a voice plays, for as long as a portrait
        // line is shown.
        eyeAnimationWait -= Time.deltaTime;

        if (eyeAnimationWait > 0)
            return;

        // A blink keeps the eyes closed for a fixed 0.1 seconds, then they stay open for a random
        // 0.3 to 3 seconds before the next blink.
        if (eyeOpenFlag)
        {
            if (animationCharacterName == "Airi")
                eye.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Eye_Close");
            else
                eye.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Eye_Close");

            eyeOpenFlag = false;
            // The wait is fixed here, while the open period below is random, so every blink has
            // the same length.
            eyeAnimationWait = 0.1f;
        }
        else
        {
            if (animationCharacterName == "Airi")
                eye.sprite = character1SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Eye");
            else
                eye.sprite = character2SpriteManager.GetSprite(animationCharacterName + "_" + expression + "_Eye");
            // eyeOpenFlag starts false and the wait starts at 0, so the first frame sets the open
            // eye sprite rather than closing it.
            eyeOpenFlag = true;
            eyeAnimationWait = UnityEngine.Random.Range(0.3f, 3f);
        }
    }

    //ストーリーのテキスト記入用
    void ViewMainText(string storyText)
    {
        // Clearing the text first avoids a frame where the previous line's full text is still
        // visible.
        mainText.text = string.Empty;
        mainTextAnimatingFlag = true;

        mainTextString = storyText;
        mainTextAnimationStep = 0;
        // The first character appears at once; later characters follow through scheduled animation
        // steps.
        MainTextAnimation();
    }

    //アニメ
    //ストーリーのテキスト記入用
    void MainTextAnimation()
    {
        // Each call reveals one more character; newline characters count as steps too, so a
        // 10-character string with one "\n" takes 10 steps.
        mainTextAnimationStep++;

        // The clamp lets MainTextAnimationForceFinish set the step to the full length: the next
        // call increments past it and is pulled back, so the whole string is shown.
        if (mainTextAnimationStep > mainTextString.Length)
            mainTextAnimationStep = mainTextString.Length;

        viewText = mainTextString.Substring(0, mainTextAnimationStep);
        //テキストを書いている
        mainText.text = viewText;

        // Reaching the end clears the typing flag and sets the finished flag, which is what allows
        // the next tap to advance.
        if (mainTextAnimationStep >= mainTextString.Length)
        {
            mainTextAnimatingFlag = false;
            mainTextAnimatingFnished = true;
        }
        else
        {
            // Stopping any pending step with the same name first keeps only one reveal chain
            // running when a new line starts before the old text finished.
            StopAnimation("MainTextAnimation");

            // Each step schedules a 0.05 animation whose completion calls this method again, so
            // characters appear about every 0.05 seconds until the end.
            SetAnimation("MainTextAnimation", 0, 0.05f, 0, 0, L4_Easing.Linear, null, null,
            () =>
            {
                MainTextAnimation();
            });
        }
    }

    //強制的にテキストの記入を終わらせます
    void MainTextAnimationForceFinish()
    {
        // This only moves the counter; the text on screen and the finished flag change on the next
        // scheduled MainTextAnimation step.
        mainTextAnimationStep = mainTextString.Length;
    }

    /// <summary>
    /// Activates the object, then fades in every descendant that has a sprite or TextMeshPro from
    /// alpha 0 to 1 over 0.55 with quadratic easing.
    /// </summary>
    void AlphaSetActive(GameObject GO)
    {
        GO.SetActive(true);

        List<GameObject> allChildren = GetAllChildren.GetAll(GO);

        foreach (GameObject allChild in allChildren)
        {
            // Only sprite and text children are animated; other descendants just become visible
            // with the parent.
            if (allChild.GetComponent<SpriteRenderer>() != null || allChild.GetComponent<TextMeshPro>() != null)
            {
                // The local copy is captured by the progress callback so each child's fade updates
                // its own renderer; the renamed child name serves as that fade's animation key.
                GameObject obj_copy = allChild;
                obj_copy.name = obj_copy.name + "_Toumeika";

                SetAnimation(obj_copy.name, 0, 0.55f, 0, 1f, L4_Easing.QuadraticIn,
                () =>
                {

                },
                (r, g) =>
                {
                    // The color is set to white with the animated alpha, so any tint on these
                    // renderers is replaced during the fade.
                    if (obj_copy.GetComponent<SpriteRenderer>() != null)
                    {
                        obj_copy.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
                    }
                    else if (obj_copy.GetComponent<TextMeshPro>() != null)
                    {
                        obj_copy.GetComponent<TextMeshPro>().color = new Color(1, 1, 1, r);
                    }
                },
                () =>
                {

                });
            }
        }
    }

    /// <summary>
    /// Fades each sprite descendant from alpha 1 to 0 over 0.55; text components are not faded, and
    /// the object itself is deactivated when a fade completes.
    /// </summary>
    void AlphaSetActiveFalse(GameObject GO)
    {
        List<GameObject> allChildren = GetAllChildren.GetAll(GO);

        foreach (GameObject allChild in allChildren)
        {
            if (allChild.GetComponent<SpriteRenderer>() != null)
            {
                // The name is changed before it is passed as the animation key, matching the
                // renaming done in AlphaSetActive.
                allChild.name = allChild.name + "_Toumeika";
                GameObject obj_copy = allChild;
                SetAnimation(allChild.name, 0, 0.55f, 1, 0, L4_Easing.QuadraticIn,
                () =>
                {

                },
                (r, g) =>
                {
                    // Alpha goes from 1 to 0 in white, the reverse of the fade-in.
                    obj_copy.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
                },
                () =>
                {
                    // GO here is the parameter, which hides the static dictionary of the same
                    // name; the completion hides the faded parent.
                    GO.SetActive(false);

                    // Closing the story window ends the story layout by destroying this
                    // controller's game object, which is why Tap fades that window on every
                    // chapter end.
                    if (GO.name == "StoryTextWindow")
                        Destroy(this.gameObject);
                });
            }
        }
    }
}
