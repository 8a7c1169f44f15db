/*
 * Shows the item just obtained, using Layout_Game.popItemNumber to choose both the sprite named
 * "ItemGet_" plus that number and the name from Layout_Game.itemName. A backdrop tap dismisses it.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;

public class Popup_GetItem : L4_LayoutController
{
    private SpriteManager spriteManager;

    private void Hide()
    {
        // Hides the game's tap text area before removing this popup.
        Layout_Game.GO["TapTextArea"].SetActive(false);
        Destroy (gameObject);
    }

    public override System.Collections.IEnumerator OnActiveLayout()
    {
        spriteManager = Layout_Game.spriteManager;
        var itemName = Layout_Game.itemName[Layout_Game.popItemNumber];

        Find("ItemImage").GetComponent<SpriteRenderer> ().sprite = spriteManager.GetSprite("ItemGet_" + Layout_Game.popItemNumber);

        Find("ItemName/Name").GetComponent<TextMeshPro>().text = itemName;

        L4_ClickEvent.SetOnClickEvent(Find("BackAlpha"), () =>
        {
            Hide();
        });
        yield return null;
    }
}
