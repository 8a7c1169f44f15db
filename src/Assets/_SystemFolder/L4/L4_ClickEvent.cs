/*
 * Attaches pointer callbacks (click, enter, exit, press, release) to scene objects. Each
 * GameObject setter makes sure the object has a collider, gets or adds the matching handler
 * component, and stores the action in that component under uniqueId. The Transform overloads only
 * forward to the GameObject versions.
 */
using UnityEngine;
using System;

public class L4_ClickEvent {

    /// <summary>
    /// Same as the GameObject overload, using the transform's GameObject.
    /// </summary>
    public static void SetOnClickEvent(Transform TF, System.Action action, bool enableChainClick = false,int uniqueId = 0)
    {
        SetOnClickEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnClickEvent(GameObject obj, System.Action action,bool enableChainClick = false,int uniqueId = 0)
    {
        // A collider of any type is kept; a BoxCollider is added only when none exists, so
        // repeated calls never stack colliders.
        if (obj.GetComponent<Collider>() == null) { obj.AddComponent<BoxCollider>(); }
        L4_OnPointerClick cc = obj.GetComponent<L4_OnPointerClick>();
        // Get-or-add keeps one handler per object, so later calls add actions to the same
        // component.
        if (cc == null) { cc = obj.AddComponent<L4_OnPointerClick>(); }
        // An action already stored under the same uniqueId is replaced. Passing a different id
        // stores the new action alongside the earlier one.
        cc.action[uniqueId] = action;
        // The flag belongs to the whole component, not to one id, so the last call wins. For
        // example, setting id 0 with true and then id 1 with false leaves it false.
        cc.enableChainClick = enableChainClick;
    }

    public static void SetOnEnterEvent(Transform TF, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnEnterEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnEnterEvent(GameObject obj, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // Same collider and get-or-add steps as the click setter, applied to the enter handler.
        if (obj.GetComponent<Collider>() == null) { obj.AddComponent<BoxCollider>(); }
        L4_OnPointerEnter cc = obj.GetComponent<L4_OnPointerEnter>();
        if (cc == null) { cc = obj.AddComponent<L4_OnPointerEnter>(); }
        cc.action[uniqueId] = action;
        cc.enableChainClick = enableChainClick;
    }

    public static void SetOnExitEvent(Transform TF, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnExitEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnExitEvent(GameObject obj, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // Same pattern for the exit handler.
        if (obj.GetComponent<Collider>() == null) { obj.AddComponent<BoxCollider>(); }
        L4_OnPointerExit cc = obj.GetComponent<L4_OnPointerExit>();
        if (cc == null) { cc = obj.AddComponent<L4_OnPointerExit>(); }
        cc.action[uniqueId] = action;
        cc.enableChainClick = enableChainClick;
    }

    public static void SetOnPressEvent(Transform TF, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnPressEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnPressEvent(GameObject obj, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        // Same pattern for the press handler.
        if (obj.GetComponent<Collider>() == null) { obj.AddComponent<BoxCollider>(); }
        L4_OnPointerPress cc = obj.GetComponent<L4_OnPointerPress>();
        if (cc == null) { cc = obj.AddComponent<L4_OnPointerPress>(); }
        cc.action[uniqueId] = action;
        cc.enableChainClick = enableChainClick;
    }

    public static void SetOnReleaseEvent(Transform TF, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        SetOnReleaseEvent(TF.gameObject, action, enableChainClick, uniqueId);
    }

    public static void SetOnReleaseEvent(GameObject obj, System.Action action, bool enableChainClick = false, int uniqueId = 0)
    {
        if (obj.GetComponent<Collider>() == null) { obj.AddComponent<BoxCollider>(); }
        // Release actions go to the L4_OnPointerUp component.
        L4_OnPointerUp cc = obj.GetComponent<L4_OnPointerUp>();
        if (cc == null) { cc = obj.AddComponent<L4_OnPointerUp>(); }
        cc.action[uniqueId] = action;
        cc.enableChainClick = enableChainClick;
    }
}
