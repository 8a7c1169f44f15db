/*
 * Builds the paged list of hints and gates each locked hint behind the movie popup. OnActiveLayout
 * collects this layout's objects, loads the hint sprite manager, binds the back and page arrow
 * buttons, builds the current page, marks that hints were shown and bumps showHintCount. HintSet
 * clears the old rows and clones the hidden ListBase template once per hint on the page. Clicking
 * a row stores its key in the static listNumber, which Layout_Hint and the popup read. After a
 * movie, Update calls MovieFinishAction, which unlocks that hint and rebuilds the page.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Layout_HintList : L4_LayoutController
{
    private static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();
    public static SpriteManager spriteManager;

    /// <summary>
    /// Static, so the shown page survives leaving and re-entering this layout; it starts at 1.
    /// </summary>
    public static int page = 1;
    /// <summary>
    /// Shared with Layout_Hint as the selected hint's key; HintSet resets it to 0 on each rebuild.
    /// </summary>
    public static int listNumber;
    private int hintCount = 20;

    public override System.Collections.IEnumerator OnActiveLayout()
    {
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        GO = Layout_Game.roomGO;

        spriteManager = (L4_Asset.Load("HintSprite_SpriteManager", typeof(GameObject)) as GameObject).GetComponent<SpriteManager>();

        L4_ClickEvent.SetOnPressEvent(GO["HeaderButtonBack"], () =>
        {
            ChangeLayout("Layout_Game");
        });

        L4_ClickEvent.SetOnClickEvent(GO["Left"], () =>
        {
            page--;
            HintSet();
        });

        L4_ClickEvent.SetOnClickEvent(GO["Right"], () =>
        {
            page++;
            HintSet();
        });

        HintSet();
        Layout_Game.showHint = true;
        UserData.setting["showHintCount"]++;

        if (L4_BlackOutController.isBlackOuting)
        {
            L4_BlackOutController.FromBlack ();
        }

        AdController.Check ();
        yield return null;
    }

    private void Update()
    {
        if (!AdController.watchMovie) return;
        MovieFinishAction();
    }

    public static void HintSet()
    {
        DeleteList();
        Dictionary<int, HintSettingBase> HintList = HintSetting.GetHintDataList(page);

        GameObject baseGO = GO["ListBase"];
        Transform parentTF = GO["ListParent"].transform;

        // The template stays hidden so only its clones appear as rows.
        baseGO.SetActive(false);

        int count = 1;
        listNumber = 0;

        foreach (KeyValuePair<int, HintSettingBase> KV in HintList)
        {
            GameObject listGo = Instantiate(baseGO);
            listGo.transform.parent = parentTF;
            listGo.SetActive(true);
            // Rows step down 118 units from y 464: the first sits at 346, the second at 228, the
            // third at 110.
            listGo.transform.localPosition = new Vector3(0, 464 - count * 118f , -1);
            listGo.name = "Hint" + KV.Key;

            listGo.transform.Find("ListText").GetComponent<TextMeshPro>().text = KV.Key + ". " + KV.Value.hintTitle;

            // An opened hint loses its lock icon and takes the ListAfter sprite.
            if (UserData.flags["HintOpen_" + KV.Key])
            {
                listGo.transform.Find("ListRock").gameObject.SetActive(false);
                listGo.transform.Find("List").GetComponent<SpriteRenderer>().sprite = spriteManager.GetSprite("ListAfter");
            }

            L4_ClickEvent.SetOnClickEvent(listGo, () =>
            {
                listNumber = KV.Key;

                if (!UserData.flags["HintOpen_" + listNumber])
                {
                    Popup_ShowMovie.View (listNumber);
                }
                else {
                    ChangeLayout("Layout_Hint");
                }
            }, false, 0);
            count++;

            // Runs once per row, so arrow visibility is set only when the page has at least one
            // hint.
            DirectionByPage(page);
        }
    }

    /// <summary>
    /// Page 1 hides only Left and the last page hides only Right; both arrows are re-shown only on
    /// pages between.
    /// </summary>
    private static void DirectionByPage(int nowPage) {
        if (nowPage == 1)
        {
            GO["Left"].SetActive(false);
        }
        else if (nowPage == HintSetting.GetMaxPage())
        {
            GO["Right"].SetActive(false);
        }
        else
        {
            GO["Left"].SetActive(true);
            GO["Right"].SetActive(true);
        }
    }

    /// <summary>
    /// Unity's Destroy takes effect at the end of the frame, so the old rows still exist while the
    /// new ones are cloned.
    /// </summary>
    private static void DeleteList()
    {
        Transform parentTF = GO["ListParent"].transform;

        int childCount = parentTF.childCount;

        if (childCount != 0)
        {
            foreach (Transform child in parentTF)
            {
                Destroy(child.gameObject);
            }
        }
    }

    private void MovieFinishAction()
    {
        // The flag is set before HintSet, because HintSet resets listNumber to 0.
        UserData.flags["HintOpen_" + listNumber] = true;
        AdController.watchMovie = false;
        HintSet();
    }
}
