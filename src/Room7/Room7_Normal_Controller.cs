/*
 * Controls the room's main view, which links the envelope, poster and switch close-ups with the
 * exit door. Every activation marks the stage as visited, closes the door and clears the four
 * hidden-ending flags, then binds the clicks and redraws from UserData flags. Clicking the fire
 * fades the poster area out and replaces the poster with the switch. Clicking the closed door
 * opens it when kokonoseEnd is set; otherwise it fades the background and starts the hidden
 * ending. After that, background clicks reveal three text lines in turn and then open story 6,
 * while clicking the open door opens story 5.
 */
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System.Collections;

public class Room7_Normal_Controller : L4_LayoutController {
    static Dictionary<string, GameObject> roomGO = new Dictionary<string, GameObject>();
    SpriteManager roomSpriteManager;

    public Room7_Normal_Controller() {

    }
    /// <summary>
    /// レイアウトをアクティブにしたときに呼び出されるメソッドです
    /// </summary>
    public override IEnumerator OnActiveLayout() {
        //大文字画面にしない
        UserData.IsDetail = false;
        //オブジェクトの文字列を全て取得
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(this.gameObject);
        roomGO = Layout_Game.roomGO;

        roomSpriteManager = L4_Asset.LoadPrefab("Room7NormalSprite_SpriteManager").GetComponent<SpriteManager>();

        //矢印を表示
        Layout_Game.SetArrow("N");

        //事件は開始だが、ドアは開いていない
        UserData.flags["Stage3Visit"] = true;
        // These flags are reset on every entry, so an opened door or a partly shown ending is lost
        // when the player leaves to a close-up and comes back.
        UserData.flags["DoorOpen"] = false;

        //アイリエンディング用フラグ初期化
        UserData.flags["AiriEndStart"] = false;
        UserData.flags["AiriEndText1"] = false;
        UserData.flags["AiriEndText2"] = false;
        UserData.flags["AiriEndText3"] = false;

        //封筒を開けたときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["Envelope"], () => {
            Layout_Game.ChangeRoom(UserData.nowRoom, "Envelope");
        });

        //ポスターを見たときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["Poster"], () => {
            Layout_Game.ChangeRoom(UserData.nowRoom, "Poster");
        });

        //スイッチボックスを押したときの処理
        L4_ClickEvent.SetOnClickEvent(roomGO["SwitchBase"], () => {
            Layout_Game.ChangeRoom(UserData.nowRoom, "BomSwitch");
        });

        //燃える演出を行う
        L4_ClickEvent.SetOnClickEvent(roomGO["Fire"], () => {
            FireDelete();
        });

        //ドアを開ける演出を行う
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorClose"], () => {
            DoorOpen();
        });

        //脱出演出
        L4_ClickEvent.SetOnClickEvent(roomGO["DoorOpen"], () => {
            EscapeClear();
        });

        //アイリエンディング
        L4_ClickEvent.SetOnClickEvent(roomGO["Background"], () => {
            // The furthest stage is checked first, so each click moves exactly one step. With only
            // AiriEndStart set, a click shows text 1; once AiriEndText1, 2 and 3 have been set in
            // turn, the next click opens story 6. Before AiriEndStart is set, background clicks do
            // nothing.
            if (UserData.flags["AiriEndText3"]) {
                EndingText();
            }else if (UserData.flags["AiriEndText2"]) {
                AiriEndText3();
            } else if(UserData.flags["AiriEndText1"]) {
                AiriEndText2();
            }else if(UserData.flags["AiriEndStart"]) {
                AiriEndText1();
            }
        });

        //ドアの有無
        ChangeImagesByFlag();

        yield return null;
    }

    /// <summary>
    /// Only the poster branch switches an object both ways. The other branches only show or hide
    /// objects in one direction, depending on their flag.
    /// </summary>
    void ChangeImagesByFlag() {
        //ポスターにマッチが使われているかどうか
        if (UserData.flags["ItemMatchUse"]) {
            //燃えている演出を表示
            roomGO["Fire"].SetActive(true);
        }

        //ポスターを燃やした後か
        if (UserData.flags["FireDelete"]) {
            //燃えた後ポスターは削除する
            roomGO["HarigamiObject"].SetActive(false);
            //スイッチを表示する
            roomGO["SwitchObject"].SetActive(true);
        } else {
            roomGO["HarigamiObject"].SetActive(true);
        }

        //スイッチにアイテムが使われているかどうか
        if (UserData.flags["ItemDiaUse"]) {
            //ダイヤを表示
            roomGO["SwitchDia"].SetActive(true);
            roomGO["SwitchCover"].SetActive(false);
        }

        //スイッチの状態
        if (!UserData.flags["kokonoseEnd"]) {
            roomGO["SwitchButtonOff"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SwitchButtonOff");
            roomGO["SwitchButtonOn"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SwitchButtonOnPush");
        } else {
            roomGO["SwitchButtonOff"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SwitchButtonOffPush");
            roomGO["SwitchButtonOn"].GetComponent<SpriteRenderer>().sprite = roomSpriteManager.GetSprite("SwitchButtonOn");
        }

        if (UserData.flags["DoorOpen"]) {
            //脱出演出
            roomGO["DoorClose"].SetActive(false);
            roomGO["DoorOpen"].SetActive(true);
        }

        
        if (UserData.flags["AiriEndStart"]) {
            roomGO["AiriEndObject"].SetActive(true);
        }
    }

    //ポスターが消える演出
    void FireDelete() {
        // The callback that receives r applies the same value to the alpha of four sprites, so
        // they fade together. The parameterless callback after the easing sets FireDelete and
        // redraws, which hides the poster and shows the switch.
        SetAnimation("Fire", 0f, 1f, 1f, 0f, L4_Easing.Linear, () => {
            //フラグを立てる
            UserData.flags["FireDelete"] = true;

            ChangeImagesByFlag();
        }, (r, g) => {
            roomGO["Harigami"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
            roomGO["Fire"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
            roomGO["Poster"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
            roomGO["Envelope"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
        }, () => {
        });
    }

    //ドアを開ける演出
    void DoorOpen() {
        // The switch state chooses the outcome. With kokonoseEnd set, the door opens with a sound.
        // Otherwise this click fades the background's alpha and sets AiriEndStart, which shows the
        // ending object and enables the background click chain.
        if (UserData.flags["kokonoseEnd"]) {
            //フラグを立てる
            UserData.flags["DoorOpen"] = true;
            //音鳴らす
            L4_Sound.PlaySE("door_open", 1f);
            //差分変更
            ChangeImagesByFlag();
        } else {
            //文字が出現する演出
            SetAnimation("AiriEndText1", 0f, 0.5f, 0f, 1f, L4_Easing.Linear, () => {
                //フラグを立てる
                UserData.flags["AiriEndStart"] = true;

                ChangeImagesByFlag();
            }, (r, g) => {
                roomGO["Background"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
            }, () => {
            });
        }
    }

    //脱出演出
    void EscapeClear() {
        //ストーリーを開く
        UserData.flags["ShowStory5"] = true;
        // The story flag is set before the story opens; EndingText does the same with ShowStory6
        // and story 6.
        Layout_Game.OpenStory(5);
    }

    /// <summary>
    /// Each text step fades in one EndingText sprite and sets its own flag in the callback, and
    /// that flag is what moves the next background click on to the following step.
    /// </summary>
    void AiriEndText1() {
        SetAnimation("AiriEndText1", 0f, 0.5f, 0f, 1f, L4_Easing.Linear, () => {
            //フラグを立てる
            UserData.flags["AiriEndText1"] = true;
        }, (r, g) => {
            roomGO["EndingText1"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
        }, () => {
        });
    }

    void AiriEndText2() {
        SetAnimation("AiriEndText2", 0f, 0.5f, 0f, 1f, L4_Easing.Linear, () => {
            //フラグを立てる
            UserData.flags["AiriEndText2"] = true;
        }, (r, g) => {
            roomGO["EndingText2"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
        }, () => {
        });
    }

    void AiriEndText3() {
        SetAnimation("AiriEndText3", 0f, 0.5f, 0f, 1f, L4_Easing.Linear, () => {
            //フラグを立てる
            UserData.flags["AiriEndText3"] = true;
        }, (r, g) => {
            roomGO["EndingText3"].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, r);
        }, () => {
        });
    }

    void EndingText() {
        //ストーリーを開く
        UserData.flags["ShowStory6"] = true;
        Layout_Game.OpenStory(6);
    }
}
