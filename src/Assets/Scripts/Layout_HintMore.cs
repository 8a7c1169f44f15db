/*
 * Shows the fuller text of the hint chosen in the hint list. It looks up that hint by
 * Layout_HintList.listNumber and gathers this layout's child objects by name. Then it wires the
 * three back buttons and writes the hint's title and hintMoreDetail into the two text objects.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Layout_HintMore : L4_LayoutController
{
    private static Dictionary<string, GameObject> GO = new Dictionary<string, GameObject>();

    private TextMeshPro titleTM;
    private TextMeshPro bodyTM;

    public override System.Collections.IEnumerator OnActiveLayout()
    {
        // listNumber must be a key from 1 to 22, or this throws before any button is wired.
        HintSettingBase HintData = HintSetting.GetHintData(Layout_HintList.listNumber);

        // Resetting roomGO first means GO holds only what Layout_Game.GetAllGameObject collects
        // for this layout. Every GO["..."] lookup below throws if that name is not among them.
        Layout_Game.roomGO = new Dictionary<string, GameObject>();
        Layout_Game.GetAllGameObject(gameObject);
        GO = Layout_Game.roomGO;

        L4_ClickEvent.SetOnPressEvent(GO["HeaderButtonBack"], () =>
        {
            ChangeLayout("Layout_Game");
        });

        L4_ClickEvent.SetOnPressEvent(GO["ButtonListBack"], () =>
        {
            ChangeLayout("Layout_HintList");
        });

        L4_ClickEvent.SetOnPressEvent(GO["ButtonHintBack"], () =>
        {
            ChangeLayout("Layout_Hint");
        });

        titleTM = GO["HintListNameText"].GetComponent<TextMeshPro>();
        titleTM.text = HintData.hintTitle;
        bodyTM = GO["HintBodyText"].GetComponent<TextMeshPro>();
        // The body shows hintMoreDetail, not hintDetail.
        bodyTM.text = HintData.hintMoreDetail;

        if (L4_BlackOutController.isBlackOuting)
        {
            L4_BlackOutController.FromBlack ();
        }

        AdController.Check();

        yield return null;
    }
}
